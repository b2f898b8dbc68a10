/*
 * Starts the Upsight SDK once, on a singleton kept across scene loads.
 */
using UnityEngine;



public class UpsightHelper : Singleton<UpsightHelper>
{
	public override void Init() 
	{
		DontDestroyOnLoad(this);

		Debug.Log("Upsight.Init()");
		
		Upsight.init();
	}

}
