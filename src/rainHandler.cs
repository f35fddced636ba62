/*
 * Keeps this object one unit above the race camera. It flashes the light to a random peak that
 * decays 6% per frame, and it spawns rainDrop copies at random intervals.
 */
using UnityEngine;

public class rainHandler : MonoBehaviour {
	private float intensity;
	public GameObject rainDrop;
	public Light light;
	
	private float delay, dropDelay;
	// Use this for initialization
	void Start () {
		light.intensity = intensity;
		
		// The first flash comes after 10 to 12 seconds and the first drop after 4 to 19 seconds.
		delay = 10+ Random.value*2;
		dropDelay = 4+Random.value*15;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Main.instance.raceCam.transform.position + Vector3.up;
		if (delay <= 0){
			// Max keeps a new flash from dimming one that is still bright. Peaks fall between 1.6
			// and about 1.93.
			intensity = Mathf.Max((Random.value/3)+1.6f, intensity);
			delay = Random.value*12;
		}else delay-=Time.deltaTime;
		
		if (dropDelay <=0){
			Instantiate(rainDrop);
			dropDelay = 8+Random.value*5;
		}else dropDelay-=Time.deltaTime;
		
		if (intensity>0){
			intensity*=0.94f;
			
			light.intensity = intensity;
		}
	}
}
