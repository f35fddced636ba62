/*
 * Adjusts wheel grip each frame from the car's slip angle. Start records the grip of the first
 * wheel in each array as the baseline for every wheel. Update works out the signed angle between
 * the car's heading and its flat velocity. It then pairs wheels[i] with wheelsPair[i], so
 * wheelsPair must be at least as long as wheels.
 */
using UnityEngine;

public class tractionControl : MonoBehaviour {

	public RacingGameKit.RGKCar.RGKCar_Wheel[] wheels, wheelsPair;

	private float oldGrip;
	private float oldGrip2;
	private float oldSideGrip;
	private float oldSideGrip2;
	private float oldDrag;
	private float oldAngularDrag;

	private float angle;
	private float angularVelo;

	public float compensationFactor = 0.1f;
	// Use this for initialization
	void Start () {
		oldGrip = wheels[0].wheelGrip;
		oldGrip2 = wheelsPair[0].wheelGrip;
		oldSideGrip = wheels[0].sideGrip;
		oldSideGrip2 = wheelsPair[0].sideGrip;
		oldDrag = rigidbody.drag;
		oldAngularDrag = rigidbody.angularDrag;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 fwd = transform.forward;
		Vector3 velocity = rigidbody.velocity; 
		// Removes the vertical part of the velocity. A zero vector stays zero after normalizing,
		// which gives an angle of 0.
		velocity -= (transform.up * Vector3.Dot(velocity, transform.up));
		velocity.Normalize();

		// The arcsine of the cross product's up component gives a signed angle in radians, between
		// -π/2 and π/2.
		angle = -Mathf.Asin(Vector3.Dot(Vector3.Cross(fwd, velocity), transform.up));
		angularVelo = Mathf.Abs(rigidbody.angularVelocity.y);

		float mod = 0.0f;
		for(int i = 0; i < wheels.Length; i++){
			RacingGameKit.RGKCar.RGKCar_Wheel wheel = wheels[i];
			RacingGameKit.RGKCar.RGKCar_Wheel other = wheelsPair[i];
			// The compensation applies only when the slip angle and this wheel's steering have
			// opposite signs. Otherwise all four grips go back to their baselines.
			if(angle * wheel.steering < 0){
				float v1 = Mathf.Abs(wheel.slipRatio);
				float v2 = Mathf.Abs(other.slipVelo);
				mod += v1+v2;

				// Grip is scaled down with yaw rate. A factor of 0.1 and 3 rad/s give 0.7, and 10
				// rad/s or more gives 0.
				float modx = 1 - Mathf.Clamp01(compensationFactor * (angularVelo));

				wheel.wheelGrip = oldGrip * modx;
				other.wheelGrip = oldGrip2 * modx;

				// When slip passes its threshold, side grip becomes base × (1 + 3 × slip), so a
				// slip of 0.2 gives 1.6 times the base. The forward grips are set to 3 and 2 times
				// their bases, replacing the yaw scaling.
				if(v1 > 0.13f){
					wheel.sideGrip = oldSideGrip + (v1 * oldSideGrip * 3);
					wheel.wheelGrip = (oldGrip * 3);
					other.wheelGrip = (oldGrip2 * 2);
				}else{
					wheel.sideGrip = oldSideGrip;
				}

				if(v2 > 0.06f){
					other.sideGrip = oldSideGrip2 + (v2 * oldSideGrip2 * 3);
					wheel.wheelGrip = (oldGrip * 3);
					other.wheelGrip = (oldGrip2 * 2);
				}else{
					other.sideGrip = oldSideGrip2;
				}

			}else{
				wheel.wheelGrip = oldGrip;
				other.wheelGrip = oldGrip2;
				wheel.sideGrip = oldSideGrip;
				other.sideGrip = oldSideGrip2;
			}
		}
	}
}
