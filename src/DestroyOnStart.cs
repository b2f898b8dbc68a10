using UnityEngine;

public class DestroyOnStart : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The whole object and its children are removed on its first frame, not only this
		// component.
		Destroy(gameObject);
	}
}
