/*
 * Copies checker's rotation, then turns further about local up by that rotation's own angle, so a
 * 30° rotation gets another 30°.
 */
using UnityEngine;

public class RotationError : MonoBehaviour {

	public Transform checker;
	void Start () {
	
	}
	
	void Update () {
		float angle;
		Vector3 axis;
		checker.rotation.ToAngleAxis(out angle,out axis);
		transform.rotation = checker.rotation;
		transform.Rotate(Vector3.up*angle);
	}
}
