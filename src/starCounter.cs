/*
 * Reveals up to three stars, one every half second. init resets all three to sprite 10, and with a
 * target of 2 or more it starts the count at 2.
 */
using UnityEngine;

public class starCounter : MonoBehaviour {
	public tk2dSprite star1, star2, star3;
	
	private int target, current;
	private float delay;
	// Use this for initialization
	void Start () {
	
	}
	
	public void init(int _target){
		target = _target;
		
		if (target >= 2) {
			enabled = true;
			current = 2;
			
			delay = 0.5f;
		}
		star1.SetSprite(10);
		star2.SetSprite(10);
		star3.SetSprite(10);
	}
	
	// Update is called once per frame
	void Update () {
		if (delay <=0){
			// For a target of 3, star1 lights at 0.5 seconds and star2 at 1.0 second, and the
			// counter turns itself off at 1.5 seconds.
			if (current > target){
				enabled = false;
			}else{
				switch (current){
					case 2: 
						star1.SetSprite(11);
						break;
					case 3:
						star2.SetSprite(11);
						break;
					case 4:
						star3.SetSprite(11);
						break;
				}
			}
			current++;
			
			delay = 0.5f;
		}else delay -= Time.deltaTime;
	}
}
