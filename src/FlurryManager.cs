/*
 * Starts a Flurry analytics session at most once per run, guarded by a static flag that is set
 * before the session call.
 */
using UnityEngine;

public class FlurryManager {
	
	private static bool initialized = false;
	
	public FlurryManager () {
	}
	
	
	static void Initialize()
	{
		if (initialized) return;
		initialized = true;

		MonoSingleton<Analytics.Flurry>.Instance.StartSession("YOUR_FLURRY_API_KEY_1", "YOUR_FLURRY_API_KEY_2");
	}
	
	static public void LogEvent(string eventString)
	{
	}
}
