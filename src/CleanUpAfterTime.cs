using UnityEngine;

public class CleanUpAfterTime : MonoBehaviour {
	
	public float time = 2f;

	// Use this for initialization
	void Start () {
		// Removes this object once the delay in seconds has passed.
		Destroy(gameObject, time);
	
	}
}
