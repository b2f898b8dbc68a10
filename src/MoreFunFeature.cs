using UnityEngine;

public class MoreFunFeature
{
	public string title;
	public string shortName;
	public string description;
	public string url;
	public string productType;
	public float displayDuration;
	public string androidBackgroundPath;
	public string androidIconPath;

	// Default constructor
	public MoreFunFeature ()
	{
	}

	// Set display duration.
	public bool setDisplayDuration (string duration)
	{
		// Parse duration.
		float parsedDuration = -1;
		try {
			// The data file writes a dot as the decimal mark whatever the device's culture; null
			// input throws ArgumentNullException, which is not caught.
			parsedDuration = float.Parse (duration, System.Globalization.CultureInfo.InvariantCulture);
		} catch (System.FormatException) {
			return false;
		}
		
		// Validate duration.
		if (parsedDuration <= 0) {
			return false;
		}
		
		displayDuration = parsedDuration;
		return true;
	}
}
