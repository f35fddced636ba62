/*
 * Slides a block vertically between its scene height and an exit height, keeping its rigidbodies
 * kinematic while it moves. init() freezes the bodies, sets up a short timer and hides the object.
 * startDrop() then puts it at the exit height and shows it, so Update lerps it down (or up) into
 * place and unfreezes it. exit() lerps from the current height out to the exit height and
 * deactivates the object. The component disables itself whenever a move finishes.
 */
using UnityEngine;

public class GameBlock : MonoBehaviour {

	public Rigidbody[] rigidBodies;

	public float forceDropTime=-99;
	public bool fromBottom=true;
	float dropTargetInit;
	float dropTarget;
	float dropTargetExit;

	float dropTimerMax;
	float dropTimer;

	bool reEnableRigidBody;

	bool enter=true;


	void Start () {
		
	}

	void Awake(){
		// The resting height is taken from the placed scene position; for example, at y=10 with
		// fromBottom the exit height is -50, and otherwise it is 30.
		dropTarget = transform.position.y;
		if(fromBottom){
			dropTargetExit = dropTarget - 60;
		}else{
			dropTargetExit = dropTarget + 20;
		}
	}

	public void startDrop(){
		Vector3 init = transform.position;
		dropTargetInit = dropTargetExit;
		init.y = dropTargetInit;
		transform.position = init;
		enter = true;
		gameObject.SetActive(true);

	}

	public void init(){
		enabled = true;
		enter = false;
		dropTimer = 0;
		Vector3 init = transform.position;
		dropTargetInit = init.y;
		if(forceDropTime > 0){
			dropTimerMax = forceDropTime;
		}else{
			// Picks a random duration between 0.1 and 0.225 seconds.
			dropTimerMax = 0.1f + (Random.value/8);
		}
		gameObject.SetActive(false);
		if(rigidbody!=null && !rigidbody.isKinematic){
			// Only an own rigidbody that was non-kinematic is remembered, so Update unfreezes just
			// that one.
			reEnableRigidBody = !rigidbody.isKinematic;
			rigidbody.isKinematic = true;
		}
		foreach(Rigidbody r in rigidBodies){
			r.isKinematic = true;
		}
	}

	public void exit(){
		enabled = true;
		dropTimer = 0;
		Vector3 init = transform.position;
		dropTargetInit = init.y;
		// The exit takes a random 0.3 to 1.3 seconds.
		dropTimerMax = 0.3f + Random.value;
		if(rigidbody!=null){
			rigidbody.isKinematic = true;
		}
		foreach(Rigidbody r in rigidBodies){

			r.isKinematic = true;
		}
		enter = false;
	}

	void Update () {
		if(dropTimer < dropTimerMax){
			dropTimer += Time.deltaTime;
			Vector3 pos = transform.position;
			if(enter){
				// Mathf.Lerp clamps its fraction, so a last frame that overshoots the timer still
				// lands exactly on the target.
				pos.y = Mathf.Lerp(dropTargetInit,dropTarget,dropTimer/dropTimerMax);
			}else{
				pos.y = Mathf.Lerp(dropTargetInit,dropTargetExit,dropTimer/dropTimerMax);
			}
			transform.position = pos;
		}else{
			if(enter){
				if(reEnableRigidBody){
					rigidbody.isKinematic = false;
					// Sleep makes the bodies start at rest when physics resumes.
					rigidbody.Sleep();
				}
				foreach(Rigidbody r in rigidBodies){
					r.isKinematic = false;
					r.Sleep();
				}
			}else{
				gameObject.SetActive(false);
			}

			// Update stays off until init() or exit() turns it back on.
			enabled = false;
		}
	}
}
