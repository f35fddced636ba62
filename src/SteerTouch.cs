/*
 * Turns a finger dragged around this object's on-screen position into a rotation of the object and
 * a steering value for the car. Update takes one finger that lands within half a screen width of
 * the centre and measures the angle it has swept since landing. It feeds the change in that angle
 * into a clamped running total, eases the shown rotation toward the total and writes the
 * normalized steer value. With no finger held, the total winds back toward zero.
 */
using UnityEngine;

public class SteerTouch : MonoBehaviour {
	private Vector2 pos;
	private float targetAngle;
	private float prevAngle;
	private float currentAngle;
	private float totalRotation;
	private float targetRotation;
	private float prevZ;
	private int fingerID = -1;
	private float maxRotation = 450;
	/// <summary>
	/// Screen.width is read when the component is created, and Start halves it to give the grab
	/// radius.
	/// </summary>
	private float distance = Screen.width;
	
	// Use this for initialization
	void Start () {
		distance *= 0.5f;
		// Converts the object's world position to screen pixels through the UI camera, so it can
		// be compared with touch positions.
		Vector3 screenPos = Main.instance.UICam.ScreenCamera.WorldToScreenPoint(transform.position);
		pos = new Vector2(screenPos.x, screenPos.y);
	}
	
	// Update is called once per frame
	void Update () {
		int count = Input.touchCount;
		if (count == 0){
			fingerID = -1;
			targetAngle = 0;
		}else{
			while (count > 0){
				count--;
				Touch touch = Input.touches[count];
				switch (touch.phase){
					case TouchPhase.Began:
						if (fingerID == -1){
							Vector2 diff = touch.position - pos;
							if (diff.magnitude < distance){
								fingerID = touch.fingerId;
								prevAngle = Mathf.Atan2(touch.position.y - pos.y, touch.position.x - pos.x);
							}
						}
						break;
					case TouchPhase.Ended:
						if (fingerID == touch.fingerId){
							fingerID = -1;
							targetAngle = 0;
						}
						break;
					case TouchPhase.Moved:
						if (fingerID == touch.fingerId){
							targetAngle = Mathf.Atan2(touch.position.y - pos.y, touch.position.x - pos.x) - prevAngle;
						}
						break;
				}
			}
		}
		
		if (fingerID == -1){
			prevZ = transform.rotation.eulerAngles.z;
			// Returns 15 degrees per frame, so a full 450 takes 30 frames to reach zero.
			totalRotation = Mathf.MoveTowards(totalRotation, 0, 15);
		}else{
			float angleDeg = targetAngle * 180 / Mathf.PI;
			// The difference from last frame is wrapped into the range -180 to 180 so that
			// crossing the atan2 seam does not jump. For example, prevZ 170 and angleDeg -175 give
			// 345, which becomes -15, and the total rises by 15.
			float delta = prevZ - angleDeg;
			if (delta >= 180){
				delta -= 360;
			}else if (delta <= -180){
				delta += 360;
			}
			prevZ = angleDeg;
			// The clamp of ±450 degrees allows more than one full turn of the wheel either way.
			totalRotation = Mathf.Clamp(totalRotation - delta, -maxRotation, maxRotation);
		}
		
		// The rotation closes 54% of the remaining gap each frame, so the easing depends on frame
		// rate.
		targetRotation = Mathf.Lerp(targetRotation, totalRotation, 0.54f);
		transform.rotation = Quaternion.Euler(Vector3.forward * targetRotation);
		
		if (Main.instance.carControl != null){
			// Maps rotation to a steer value from -1 to 1 with the sign flipped, so a
			// targetRotation of 225 gives a steer of -0.5.
			Main.instance.carControl.steer = -targetRotation / maxRotation;
		}
	}
}
