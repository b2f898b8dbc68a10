using UnityEngine;

/*
 * Handles touch input
 */
public class PointInput : Singleton<PointInput> {

	const float TAP_DELAY = 0.15f;
	const float DOUBLE_TAP_DELAY = 0.3f;
	/// <summary>
	/// Distances are in screen pixels: moving more than 12 px from the start makes a drag, and a
	/// second tap within 60 px of the first counts as a double tap.
	/// </summary>
	const float DRAG_THRESH = 12.0f;
	const float DOUBLE_TAP_THRESH = 60.0f;

	State _state;

	Vector2 _start;
	Vector2 _pos;
	Vector2 _posPrev;

	float _time;
	int _index;
	bool _singleTap;
	bool _doubleTap;
	bool _isDragging;
	bool _isHolding;

	int _firstTapIndex;
	bool _ignoreInput;
	bool _hasTapped;
	Vector2 _firstTapPos = Vector2.zero;
	float _lastTapTime;
	float _dragHoldTime;

	public enum State {
		Inactive,
		Begin,
		Active,
		End
	}

	#region Properties
	public static State state { get { return Instance._state; } }
	public static Vector2 start { get { return Instance._start; } }
	public static Vector2 drag { get { return Instance._pos - Instance._start; } }
	public static Vector2 move { get { return Instance._pos - Instance._posPrev; } }
	public static float time { get { return Instance._time; } }
	public static float index { get { return Instance._index; } }

	public static bool isActive { get { return Instance._state != State.Inactive; } }
	public static bool singleTap { get { return Instance._singleTap; } }
	public static bool doubleTap { get { return Instance._doubleTap; } }

	public static bool isDragging { get { return Instance._isDragging; } }
	public static bool isHolding { get { return Instance._isHolding; } }

	public static bool isDrag1 { get { return Instance._isDragging && Instance._index == 1; } }
	public static bool isDrag2 { get { return Instance._isDragging && Instance._index == 2; } }
	#endregion

	#region Public Methods
	public void ClearTaps() {
		_singleTap = false;
		_doubleTap = false;
		_state = State.Inactive;
	}
	#endregion

	#region Overrides
	public override void Init () {
		_state = State.Inactive;
		_start = Vector2.zero;
		_pos = Vector2.zero;
		_posPrev = Vector2.zero;
		_time = -1;
		_index = 0;
	}

	void Update () {
		_singleTap = false;
		_doubleTap = false;

		// Reset hasTapped flag if delay is over
		// ie. first tap was too slow - might be a hold
		if (_hasTapped && Time.time - _lastTapTime > DOUBLE_TAP_DELAY) { 
			_hasTapped = false;
			_lastTapTime = 0.0f;
			_firstTapPos = Vector2.zero;
		}

		switch(_state) {
		case State.Inactive:
			// After a gesture ends with fingers still down, new input is ignored until all fingers
			// lift, so the leftover finger does not start a new gesture.
			if(_ignoreInput) {
				_ignoreInput = Input.touchCount > 0;
			} else {
				_index = Input.touchCount;

				if(_index > 0) {
					_state = State.Begin;
					_start = _posPrev = _pos = GetPosition();
					_time = 0;
				}
			}
			break;

		case State.Begin:
			_state = State.Active;
			goto case State.Active;

		case State.Active:
			
			// Lifting any finger ends the gesture, because fewer touches than the gesture started
			// with are now down.
			if(Input.touchCount < _index) { // We have stopped tapping...
				if(Input.touchCount > 0) { // But are still tapping with other fingers
					_ignoreInput = true;
				}

				_state = State.End;

				// A touch that moved or was held does not count as a tap.
				if(!_isDragging && !_isHolding) {
					//Check to see if it's a double tap
					if(_hasTapped && 
					   (_firstTapPos - _start).magnitude <= DOUBLE_TAP_THRESH && 
					   _firstTapIndex == _index)  {
						// Double Tap
						_doubleTap = true;
						_hasTapped = false;
						_lastTapTime = 0.0f;
						_firstTapPos = Vector2.zero;

					} else { //Single Tap
						_singleTap = true;
						_hasTapped = true;
						_lastTapTime = Time.time;
						_firstTapPos = _start;
						_firstTapIndex = _index;
					}
				}

				_isDragging = _isHolding = false;

			} else { // We are still tapping...
				
				// Keep updating ending position until hold timer is reached
				if (_pos != GetPosition()) {
					_posPrev = _pos;
					_dragHoldTime = 0.0f;
				} else {
					// While the finger rests still for more than 0.15 s, _posPrev catches up to
					// _pos, so move reads zero.
					if(_dragHoldTime == 0.0f) _dragHoldTime = Time.time;
					if(Time.time - _dragHoldTime > TAP_DELAY)
						_posPrev = _pos;
				}
				
				_pos = GetPosition();
				_time += Time.deltaTime;

				// Adding fingers before a drag starts restarts the gesture from the new average
				// position, with the new finger count.
				if(!_isDragging && Input.touchCount > _index) {
					_start = _posPrev = _pos;
					_index = Input.touchCount;
				}

				// The touch does not count as a drag if it's too close to start.
				if(!_isDragging) {
					Vector2 dist = _pos - _start;
					if(dist.magnitude > DRAG_THRESH)
						_isDragging = true;
				}

				// The touch does not count as a hold if there has not been enough time.
				if(!_isHolding && _time > TAP_DELAY) {
					_isHolding = true;
				}
			}

			break;

		case State.End:
			_start = _pos = _posPrev = Vector2.zero;
			_isDragging = _isHolding = false;
			_time = -1;
			_index = 0;

			_state = State.Inactive;
			break;
		}

	}
	#endregion
	
	#region Private Methods
	// Returns the current position
	Vector2 GetPosition() {
		
		Vector2 pos = Vector2.zero;
		
		for(int i = 0 ; i < Input.touchCount; ++i)
			pos += Input.GetTouch(i).position;
		
		// Averages all touch positions; this is only called while at least one touch is down.
		return pos / (float)Input.touchCount;
	}
	#endregion
}
