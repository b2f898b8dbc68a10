/*
 * Holds inspector references to an ad button and an auto-solve button, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugHelper : MonoBehaviour {
	
	public Button3D AdButton;
	public Button AutoSolveButton;
	
}
