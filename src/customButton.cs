/*
 * Forwards a tk2dButton's down, up and pressed events to Main's registerDown, registerUp and
 * registerPress under this object's ID. On a press it first runs the actionPress callback, if one
 * is set.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dButton))]
public class customButton : MonoBehaviour {
	public string ID;
	public System.Action actionPress;
	// Use this for initialization
	void Start () {
        tk2dButton button = GetComponent<tk2dButton>();
        button.ButtonDownEvent += buttonDownHandler;
        button.ButtonUpEvent += buttonUpHandler;
		button.ButtonPressedEvent += buttonPressHandler;
	}
	
	private void buttonDownHandler(tk2dButton but){
		Main.instance.registerDown(ID);
	}
	private void buttonUpHandler(tk2dButton but){
		Main.instance.registerUp(ID);
	}
	
	private void buttonPressHandler(tk2dButton but){
		if (actionPress!=null) actionPress();
		Main.instance.registerPress(ID);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
