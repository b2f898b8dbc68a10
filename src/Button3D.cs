/*
 * A pressable 3D button that shrinks while held and raises OnClick on release. Button3DNotifier
 * drives it through SetState: Down on a press over it, Up on a release over it, then UpOutside for
 * every registered button. OnClick fires only on a Down-to-Up change, so releasing elsewhere just
 * restores the scale. Disabling the component greys the child sprite and blocks state changes.
 */
using UnityEngine;
using System;

public class Button3D : MonoBehaviour
{
	public Button3DState CurrentState{ get; private set; }
	public float DownScale = 0.8f;
	public float TransitionTime = 0.5f;
	public Color DisableColor = new Color( 0.66f, 0.66f, 0.66f );

	public event EventHandler<EventArgs> OnClick;

	private Color enableColor;
	private Vector3 targetDownScale;
	private Vector3 targetUpScale;
	// Use this for initialization
	void Awake ()
	{
		// Stores the sprite's starting colour so OnEnable can restore it after a disable.
		if ( gameObject.GetComponentInChildren<SpriteRenderer>() != null )
		{
			enableColor = gameObject.GetComponentInChildren<SpriteRenderer>().color;
		}
	}

	void Start()
	{
		CurrentState = Button3DState.Up;
		Button3DNotifier.Instance.RegisterButton( this );
		targetUpScale = transform.localScale;
		// The targets are captured once in Start. Example: a localScale of 2 with DownScale 0.8
		// gives a pressed scale of 1.6.
		targetDownScale = DownScale * targetUpScale;
	}

	void OnDestroy()
	{
		// On a scene change the notifier may be destroyed first; Instance would then make a new one
		// that outlives the scene.
		if ( FindObjectOfType<Button3DNotifier>() != null )
		{
			Button3DNotifier.Instance.UnRegisteButton( this );
		}
	}

	void OnEnable()
	{
		if ( gameObject.GetComponentInChildren<SpriteRenderer>() != null )
		{
			gameObject.GetComponentInChildren<SpriteRenderer>().color = enableColor;
		}
	}

	void OnDisable()
	{
		if ( gameObject.GetComponentInChildren<SpriteRenderer>() != null )
		{
			gameObject.GetComponentInChildren<SpriteRenderer>().color = DisableColor;
		}

	}

	public void SetState( Button3DState state )
	{
		// A repeated state is ignored, and a disabled button keeps whatever state it had.
		if ( state == CurrentState || !enabled )
		{
			return;
		}

		switch ( state )
		{
		case Button3DState.Up:
			if ( CurrentState == Button3DState.Down )
			{
				dispatchOnClick();
			}
			playUp();
			break;

		case Button3DState.UpOutside:
			playUp();
			break;

		case Button3DState.Down:
			playDown();
			break;
		}

		CurrentState = state;
	}

	private void playUp()
	{
		// Stopping any running tween first keeps a quick press and release from running two scale
		// tweens at once.
		iTween.Stop( gameObject );
		iTween.ScaleTo( gameObject, targetUpScale, TransitionTime );
	}

	private void playDown()
	{
		iTween.Stop( gameObject );
		iTween.ScaleTo( gameObject, targetDownScale, TransitionTime );
	}

	private void dispatchOnClick()
	{
		if ( OnClick != null )
		{
			OnClick( this, EventArgs.Empty );
		}
	}
}
