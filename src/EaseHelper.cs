/*
 * Easing curves that take elapsed time t, start b, total change c and duration d. They return b at
 * t = 0 and b + c at t = d, except ExpoOut, which reaches about b + 0.999c.
 */
using UnityEngine;

public static class EaseHelper {	
	
	/// <summary>
	/// Shifting t to t/d - 1 makes the curve fast early: at halfway, t = -0.5 gives 0.96875 of c.
	/// </summary>
	public static float QuintOut(float t, float b, float c, float d) {
		t /= d;
		t--;
		return c * (t * t * t * t * t + 1) + b;
	}
	
	public static float QuintIn(float t, float b, float c, float d) {
		t /= d;
		return c * t * t * t * t * t + b;
	}
	
	public static float ExpoOut(float t, float b , float c, float d) {
		return c * (-Mathf.Pow(2, -10 * t/d) + 1) + b;
	}
	
	public static float CircOut(float t, float b, float c, float d) {
		t /= d;
		t--;
		return c * Mathf.Sqrt(1 - t * t) + b;
	}
	
	public static float SinOut(float t, float b , float c, float d) {
		return c * Mathf.Sin(t/d * (Mathf.PI/2)) + b;
	}
	
	public static float CubicOut(float t, float b, float c, float d) {
		t /= d;
		t--; 
		return c*(t*t*t + 1) + b;
	}	
	
}
