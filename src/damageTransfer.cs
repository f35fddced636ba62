using UnityEngine;

public class damageTransfer : MonoBehaviour {
	public carController transferTarget;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Relays this part's hits to the car. Stay also relays, so checkImpact repeats each physics
	/// step while touching.
	/// </summary>
	public void OnCollisionEnter(Collision col){
		transferTarget.checkImpact(col);
	}
	
	public void OnCollisionStay(Collision col){
		transferTarget.checkImpact(col);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
