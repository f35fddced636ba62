/*
 * A raindrop sprite is placed at a random screen position, lives 13 to 16 seconds, fades to
 * transparent over 1 to 3 seconds and is then destroyed.
 */
using UnityEngine;

public class waterDropHandler : MonoBehaviour {
	private float life;
	
	private float fadeTimer, fadeTimerMax;
	
	private tk2dSprite sprite;
	
	private static Color endColor = new Color(1,1,1,0);
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite>();
		// The division by 100 is on integers before conversion to float, so a width of 1280 gives
		// 12 and x spans -6 to 6.
		float width = Screen.width/100;
		float height = Screen.height/100;
		transform.position = new Vector3((Random.value-0.5f)*width, (Random.value-0.5f)*height, 0);
		
		life = 13+Random.value*3;
		
		fadeTimerMax = fadeTimer = Random.value*2+1;
	}
	
	// Update is called once per frame
	void Update () {
		if (life > 0){
			life -= Time.deltaTime;
		}else if (fadeTimer >0) {
			fadeTimer -= Time.deltaTime;
			
			// The fade ratio runs from 1 to 0, taking the sprite from white to fully transparent.
			sprite.color = Color.Lerp(endColor, Color.white, fadeTimer/fadeTimerMax);
		}else{
			Destroy(gameObject);
		}
	}
}
