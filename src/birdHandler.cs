/*
 * A bird idles until the car comes within 40 units, then plays its take-off clip, tilts upward and
 * flies forward. isRun marks the whole flight. isGrounded marks the take-off phase before the fly
 * clip starts. Once the car is far away, the bird returns to its start pose with a random idle
 * clip. It reads Main.instance.carControl every frame, so that reference must be set.
 */
using UnityEngine;

public class birdHandler : MonoBehaviour {
	public AnimationClip[] idle;
	public AnimationClip fly;
	public AnimationClip flyInit;
	public AudioSource audio;
	
	private Vector3 initPos;
	private Quaternion initRot;
	private bool isRun,isGrounded = true;

	// Use this for initialization
	void Start () {
		initPos = transform.position;
		initRot = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 targetDiff = transform.position - Main.instance.carControl.transform.position;
		if (isRun){
			if (isGrounded){
				// When the take-off clip ends, the bird is aimed 0.3 of its up vector above its
				// forward direction and switches to the fly clip.
				if (!animation.isPlaying){
					audio.Play();
					transform.LookAt(transform.position + transform.forward + (transform.up*0.3f));
					
					animation.clip = fly;
					animation.Play();
					isGrounded = false;
				}else{
					transform.position += (transform.forward*8.0f) * Time.deltaTime;
				}
			}else{
				// The reset needs the bird at least 120 units from the car and the car at least 50
				// units from the perch, so the bird is not put back right beside the car.
				if (targetDiff.magnitude >= 120.0f){
					if ((initPos - Main.instance.carControl.transform.position).magnitude >= 50.0f){
						transform.position = initPos;
						transform.rotation = initRot;
						
						animation.clip = idle[Random.Range(0,idle.Length)];
						animation.Play();
						isRun = false;
					}
				}else
				transform.position += (transform.forward*15.0f) * Time.deltaTime;
			}
		}else{
			if (targetDiff.magnitude <=40){
				animation.clip = flyInit;
				animation.Play();
				isGrounded = true;
				isRun = true;
			}
		}
		
	}
}
