/*
 * Works out once, in Init, whether the screen counts as a pad or retina and which GUI and pixel
 * scales to use, then serves them through static properties.
 */
using UnityEngine;

public class iOSHelper : Singleton<iOSHelper>
{
	public enum ScreenType
	{
		Unknown,
		iPhoneScreen,
		iPhoneRetinaScreen,
		iPadScreen,
		iPadRetinaScreen
	}
	public static ScreenType defaultScreenType = ScreenType.iPadScreen;
	
	private bool isRetina = false;
	private bool isPad = false;
	
	private float guiScale = 1;
	private float pixelScale = 1;
	
	
	public static bool IsRetina
	{
		get
		{
			return Instance.isRetina;
		}
	}
	
	public static bool IsPad
	{
		get
		{
			return Instance.isPad;
		}
	}
	
	public static bool IsPhone
	{
		get
		{
			return !Instance.isPad;
		}
	}
	
	public static float GUIScale
	{
		get
		{
			return Instance.guiScale;
		}
	}
	
	public static float PixelScale
	{
		get
		{
			return Instance.pixelScale;
		}
	}
	
	public override void Init()
	{
		if(Application.isEditor)
		{
			// In the editor the width-to-height ratio picks the class: 1536x2048 gives 0.75, a
			// retina pad with scale 2; 640x960 gives about 0.667, a retina phone with GUI scale
			// about 1.67.
			float dim = (float) Screen.width/(float) Screen.height;
			pixelScale = Screen.width/768.0f;
			if (dim >= 0.74f)
			{
				guiScale = pixelScale;
				isPad = true;
				isRetina = Screen.width >= 1536;
			}
			else if (dim >= 0.6566667f) 
			{
				guiScale = pixelScale*2;
				isPad = false;
				isRetina = Screen.width >= 640;
			}
			else if (dim >= 0.5525f) 
			{
				guiScale = pixelScale*2;
				isPad = false;
				isRetina = true;
			}
			else
			{
				guiScale = pixelScale = 1;
				isPad = false;
				isRetina = false;
			}
		}
		else
		{
			// On devices every screen is treated as a non-retina pad.
			isPad = true;
			isRetina = false;
			
			guiScale = pixelScale = Screen.width/768.0f;
		}
	}
}
