// Stand-in for Racing Game Kit: the camera's target, the engine's gear and speed, the wheels' grip,
// and the controller base that turns the pedals into the brake and reverse lights. No driving physics.
using UnityEngine;

namespace RacingGameKit {
	public class Race_Camera : MonoBehaviour {
		public Transform target;
	}
}

namespace RacingGameKit.RGKCar {
	public class RGKCar_Engine : MonoBehaviour {
		// 0 is reverse; forward gears count from 1.
		public int CurrentGear = 1;
		public float SpeedAsKM { get { return rigidbody.velocity.magnitude * 3.6f; } }
	}

	public class RGKCar_Wheel : MonoBehaviour {
		public float wheelGrip = 1, sideGrip = 1, steering, slipRatio, slipVelo;
	}
}

namespace RacingGameKit.RGKCar.CarControllers {
	public class RGKCar_C2_ControllerControllerBase : MonoBehaviour {
		public float throttleInput, steerInput, steer, brake, handbrake;
		public bool ThrottlePressed, BrakePressed, isBrakeLightsOn, isReverseLightsOn;
		public RGKCar_Engine CarEngine;

		public void Start() {
			CarEngine = GetComponent<RGKCar_Engine>();
		}

		public void Update() {
			isBrakeLightsOn = BrakePressed;
			isReverseLightsOn = CarEngine.CurrentGear == 0;
		}
	}
}
