/*
 * A trigger that runs a slow-motion shot when the Player enters. It halves time scale, turns off
 * the race camera's script and collider, shows the eagle and pins the camera to cameraPos, looking
 * at the car. Update flies the eagle forward until the timer ends, then restores everything.
 */
using UnityEngine;

public class jumpCamera : MonoBehaviour {
	public GameObject cameraPos, sun, eagle;
	
	private float camTimer;
	private Vector3 eagleInit;
	
	// Use this for initialization
	void Start () {
		eagle.SetActive(false);
		
		eagleInit = eagle.transform.position;
		
		// The sun is aimed at this object once, at start.
		sun.transform.LookAt(transform.position);
	}
	
	public void OnTriggerEnter(Collider other){
		if (other.tag == "Player"){
			// deltaTime is scaled, so 2 seconds at a time scale of 0.5 lasts about 4 real seconds.
			camTimer = 2;
			Time.timeScale = 0.5f;
			eagle.SetActive(true);
			eagle.transform.position = eagleInit;
			
			Main.instance.raceCam.enabled = false;
			Main.instance.raceCam.collider.enabled = false;
			
			// This trigger's own collider is off during the shot and comes back on when the shot
			// ends, so it can fire again.
			collider.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (camTimer > 0){
			camTimer -= Time.deltaTime;
			if (camTimer <= 0){
				Time.timeScale = 1;
				eagle.SetActive(false);
				collider.enabled = true;
				
				Main.instance.raceCam.collider.enabled = true;
				Main.instance.raceCam.enabled = true;
				
			}else{
				eagle.transform.position += eagle.transform.forward * 30.0f * Time.deltaTime;
				Main.instance.raceCam.transform.position = cameraPos.transform.position;
				Main.instance.raceCam.transform.LookAt(Main.instance.carControl.transform.position);
			}
		}
	}
}
