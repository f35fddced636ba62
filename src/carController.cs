/*
 * Extends the RGK controller base with button-driven input, two-hit health, water splash triggers
 * and camera setup, and registers itself as Main's car. Update clears the pedal flags, maps the
 * held accel or brake button to throttle or brake depending on gear, sets steering, updates the
 * lights, caps the sink speed under water and then runs the base update. Impacts arrive through
 * checkImpact, which damageTransfer calls from other colliders.
 */
using UnityEngine;

[RequireComponent(typeof(RacingGameKit.RGKCar.RGKCar_Engine))]
public class carController : RacingGameKit.RGKCar.CarControllers.RGKCar_C2_ControllerControllerBase {
	public bool enableInput = true;
	public bool useAcceleroMeter;
	
	public GameObject smoke;
	public GameObject frontLightObject;
	public GameObject brakeLightObject;
	public GameObject reverseLightObject;
	public RacingGameKit.RGKCar.RGKCar_Wheel backWheelR;
	public RacingGameKit.RGKCar.RGKCar_Wheel backWheelL;
	public AudioSource splash;
	private bool underwater;
	
	public Transform cameraAnchor;
	
	public float speed;
	
	private int health;
	private int maxHealth = 2;
	public bool canCrash;
	
	private bool accelMode, brakeMode, steerLeft, steerRight;
	private float steerCurrent;
	
	private float rainBrakeAlter = 1;
	private float prevSpeed;
	private bool isCollision;
	// Use this for initialization
	void Start () {
		base.Start();
		health = maxHealth;
		
		// Starts the race camera 5 units above the anchor.
		Main.instance.raceCam.target = cameraAnchor;
		Main.instance.raceCam.transform.position = cameraAnchor.transform.position+(Vector3.up*5);
		Main.instance.carControl = this;
		
		smoke.SetActive(false);
	}
	void Awake(){
		
	}
	public void setSteerLeft(bool value){
		steerLeft = value;
	}
	public void setSteerRight(bool value){
		steerRight = value;
	}
	public void setBrake(bool value){
		brakeMode = value;
	}
	public void setAccel(bool value){
		accelMode = value;
	}
	
	public void OnCollisionExit(Collision col){
		// Angular drag rises to 10 when a contact ends and drops back to 0.05 when a new contact
		// begins.
		rigidbody.angularDrag = 10;
	}
	
	public void OnCollisionEnter(Collision col){
		rigidbody.angularDrag = 0.05f;
	}
	
	public void OnCollisionStay(Collision col){
	}	
	
	public void checkImpact(Collision col){
		if (health > 0) {
			// A Human hit always costs health, but an Obstacle hit counts only when canCrash is
			// set. Once health reaches 0, no further hits are taken.
			if (col.gameObject.tag == "Human") {
				initGameOver(false);
			}
			
			if (canCrash)
			if (col.gameObject.tag == "Obstacle") {
				initGameOver(true);
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		// Layer 4 is Unity's built-in Water layer. The splash plays only when the underwater state
		// actually changes.
		if (other.gameObject.layer == 4){
		if (!underwater){
			splash.Play();
		}
		underwater = true;
		}
	}
	
	void OnTriggerExit(Collider other){
		if (other.gameObject.layer == 4){
		if (underwater){
			splash.Play();
		}
		underwater = false;}
	}
	
	private void initGameOver(bool smoking) {
		health--;
		
		// The speed at the moment of impact is saved, and isCollision tells the next Update to
		// keep it instead of overwriting it.
		prevSpeed = rigidbody.velocity.magnitude;
		isCollision = true;
		
		if (health <= 0){
			// Smoke appears only if the hit that drained the last health came from an Obstacle.
			smoke.SetActive(smoking);
		}
	}
	
	public void stopCar(){
		enableInput = false;
		throttleInput = 0;
		brake = 1;
		handbrake = 1;
		ThrottlePressed = false;
		BrakePressed = true;
		
		// The very large drag brings the body almost to a stop, whatever the base controller does.
		rigidbody.drag = 10000;
	}
	public float getHealth(){
		// With a maximum of 2, this returns 1.0, 0.5 or 0.
		return (float)health/maxHealth;
	}
	
	// Update is called once per frame
	void Update () {		
		// The flags are cleared each frame, so a released button stops its effect right away.
		BrakePressed = false;
		ThrottlePressed = false;
		
		handbrake = 0;
		if (enableInput){
		
		// Brake takes priority when both buttons are held. In gear 0 or lower it presses the
		// throttle instead, and the accel branch mirrors this.
		if (brakeMode){
			if (CarEngine.CurrentGear<=0){
				ThrottlePressed = true;
			}
			else{
				BrakePressed = true;
				handbrake = 1;
			}
		}else if (accelMode){
			if (CarEngine.CurrentGear>0){
				ThrottlePressed = true;
			}else{
				BrakePressed = true;
				handbrake = 1;
			}
		}
		// Left wins if both steering buttons are held.
		steerInput = steerLeft ? -1 : (steerRight ? 1 : 0);
		}
		
		if (isCollision){
			isCollision = false;
		}else
			prevSpeed = rigidbody.velocity.magnitude;
		
		speed = CarEngine.SpeedAsKM;
							
		reverseLightObject.SetActive(isReverseLightsOn);
		brakeLightObject.SetActive(isBrakeLightsOn);
				
		if (underwater){
			Vector3 vel = rigidbody.velocity;
			// While underwater, the fall speed is held to at most 5 units per second.
			vel.y = Mathf.Max(vel.y, -5);
			rigidbody.velocity = vel;
		}
		base.Update();
	}
}
