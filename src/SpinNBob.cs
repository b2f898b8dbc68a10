/*
 * After IntroComplete, orbits the object about the world y axis from its start position. While
 * orbiting it keeps facing a point on that axis that bobs up and down.
 */
using UnityEngine;

public class SpinNBob : MonoBehaviour {
	private float yaw = 0;
	private float bob = 0;
	private float bobTime = 0;
	
	public float spinSpeed = 20;
	public float bobSpeed = 3;
	public float bobHeight = 0.08f;
	
	public float lookOffset = -0.1f;
	
	private Vector3 direction = Vector3.zero;
	
	private bool isIntroComplete = false;
	
    void Start()
    {
		if(iOSHelper.IsPad)
		{
			lookOffset = 0;
		} 
	
        direction = transform.position;
        transform.LookAt(Vector3.up * lookOffset);
    }
	
	public void IntroComplete()
	{
		isIntroComplete = true;
	}
	
	public void Update()
	{
		if(isIntroComplete)
		{
			// One full bob takes bobSpeed seconds; with the defaults the look height swings
			// between -0.18 and -0.02.
			bobTime += Time.deltaTime * Mathf.PI * 2.0f / bobSpeed;
			bob = Mathf.Sin(bobTime) * bobHeight;
			
			yaw -= Time.deltaTime * spinSpeed;
			if(yaw < 0)
			{
				yaw += 360;
			}
			transform.rotation = Quaternion.Euler(0, yaw, 0);
			transform.position = transform.rotation * direction;
			transform.LookAt(Vector3.up * (bob + lookOffset));
		}
	}
}
