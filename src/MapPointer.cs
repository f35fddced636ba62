/*
 * Places a minimap marker at the car's x and z divided by 200, and turns it to the car's heading
 * on the map plane.
 */
using UnityEngine;

public class MapPointer : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		Vector3 pos = Main.instance.carControl.transform.position;
		pos.x = pos.x/200;
		pos.y = pos.z/200;
		pos.z = -1;
		Vector3 forward = Main.instance.carControl.transform.forward;
		// Heading in degrees from the forward vector's x and z; for example, forward along +z
		// gives 90.
		float angle = Mathf.Atan2(forward.z,forward.x)* 180 / Mathf.PI;
		transform.localPosition = pos;
		transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
	}
}
