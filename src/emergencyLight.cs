/*
 * Flips the light's intensity between onIntensity and offIntensity every delay seconds.
 * initialTimer sets the wait before the first flip.
 */
using UnityEngine;

public class emergencyLight : MonoBehaviour {
	public float initialTimer;
	private float timer;
	private Light light;
	
	public float delay = 0.3f;
	
	public float offIntensity = 0.2f;
	public float onIntensity = 1.0f;
	public bool isOn = true;
	// Use this for initialization
	void Start () {
		timer = initialTimer;
		light = GetComponent<Light>();
		updateLightState();
	}
	
	/// <summary>
	/// isOn names the state to apply next. It is inverted after each use, so Start shows the on
	/// intensity first when isOn is true.
	/// </summary>
	private void updateLightState(){
		if (isOn){
			light.intensity = onIntensity;
		}
		else light.intensity = offIntensity;
		isOn = !isOn;
	}
	
	// Update is called once per frame
	void Update () {
		if (timer <= 0){
			updateLightState();
			timer = delay;
		}else timer -= Time.deltaTime;
	}
}
