/// <summary>
/// Exposes five fixed identifier strings as read-only static properties backed by private static
/// fields, so callers can read them but never reassign them.
/// </summary>
public static class PHConstants
{
	static string phWoodIAP = "woodiap";
	static string phIconIAP = "iconiap";
	static string phFruitIAP = "fruitiap";
	static string phNeonIAP = "neoniap";
	static string phDiamondIAP = "mysteryiap";

	public static string PH_WOOD
	{
		get{
			return phWoodIAP;	
		}
	}

	public static string PH_ICON
	{
		get{
			return phIconIAP;	
		}
	}

	public static string PH_FRUIT
	{
		get{
			return phFruitIAP;	
		}
	}

	public static string PH_NEON
	{
		get{
			return phNeonIAP;	
		}
	}

	public static string PH_DIAMOND
	{
		get{
			return phDiamondIAP;	
		}
	}
}
