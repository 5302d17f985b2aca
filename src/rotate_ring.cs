using UnityEngine;

public class rotate_ring : MonoBehaviour {

    	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 2 degrees per frame, so the speed depends on frame rate: 60 fps gives 120 degrees
		// per second.
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - 2f);
	}
}
