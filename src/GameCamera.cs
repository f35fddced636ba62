/*
 * Handles the camera entering and leaving trigger colliders on layer 4. On entry it clears
 * leftover drops, turns on the low-pass audio filter and shows the overlay at full alpha. While
 * the camera stays inside, the 2 second timer keeps being reset. On exit it spawns six drop
 * objects and turns off the filter, and Update fades the overlay out over the rest of the timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCamera : MonoBehaviour {

	public tk2dSprite underwater;
	float timer;
	public Color zeroAlpha=new Color(1,1,1,0);
	public Color oneAlpha = new Color(1,1,1,1);

	public Color zeroBlur = Color.black;
	public Color oneBlur = Color.white;

	public GameObject waterDrop;
	public List<GameObject> drops = new List<GameObject>();
	float underwaterTimer=2;

	public AudioLowPassFilter audioFilter;

	void Start () {
		audioFilter.enabled = false;
		underwater.gameObject.SetActive(false);
	}

	void OnTriggerEnter(Collider other){
		Debug.Log("trigger enter : " + other.gameObject.layer);
		if(other.gameObject.layer == 4){
			while(drops.Count > 0){
				GameObject d = drops[0];
				if(d!=null){
					Destroy(d);
				}
				drops.RemoveAt(0);
			}
			audioFilter.enabled = true;
			underwater.color = oneAlpha;
			underwater.gameObject.SetActive(true);
			timer = underwaterTimer;
		}
	}

	void OnTriggerStay(Collider other){
		Debug.Log("trigger stay : " + other.gameObject.layer);
		if(other.gameObject.layer == 4){
			timer = underwaterTimer;
		}
	}

	void OnTriggerExit(Collider other){
		for(int i=0;i<6;i++){
			GameObject g = (GameObject)Instantiate(waterDrop);
			drops.Add(g);
		}

		audioFilter.enabled = false;
	}

	void Update () {
		if(timer > 0){
			timer -= Time.deltaTime;
			if(timer <= 0){
				underwater.gameObject.SetActive(false);
			}else{
				// The fraction falls from 1 to 0, so with 1 s of the 2 s left the overlay is at
				// half alpha.
				underwater.color = Color.Lerp(zeroAlpha,oneAlpha,timer/underwaterTimer);
			}
		}
	}
}
