using UnityEngine;

public class Destroyal : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Keeps this object alive when later scenes load.
		DontDestroyOnLoad (gameObject);
	}
}
