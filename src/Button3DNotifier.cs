/*
 * Turns left mouse presses into Button3D states each frame. A press raycasts through the cameras
 * against TargetLayers and sends Down to the first Button3D hit. The matching release sends Up to
 * the button under the cursor, then UpOutside to every registered button. TapHandled is true only
 * on the frame a button took the press or release, and PointInput's taps are cleared then.
 */
using UnityEngine;
using System.Collections.Generic;

public class Button3DNotifier : Singleton<Button3DNotifier>
{
	public LayerMask TargetLayers;
	
	public bool TapHandled{ get; private set; }
	
	private List<Button3D> buttons;
	private bool trackingMouseDown = false;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public override void Init()
	{
		base.Init();
		// Buttons register from their own Start, which relies on this list having been created
		// here.
		buttons = new List<Button3D>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		TapHandled = false;
		if ( trackingMouseDown )
		{
			if ( Input.GetMouseButtonUp( 0 ) )
			{
				trackingMouseDown = false;
				notifyTargetButton( Button3DState.Up );
				// Up goes first, so the pressed button sees Down to Up and clicks. UpOutside then
				// restores every button and leaves all of them in UpOutside, so a later Up without
				// a Down never clicks.
				notifyAllButtons( Button3DState.UpOutside );
			}
		}
		else
		{
			if ( Input.GetMouseButtonDown( 0 ) )
			{
				trackingMouseDown = true;
				notifyTargetButton( Button3DState.Down );
			}
		}
	}
	
	private void notifyTargetButton( Button3DState state )
	{
		Button3D button = getButtonUnderMouse();
		if ( button == null )
		{
			return;
		}
		TapHandled = true;
		Singleton<PointInput>.Instance.ClearTaps();
		button.SetState( state );
	}
	
	private void notifyAllButtons( Button3DState state )
	{
		foreach ( Button3D button in buttons )
		{
			button.SetState( state );
		}
	}
	
	private Button3D getButtonUnderMouse()
	{
		Camera[] cameras = Camera.allCameras;
		foreach ( Camera cam in cameras )
		{
			Ray ray = cam.ScreenPointToRay( Input.mousePosition );
			RaycastHit rcHit;
			// Cameras are tried in Camera.allCameras order and the first hit wins. Every ray uses
			// the main camera's far plane as its length, and a hit collider without a Button3D
			// returns null.
			if ( Physics.Raycast( ray, out rcHit, Camera.main.farClipPlane, TargetLayers.value ) )
			{
				return rcHit.collider.GetComponent<Button3D>();
			}
		}
		return null;
	}
	
	public void RegisterButton( Button3D button )
	{
		// Duplicates are ignored, so a button gets one state call per release pass.
		if ( buttons.Contains( button ) )
		{
			return;
		}
		
		buttons.Add( button );
	}
	
	public void UnRegisteButton( Button3D button )
	{
		if ( !buttons.Contains( button ) )
		{
			return;
		}
		
		buttons.Remove( button );
	}
}
