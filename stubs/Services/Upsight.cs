// Stand-in for the Upsight analytics SDK for Unity (the Upsight class), written for this project: prints
// the session start and each milestone event with its properties.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Upsight
{
	private static bool started;

	/// <summary>
	/// Starts the analytics session.
	/// </summary>
	public static void init()
	{
		Debug.Log("Upsight: init" + (started ? " (again)" : string.Empty));
		started = true;
	}

	/// <summary>
	/// Records a milestone; properties may be null.
	/// </summary>
	public static void recordMilestoneEvent(string scope, Dictionary<string, object> properties)
	{
		string details = properties == null || properties.Count == 0
			? string.Empty
			: " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
		Debug.Log("Upsight: milestone \"" + scope + "\"" + details + (started ? string.Empty : " (before init)"));
	}
}
