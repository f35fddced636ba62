/*
 * Turns a vertical touch offset into throttle or brake on the AdvanceCarController singleton and
 * moves a pointer to show that input.
 */
using UnityEngine;

public class accelInterface : MonoBehaviour {
	public GameObject pointer;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void init(){
		gameObject.SetActive(true);
		float v = AdvanceCarController.instance.throttleInput;
		pointer.transform.localPosition = new Vector3(v*1.5f, 0, -1);
	}
	
	public void updateTouch(Vector3 pos){
		// The offset from this object is in world units and is clamped to ±1, so the pointer moves
		// at most 1.5 units.
		float v = Mathf.Clamp(pos.y - transform.position.y, -1.0f, 1.0f);
		pointer.transform.localPosition = new Vector3(0, v*1.5f, -1);
		
		bool throttle = false, brake = true;
		if (v>0.0f){
			throttle = true;
			brake = false;
		}
		
		// In gear 0 the two flags swap, so pushing up brakes and pulling down throttles.
		if (AdvanceCarController.instance.CarEngine.CurrentGear == 0){
			throttle = !throttle;
			brake = !brake;
		}
		
		AdvanceCarController.instance.ThrottlePressed = throttle;
		AdvanceCarController.instance.BrakePressed = brake;
		// The signed value is stored even when the brake is the active flag.
		AdvanceCarController.instance.throttleInput = v;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
