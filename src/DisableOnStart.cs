using UnityEngine;

public class DisableOnStart : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Deactivating the object stops its own further updates, including this component.
		gameObject.SetActive(false);
	}
}
