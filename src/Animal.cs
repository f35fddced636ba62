/*
 * Makes an animal run away from the player's car whenever the car comes within 50 units, and
 * wander at random intervals otherwise. A hit from a collider tagged Player plays the death clip
 * and turns the animal into a kinematic trigger. Once the car is more than 60 units from both the
 * animal and its spawn point, the animal is restored to its starting pose.
 */
using UnityEngine;

public class Animal : MonoBehaviour {

	public AnimationClip[] move;
	public AnimationClip[] idle;
	public AnimationClip dead;
	Vector3 initPos;
	Quaternion initRot;
	bool canCrush=true;
	bool isRun;
	float runTime;

	float idleTime;
	float checkRespawn = 10;
	Vector3 targetRun;

	void Start () {
		initPos = transform.position;
		initRot = transform.rotation;
	}
	
	public void OnCollisionEnter(Collision col){
		if(col.collider.tag=="Player" && canCrush){
			rigidbody.isKinematic = true;
			collider.isTrigger = true;
			animation.clip = dead;
			animation.Play();
			canCrush = false;
		}
	}

	void Update () {
		Vector3 dist = transform.position - Main.instance.carControl.transform.position;
		if(canCrush){
			// The offset points from the car toward the animal, so running along it moves the
			// animal straight away from the car for 2 seconds.
			if(dist.magnitude <= 50){
				runTime = 2;
				checkRespawn = 10;
				targetRun = dist;
			}else{
				if(idleTime <= 0){
					if(checkRespawn <= 0){
						checkRespawn = 10;
						Vector3 d2 = initPos - transform.position;
						// It is only teleported home when it is at least 70 from its spawn point
						// and the car is at least 70 away from it.
						if(d2.magnitude >= 70 && dist.magnitude >= 70){
							transform.position = initPos;
						}
					}else{
						checkRespawn -= Time.deltaTime;
						// Integer Range gives -10..9 on each axis; only the direction matters,
						// because it is normalized below.
						targetRun = new Vector3(Random.Range(-10,10),0,Random.Range(-10,10));
						runTime = 1;
					}
					// Integer Range gives a pause of 5 to 29 seconds before the next wander
					// decision.
					idleTime = Random.Range(5,30);
				}else{
					idleTime -= Time.deltaTime;
				}
			}
			if(runTime > 0){
				dist.y = 0;
				// Moves 5 units per second; a zero direction normalizes to zero, so the animal
				// stays put.
				Vector3 moveTarget = transform.position + targetRun.normalized * 5 * Time.deltaTime;
				transform.LookAt(moveTarget);
				transform.position = moveTarget;
				if(!isRun){
					animation.clip = move[Random.Range(0,move.Length)];
					animation.Play();
					isRun = true;
				}
				runTime -= Time.deltaTime;
			}else{
				if(isRun){
					animation.clip = idle[Random.Range(0,idle.Length)];
					animation.Play();
					isRun = false;
				}
			}
		}else{
			if(dist.magnitude >= 60){
				Vector3 d = initPos - Main.instance.carControl.transform.position;
				if(d.magnitude > 60){
					isRun = false;
					animation.clip = idle[Random.Range(0,idle.Length)];
					animation.Play();
					transform.position = initPos;
					transform.rotation = initRot;
					rigidbody.isKinematic=false;
					collider.isTrigger = false;
					canCrush = true;
				}
			}
		}
	}
}
