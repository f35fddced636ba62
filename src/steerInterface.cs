using UnityEngine;

/// <summary>
/// Turns a horizontal touch offset into steerInput on AdvanceCarController and moves a pointer to
/// match. It rotates the two wheel graphics by maxSteerAngle times minus the input, and the
/// steering wheel by 12 times that. init redraws the graphics from the current steer.
/// </summary>
public class steerInterface : MonoBehaviour {
	public GameObject pointer, wheelLeft, wheelRight, steeringWheel;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void init(){
		gameObject.SetActive(true);
		float v = AdvanceCarController.instance.steer;
		Quaternion q = Quaternion.Euler(new Vector3(0, 0, AdvanceCarController.maxSteerAngle*-v));
		
		wheelLeft.transform.rotation = q;
		wheelRight.transform.rotation = q;
		
		steeringWheel.transform.rotation = Quaternion.Euler(new Vector3(0, 0, AdvanceCarController.maxSteerAngle*-v*12));
	}
	
	public void updateTouch(Vector3 pos){
		// The offset is in world units and clamped to ±1. For example, 0.5 places the pointer at
		// 0.75 and turns the wheels by half the maximum angle in the opposite direction.
		float v = Mathf.Clamp(pos.x - transform.position.x, -1.0f, 1.0f);
		pointer.transform.localPosition = new Vector3(v*1.5f, 0, -2);
		
		AdvanceCarController.instance.steerInput = v;
		Quaternion q = Quaternion.Euler(new Vector3(0, 0, AdvanceCarController.maxSteerAngle*-v));
		wheelLeft.transform.rotation = q;
		wheelRight.transform.rotation = q;
		
		steeringWheel.transform.rotation = Quaternion.Euler(new Vector3(0, 0, AdvanceCarController.maxSteerAngle*-v*12));
	}
	// Update is called once per frame
	void Update () {
	}
}
