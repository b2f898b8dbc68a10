/*
 * Gives static access to a GUISkin: the last RenmetoSkin to wake supplies it, and if there is
 * none, a new "_RenmetoSkin" object is made whose Skin is null.
 */
using UnityEngine;

public class RenmetoSkin : MonoBehaviour
{
	private static RenmetoSkin instance;
	public GUISkin Skin;

	void Awake()
	{
		instance = this;
	}

	private static RenmetoSkin Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = new GameObject( "_RenmetoSkin" ).AddComponent<RenmetoSkin>();
			}
			return instance;
		}
	}

	public static GUISkin skin
	{
		get
		{
			return Instance.Skin;
		}
	}
}
