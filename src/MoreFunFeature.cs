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
			// float.Parse uses the current culture, so "1.5" may fail or read differently where a
			// comma is the decimal mark; null input throws ArgumentNullException, which is not
			// caught.
			parsedDuration = float.Parse (duration);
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
