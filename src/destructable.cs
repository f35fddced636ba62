/*
 * A prop tagged Obstacle is knocked loose by a hard enough hit. Once both the prop and its start
 * point are more than 60 units from the car, it is put back in its start pose, made kinematic and
 * tagged again.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class destructable : MonoBehaviour {
	private Vector3 initPos;
	private Quaternion initRot;
	
	private bool canCrash = true;
	// Use this for initialization
	void Start () {
		initPos = transform.position;
		initRot = transform.rotation;
		
		// Because the tag is set at run time, carController.checkImpact treats this prop as an
		// Obstacle.
		tag = "Obstacle";
	}
	
	public void OnCollisionEnter(Collision col){
		if (canCrash)
		if (col.relativeVelocity.magnitude>1.4f){
			rigidbody.isKinematic = false;
			AudioSource audio = GetComponent<AudioSource>();
			audio.Play();
			tag = "Untagged";
			canCrash = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (canCrash){
		}
		else
		{
			if ((transform.position - Main.instance.carControl.transform.position).magnitude >= 60){
				Vector3 diff = (initPos - Main.instance.carControl.transform.position);
				// Both distance checks must pass, so the prop never snaps back within sight of the
				// car.
				if (diff.magnitude>60){
					tag = "Obstacle";
					
					rigidbody.isKinematic = true;
					
					transform.position = initPos;
					transform.rotation = initRot;
					
					canCrash = true;
				}
			}
		}
	}
}
