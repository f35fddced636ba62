using UnityEngine;

public class joystickControl : MonoBehaviour {
	private float prevX, prevY;
	
	private bool ButtonSquare, ButtonTriangle, ButtonCircle, ButtonX;
	
	private string joystickName;
	private bool haveJoystick;
	void Start () {
		// Switches itself off at start, so Update never runs.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
