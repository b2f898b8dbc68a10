/*
 * Spins the object every frame by AngleStep degrees about Axis in local space, so the speed
 * follows the frame rate.
 */
using UnityEngine;
					
public class WinRotationBehaviour : MonoBehaviour
{
    private Transform transCache;
    
    public Vector3 Axis = Vector3.forward;
    public float AngleStep = 5f;
    
    private void Start()
    {
        transCache = transform;
    }
    
    private void Update()
    {
        transCache.Rotate(Axis, AngleStep);
    }
}
