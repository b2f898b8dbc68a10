/*
 * Init targets 60 frames per second and marks the launch menu as active. Update clears that flag
 * for good once a scene other than build index 0 is active. Reset gives cubeSettings one
 * CubeSettings per CubeType.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

[Serializable]
public class CubeSettings{
	public bool isPicture;
	public bool rotCounts;
}


public class GameManager : Singleton<GameManager> {

	private bool isLaunchMenu;
	public Hashtable cubeSettings;

	public static bool IsLaunchMenu {
		get { return Instance.isLaunchMenu;}	
	}
	

	public override void Init () 
	{
		Application.targetFrameRate = 60;
		isLaunchMenu = true;
	}
	
	
	public void ResetEditor()
	{
		Reset ();
	}
	
	void Reset() 
	{
		int numValues = Enum.GetNames(typeof(CubeType)).Length;
		cubeSettings = new Hashtable();
		// The loop starts at 1, so the CubeType whose underlying value is 0 gets no entry.
		for(int i = 1; i < numValues; i++)
		{
			cubeSettings[(CubeType)i] = new CubeSettings();
		}
	}

	void Update()
	{
		if (isLaunchMenu) 
		{
			if (SceneManager.GetActiveScene().buildIndex != 0) 
			{
				isLaunchMenu = false;	
			}
		}
	}
	
}
