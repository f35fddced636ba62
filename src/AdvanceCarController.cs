using UnityEngine;

public class AdvanceCarController : RacingGameKit.RGKCar.CarControllers.RGKCar_C2_ControllerControllerBase {

	public static AdvanceCarController instance;

	public Camera cam;
	public RacingGameKit.Race_Camera raceCam;
	public steerInterface steerGUI;
	public accelInterface accelGUI;
	float steerCounter;
	public static float maxSteerAngle = 30;

	int steerTouchID=-1;
	int accelTouchID=-1;
	float reverseTimeCounter=0;
	Vector3 steerInit;

	void Start(){
		Debug.Log(name);
		instance = this;
		steerGUI.gameObject.SetActive(false);
		accelGUI.gameObject.SetActive(false);
		base.Start();
	}

	void Update(){
		int a = Input.touchCount;
		if(a == 0){
			steerGUI.gameObject.SetActive(false);
			accelGUI.gameObject.SetActive(false);
			accelTouchID=-1;
			steerTouchID=-1;
		}else{
			while(a > 0){
				a --;
				Touch t = Input.touches[a];
				Vector2 touchPos = t.position;
				switch(t.phase){
				case TouchPhase.Began:
					if(touchPos.x <= Screen.width/2){
						if(steerTouchID<0 && t.fingerId != accelTouchID){
							Vector3 st = cam.ScreenToWorldPoint(new Vector3(touchPos.x,touchPos.y,0));
							st.x -=steer;
							st.z = 0;
							steerGUI.transform.position = st;
							steerGUI.init();
							steerTouchID = t.fingerId;
							steerCounter=0.5f;
						}
					}else{
						if(accelTouchID < 0 && t.fingerId!=steerTouchID){
							Vector3 st = cam.ScreenToWorldPoint(new Vector3(touchPos.x,touchPos.y,0));
							st.y-=throttleInput;
							st.z=0;
							accelGUI.transform.position = st;
							accelGUI.init();
							accelTouchID = t.fingerId;
						}
					}
				break;
				case TouchPhase.Moved:
					if(t.fingerId == steerTouchID){
						Vector3 st = cam.ScreenToWorldPoint(new Vector3(touchPos.x,touchPos.y,0));
						steerGUI.updateTouch(st);
					}else if(t.fingerId == accelTouchID){
						Vector3 st = cam.ScreenToWorldPoint(new Vector3(touchPos.x,touchPos.y,0));
						accelGUI.updateTouch(st);
					}
				break;
				case TouchPhase.Ended:
					if(t.fingerId == steerTouchID){
						steerGUI.gameObject.SetActive(false);
						steerTouchID=-1;
					}else if(t.fingerId == accelTouchID){
						accelGUI.gameObject.SetActive(false);
						accelTouchID=-1;
					}
				break;
				}
			}
		}
		if(accelTouchID <0){
			throttleInput *= 0.3f;
			BrakePressed = true;
		}
		if(steerTouchID <0){
			if(steerCounter <=0){
				steerInput = 0;
			}else{
				steerCounter -= Time.deltaTime;
			}
		}

		base.Update();
	}
}
