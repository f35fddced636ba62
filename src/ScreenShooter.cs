/*
 * A call to capture() makes the next LateUpdate switch off the active notIncluded objects and
 * switch on the inactive forceIncluded ones, then request a screenshot with a random file name.
 * The following Update flips those same objects back.
 */
using UnityEngine;
using System.Collections.Generic;
public class ScreenShooter : MonoBehaviour {
	public bool pauseEditor;
	bool recoverState;

	public GameObject[] notIncluded;
	public GameObject[] forceIncluded;

	bool doCapture;
	List<GameObject> toggleList = new List<GameObject>();
	void Start () {
		tag = "EditorOnly";
	}

	public void capture(){
		doCapture = true;
	}

	void LateUpdate(){
		if(doCapture){
			doCapture = false;
			recoverState = true;
			// Only objects whose state actually changes are recorded, so the restore in Update
			// flips exactly those.
			toggleList.Clear();
			for(int i=0;i<notIncluded.Length;i++){
				if(notIncluded[i].activeSelf){
					toggleList.Add(notIncluded[i]);
				}
			}
			for(int i=0;i<forceIncluded.Length;i++){
				if(!forceIncluded[i].activeSelf){
					toggleList.Add(forceIncluded[i]);
				}
			}
			//Toggle state
			for(int i=0;i<toggleList.Count;i++){
				toggleList[i].SetActive(!toggleList[i].activeSelf);
			}

			string name = "screen_shoot_" + Random.value + ".jpg";
			// CaptureScreenshot saves the frame as it is rendered with the toggled objects, and
			// the restore waits until the next frame's Update.
			Application.CaptureScreenshot(name);

		}
	}

	void Update () {
		if(recoverState){
			for(int i=0;i<toggleList.Count;i++){
				toggleList[i].SetActive(!toggleList[i].activeSelf);
			}
			recoverState = false;
		}
	}
}
