using UnityEngine;

public class projectorFlicker : MonoBehaviour {
	private float timer;
	private Projector obj;
	
	public bool state = true;
	public float delay = 0.3f;
	// Use this for initialization
	void Start () {
		// Unlike lightFlicker, the starting state is not applied until the first toggle.
		timer = delay;
		obj = GetComponent<Projector>();
	}
	
	// Update is called once per frame
	void Update () {
		if (timer <= 0){
			state = !state;
			
			obj.enabled = state;
			
			timer = delay;
		}else timer -= Time.deltaTime;
	}
}
