using UnityEngine;

public class screenStretch : MonoBehaviour {
	public Transform anchor;
	
	public float width = 100, height = 100;
	// Use this for initialization
	void Start () {
		// Scale comes from the anchor's distance from the origin. For example, x = 5 with width
		// 100 gives 10. It is set once, then the script disables itself.
		transform.localScale = new Vector3(Mathf.Abs(anchor.position.x*200/width), Mathf.Abs(anchor.position.y*200/height), 1);
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
