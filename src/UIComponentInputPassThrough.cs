/*
 * Reports every point as outside, so UI raycasts never hit this graphic.
 */
using UnityEngine;

public class UIComponentInputPassThrough : MonoBehaviour, ICanvasRaycastFilter
{
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
    	return false;
    }
}
