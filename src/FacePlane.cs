/*
 * Holds three points and an axis, and each frame moves the points depending on which side of the
 * origin the main camera is along that axis. A camera coordinate above 0.5 means Normal and below
 * -0.5 means Inverse; anything between is Disabled and leaves the points unchanged. The X
 * coordinate is sign-flipped before the test.
 */
using UnityEngine;

public class FacePlane : MonoBehaviour {

	public enum State {
		Normal,
		Disabled,
		Inverse
	}

	State _state;
	public State state { get { return _state; } }

	Axis _axis;
	bool _shouldFlipAxis;
	bool _isInverted;
	Vector3 _v0;
	public Vector3 v0 { get { return _v0; } }
	Vector3 _v1;
	public Vector3 v1 { get { return _v1; } }
	Vector3 _v2;
	public Vector3 v2 { get { return _v2; } }

	Vector3 _flipOffset;

	public FacePlane Init ( Vector3 v0, Vector3 v1, Vector3 v2, Axis axis ) {
		_v0 = v0;
		_v1 = v1;
		_v2 = v2;
		_axis = axis;

		switch ( axis ) {
		case Axis.X: 
			_flipOffset = Vector3.right;
			_shouldFlipAxis = true;
			break;
		case Axis.Y: 
			_flipOffset = Vector3.down;
			_shouldFlipAxis = false;
			break;
		case Axis.Z: 
			_flipOffset = Vector3.back;
			_shouldFlipAxis = false;
			break;

		}

		return this;
	}

	void Update () {

		float pos = Camera.main.transform.position[(int)_axis];
		if ( _shouldFlipAxis ) pos *= -1;

		State lastState = state;
		_state = pos > 0.5f ? State.Normal : ( pos < -0.5f ? State.Inverse : State.Disabled );

		// _isInverted makes each shift happen once per switch: entering Inverse adds _flipOffset
		// and returning to Normal subtracts it. For example, on the X axis a camera x of 3 gives
		// pos -3, so the state is Inverse and the points move by +1 in x.
		if ( state != lastState ) {
			if ( state == State.Normal && _isInverted ) {
				_v0 -= _flipOffset;
				_v1 -= _flipOffset;
				_v2 -= _flipOffset;
				_isInverted = false;
			}
			else if ( state == State.Inverse && !_isInverted ) {
				_v0 += _flipOffset;
				_v1 += _flipOffset;
				_v2 += _flipOffset;
				_isInverted = true;
			}
		}
	}
}
