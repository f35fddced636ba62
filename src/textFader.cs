/*
 * Leaves a tk2dTextMesh unchanged for life seconds. It then lerps the main colour, and the
 * gradient colour if used, toward transparent white over fade seconds, and finally destroys the
 * object.
 */
using UnityEngine;

public class textFader : MonoBehaviour {
	public float life = 3;
	public float fade = 1;
	
	private float fadeMax;
	
	private tk2dTextMesh text;
	private Color initColor1, initColor2;
	private static Color fadeTarget = new Color(1,1,1,0);
	
	// Use this for initialization
	void Start () {
		fadeMax = fade;
		text = GetComponent<tk2dTextMesh>();
		
		initColor1 = text.color;
		if (text.useGradient)
			initColor2 = text.color2;
	}
	
	// Update is called once per frame
	void Update () {
		if (life > 0){
			life -= Time.deltaTime;
		} else if (fade > 0) {
			fade -= Time.deltaTime;
			
			// fade/fadeMax runs from 1 down to 0, so the colour moves from the original to fully
			// transparent.
			text.color = Color.Lerp(fadeTarget, initColor1, fade/fadeMax);
			if (text.useGradient){
				text.color2 = Color.Lerp(fadeTarget, initColor2, fade/fadeMax);
			}
		}else{
			Destroy(gameObject);
		}
	}
}
