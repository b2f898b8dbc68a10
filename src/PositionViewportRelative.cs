using UnityEngine;

[ExecuteInEditMode]
public class PositionViewportRelative : MonoBehaviour {
	[SerializeField]
	// tell me that the viewport of 0,0,0 is the bottom left of the camera, and 1,1,1 is top right. the z-value sets the distance from that camera.
	private Vector3 ViewportPos;
	[SerializeField]
	// whcih camera to set this object to be viewport relative to
	private Camera TargetCam;

	void OnValidate () 
	{
		updatePos();
	}

	void Start()
	{
		updatePos();
	}

	void Update()
	{
	}
	
	// call this when we want to update the position relative to the viewport (like order layer)
	void updatePos()
	{
		if (TargetCam == null)
			return;
		
		// The z of ViewportPos is the distance from the camera; for example (0.5, 0.5, 10) is the
		// screen centre 10 units away.
		transform.position = TargetCam.ViewportToWorldPoint(ViewportPos);
	}
}
