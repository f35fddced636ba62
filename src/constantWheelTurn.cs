using UnityEngine;

public class constantWheelTurn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 10 degrees per frame, so the spin speed depends on frame rate.
		transform.Rotate((Vector3.right)*10.0f);
	}
}
