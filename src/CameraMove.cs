/*
 * Places the camera on an orbit around the origin, at a distance scaled by the screen's aspect. In
 * manual mode, Jump or an unhandled double tap animates a pitch flip between the initial and
 * mirrored rotation, and accelerometer tilt may be added. Automatic mode applies yawOffset
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMove : MonoBehaviour
{
	public enum ControlMode { Manual, Automatic };
	private const float BASE_AR_PORT = 2f / 3f;
	private const float BASE_AR_LAND = 9f / 16f;
	private const float FLIP_DURATION = 0.2f;

	[System.NonSerialized]
	public float peekYawOffset;
	[System.NonSerialized]
	public float yawOffset;
	private Vector3 accelRot = Vector3.zero;
	public float accelScaleYaw = 90f;
	public float accelScalePitch = 180f;
	public float accelSpeed = 0.25f;

	[System.NonSerialized]
	public ControlMode controlMode;
	private float dist;
	private Vector3 upRot;
	private Vector3 downRot;
	private Vector3 trueRot;
	private bool motionControl;
	private bool isFacingUp = true;
	private bool isFlipping;
	private float flipStart;

	void Start()
	{
		float width = Screen.width;
		float height = Screen.height;
		float ratio = width < height ? 
			width / height : height / width;
		dist = transform.position.magnitude;
		// A portrait 1080x1920 screen gives (2/3)/0.5625, pushing the camera back about 1.19
		// times, while 1920x1080 landscape gives 1.
		dist *= (width < height ? BASE_AR_PORT : BASE_AR_LAND) / ratio;
		upRot = transform.localRotation.eulerAngles;
		downRot = new Vector3(-upRot.x, upRot.y, upRot.z);
		trueRot = upRot;
	}

	void Update()
	{
		if (controlMode == ControlMode.Manual)
		{
			if (Input.GetButtonDown("Jump") || PointInput.doubleTap && !Singleton<Button3DNotifier>.Instance.TapHandled)
			{
				Flip(!isFacingUp);
			}

			if (isFlipping)
			{
				// isFacingUp changes only when l reaches 1, so the lerp direction stays fixed
				// during the flip.
				float l = (Time.time - flipStart) / FLIP_DURATION;
				trueRot = Vector3.Lerp(isFacingUp ? upRot : downRot, isFacingUp ? downRot : upRot, l);
				if (l >= 1f)
				{
					isFacingUp = !isFacingUp;
					trueRot = isFacingUp ? upRot : downRot;
					isFlipping = false;
					flipStart = 0f;
				}
			}

			Vector3 acc = Input.acceleration;
			// Larger changes in acceleration give a larger smoothing weight, so quick tilts follow
			// fast and small jitter is damped.
			float magSqrt  = (acc - accelRot).magnitude / Mathf.Sqrt(8f);
			magSqrt = Mathf.Pow(magSqrt, accelSpeed);
			accelRot = Vector3.Lerp(accelRot, Input.acceleration, magSqrt);
			Vector3 finalRot = trueRot;
			if (motionControl)
			{
				finalRot += new Vector3(accelRot.y * accelScalePitch, -accelRot.x * accelScaleYaw, 0f);
			}
			finalRot.x = Mathf.Clamp(finalRot.x, -85f, 85f);
			transform.rotation = Quaternion.Euler(finalRot + Vector3.up * peekYawOffset);
			// The camera sits dist units behind its rotation, so it always looks at the origin.
			transform.position = transform.rotation * Vector3.forward * -dist;
		}
		else
		{
			transform.rotation = Quaternion.Euler(trueRot + Vector3.up * (yawOffset + peekYawOffset));
			transform.position = transform.rotation * Vector3.forward * -dist;
		}
	}

	public void Flip(bool flipUp)
	{
		// Requests made during a flip, or for the current facing, are ignored.
		if (isFlipping || flipUp == isFacingUp)
		{
			return;
		}
		isFlipping = true;
		flipStart = Time.time;
	}
}
