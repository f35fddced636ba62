/*
 * Destroys its own game object 0.1 seconds after it starts.
 */
using UnityEngine;

public class SparkDestroy : MonoBehaviour {
	void Start () {
		Destroy(gameObject,0.1f);
	}
	
	void Update () {
	
	}
}
