/*
 * Turns touches into steering and throttle for the car controller it extends. A finger landing on
 * the left half of the screen claims an on-screen steering widget, and one on the right half
 * claims the throttle widget. Each widget stays tied to its finger id until that finger lifts.
 * While a widget has no finger, the throttle fades away with the brake held, and steering is kept
 * for half a second before it is zeroed. The base class's Update then runs on the values set here.
 */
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
		int count = Input.touchCount;
		// With no touches at all, both widgets are hidden and both ids are cleared, which also
		// releases any finger whose Ended phase never arrived.
		if(count == 0){
			steerGUI.gameObject.SetActive(false);
			accelGUI.gameObject.SetActive(false);
			accelTouchID=-1;
			steerTouchID=-1;
		}else{
			// Walks the touches from the last index down to zero.
			while(count > 0){
				count --;
				Touch touch = Input.touches[count];
				Vector2 touchPos = touch.position;
				switch(touch.phase){
				case TouchPhase.Began:
					if(touchPos.x <= Screen.width/2){
						// The check against the other id stops a single finger from claiming both
						// widgets.
						if(steerTouchID<0 && touch.fingerId != accelTouchID){
							Vector3 worldPos = cam.ScreenToWorldPoint(new Vector3(touchPos.x,touchPos.y,0));
							// The widget is placed at the touch point, shifted along x by the
							// current steer value; z is zeroed.
							worldPos.x -=steer;
							worldPos.z = 0;
							steerGUI.transform.position = worldPos;
							steerGUI.init();
							steerTouchID = touch.fingerId;
							// Starts a 0.5 second grace period that the countdown below uses once
							// the steering finger lifts.
							steerCounter=0.5f;
						}
					}else{
						if(accelTouchID < 0 && touch.fingerId!=steerTouchID){
							Vector3 worldPos = cam.ScreenToWorldPoint(new Vector3(touchPos.x,touchPos.y,0));
							worldPos.y-=throttleInput;
							worldPos.z=0;
							accelGUI.transform.position = worldPos;
							accelGUI.init();
							accelTouchID = touch.fingerId;
						}
					}
				break;
				case TouchPhase.Moved:
					if(touch.fingerId == steerTouchID){
						Vector3 worldPos = cam.ScreenToWorldPoint(new Vector3(touchPos.x,touchPos.y,0));
						steerGUI.updateTouch(worldPos);
					}else if(touch.fingerId == accelTouchID){
						Vector3 worldPos = cam.ScreenToWorldPoint(new Vector3(touchPos.x,touchPos.y,0));
						accelGUI.updateTouch(worldPos);
					}
				break;
				case TouchPhase.Ended:
					if(touch.fingerId == steerTouchID){
						steerGUI.gameObject.SetActive(false);
						steerTouchID=-1;
					}else if(touch.fingerId == accelTouchID){
						accelGUI.gameObject.SetActive(false);
						accelTouchID=-1;
					}
				break;
				}
			}
		}
		// Runs every frame without a throttle finger, so the throttle shrinks geometrically, for
		// example 1.0 → 0.3 → 0.09 → 0.027, while the brake stays pressed.
		if(accelTouchID <0){
			throttleInput *= 0.3f;
			BrakePressed = true;
		}
		if(steerTouchID <0){
			// At about 60 frames per second, the 0.5 s grace lasts roughly 30 frames before
			// steerInput drops to zero.
			if(steerCounter <=0){
				steerInput = 0;
			}else{
				steerCounter -= Time.deltaTime;
			}
		}

		base.Update();
	}
}
