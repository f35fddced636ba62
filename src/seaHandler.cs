/*
 * Moves a sea plane with the car at height 2 plus a sine bob and scrolls its texture with the
 * camera. Once the car drops to the surface, it turns off the car and camera scripts, raises drag
 * and sinks the car slowly. Main.instance.sea points here.
 */
using UnityEngine;

public class seaHandler : MonoBehaviour {
	private float wave;
	public bool fallUnder;
	// Use this for initialization
	void Start () {
		Main.instance.sea = this;
	}
	
	private Vector2 offset = Vector2.zero;
	// Update is called once per frame
	void Update () {
		carController car = Main.instance.carControl;
		
		Transform target = Main.instance.raceCam.transform;
		if (car == null){
			fallUnder = false;
			return;
		}
		
		Vector3 targetPos = target.position;
		float waveOffset = Mathf.Sin(wave)*0.3f;
		wave += Time.deltaTime*1.5f;
		
		// The texture offset is the camera's position scaled by 20/128, so an x of 64 gives 10.
		offset.x = (targetPos.x+waveOffset)*20/128;
		offset.y = (targetPos.z)*20/128;
		
		renderer.material.mainTextureOffset = offset;
		
		targetPos = car.transform.position;
		targetPos.y = 2 + waveOffset;
		transform.position = targetPos;
		
		if (fallUnder){
			Vector3 newCarPos = Main.instance.carControl.transform.position;
			// The car sinks at 0.5 units per second. Because targetPos.y is 2 plus the bob, the
			// floor works out to twice waveOffset, between -0.6 and 0.6.
			newCarPos.y = Mathf.Max(targetPos.y-2+waveOffset, newCarPos.y - 0.5f*Time.deltaTime);
			Main.instance.carControl.transform.position = newCarPos;
		}
		else
		if (Main.instance.carControl.transform.position.y <= targetPos.y){
			Main.instance.carControl.enabled = false;
			Main.instance.raceCam.enabled = false;
			Main.instance.carControl.rigidbody.drag = 2;
			fallUnder = true;
		}
	}
}
