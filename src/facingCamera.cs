using UnityEngine;

public class facingCamera : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Points the forward axis at the race camera every frame.
		transform.LookAt(Main.instance.raceCam.transform.position);
	}
}
