using UnityEngine;

/// <summary>
/// Global switches that other code reads; the empty Unity callbacks do nothing.
/// </summary>
public class DebugGestureControlButtons : MonoBehaviour {
	
	public static bool HEAD_PEEK_ENABLED = true;
	public static bool TILT_ENABLED = true;
	public static bool LOOK_AWAY_ENABLED = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
