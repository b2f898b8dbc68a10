using UnityEngine;

public class SaveCubeOnApplicationPause : MonoBehaviour
{
	private void OnApplicationPause ( bool isPaused )
	{
        Debug.Log( "PAUSE"+isPaused );
		// Only save when pausing, and not if the cube has been solved
		if ( !isPaused || CubeManager.mainCube.IsSolved )
		{
			return;
		}
		try
		{
			CubeManager.SaveSettings();
			CubeManager.SaveCube();
		}
		catch
		{
			// Intentionally suppressing exceptions
		}
	}
}
