/*
 * Plays the menu cube's intro. The cube follows a path of marker transforms while spinning about
 * its own y axis. It then switches its DemoCube to normal, destroys the markers and shows the
 * objects that were hidden at start.
 */
using UnityEngine;
using System.Collections.Generic;
using Advertisements;

[RequireComponent(typeof(DemoCube))]
public class MenuCube : MonoBehaviour {
	public List<Transform> Path;
	public List<Transform> AppearObjects;
	
	public float IntroTime = 2f;
	
	void Reset()
	{
		Path = new List<Transform>();
		
		// Editor Reset gathers CUBE_POS_0, CUBE_POS_1 and so on in order, stopping at the first
		// missing index.
		int i = 0;
		while(true)
		{
			GameObject go = GameObject.Find("CUBE_POS_" + i++);
			if(go != null)
			{
				Path.Add(go.transform);
			}
			else
			{
				break;
			}
		}
		
		
	}
	
	// Use this for initialization
	void Start () 
	{
		Advertising.ShowBannerAd();

		for(int i = AppearObjects.Count - 1; i >= 0; i--)
		{
			AppearObjects[i].gameObject.SetActive(false);
		}
		
		Vector3[] path = new Vector3[Path.Count];
		
		for(int i = 0; i < Path.Count; i++)
		{
			path[i] = Path[i].localPosition;
		}
		
		// iTween RotateBy counts whole turns, so this is three turns, or one for the Crazy cube
		// type.
		float angleTo = 3.0f;
		if (CubeManager.Type == CubeType.Crazy)
		{
			angleTo = 1.0f;
		}


		iTween.MoveTo(gameObject, 
		              iTween.Hash("islocal", true, 
							"time", IntroTime, 
							"easetype", iTween.EaseType.linear, 
							"path", path, 
							"movetopath", false,
							"oncomplete", "IntroComplete"));
		
		// Needs at least one path point, since the last one sets the starting rotation.
		transform.localRotation =  Quaternion.Euler(Path[Path.Count-1].localRotation.eulerAngles);
		// The rotation's completion goes to the main camera, so IntroComplete here is reached from
		// the move tween.
		iTween.RotateBy(gameObject, 
		                iTween.Hash("space", Space.Self,
		                            "time", IntroTime, 
		                            "easetype", iTween.EaseType.linear, 
		                            "y", angleTo,
		                            "oncomplete", "IntroComplete",
		                            "oncompletetarget", Camera.main.gameObject));
	}
	
	void IntroComplete()
	{
		GetComponent<DemoCube>().demoState = DemoCube.DemoState.Normal;
		
		for(int i = Path.Count - 1; i >= 0; i--)
		{
			Destroy(Path[i].gameObject);
		}
		
		for(int i = AppearObjects.Count - 1; i >= 0; i--)
		{
			AppearObjects[i].gameObject.SetActive(true);
		}
	}
}
