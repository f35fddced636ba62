using UnityEngine;

public class RotationError : MonoBehaviour {

	public Transform checker;
	void Start () {
	
	}
	
	void Update () {
		float x1 = 0;
		Vector3 y1 = Vector3.left;
		checker.rotation.ToAngleAxis(out x1,out y1);
		float y2 = Vector3.Angle(checker.up,Vector3.up);
		transform.rotation = checker.rotation;
		transform.Rotate(Vector3.up*x1);
	}
}
