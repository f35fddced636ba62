/*
 * Drives the car through a started game and checks its rules: health lost through a body part that
 * forwards hits, the water splash and the cap on falling speed, the stop that takes input away,
 * lights, speed and drag, traction control on the back wheels, and the touch controls for steering
 * and the pedal. Most checks set a value, run one engine frame with EngineLoop and then read the
 * car's fields, so each assertion sees the state after the car's Update. Touches are fed through
 * Input.touches one frame at a time by Touch.
 */
using UnityEngine;
using Xunit;

public class CarTests : SceneTest {
	[Fact]
	public void HitsThroughTheBodyCostHealthAndTheLastObstacleSmokes() {
		carController car = StartGame();
		// The body is a child of the car, and its damageTransfer points at the car, so messages go
		// to the body while health is read on the car.
		GameObject body = GameScene.Add<damageTransfer>("Body", car.transform).gameObject;
		body.GetComponent<damageTransfer>().transferTarget = car;
		Assert.Equal(1, car.getHealth());
		// Worked trace of the expected health: a Human hit at speed 3 takes 1 to 0.5. An Obstacle
		// that only stays in contact leaves it, and so does an Untagged hit. Once canCrash is set,
		// an Obstacle hit takes it to 0 and turns the smoke on. A further Human hit keeps it at 0,
		// so health is not expected to go below zero.
		body.SendMessage("OnCollisionEnter", Hit("Human", 3));
		Assert.Equal(0.5f, car.getHealth());
		body.SendMessage("OnCollisionStay", Hit("Obstacle", 3));
		Assert.Equal(0.5f, car.getHealth());
		car.canCrash = true;
		body.SendMessage("OnCollisionEnter", Hit("Untagged", 3));
		Assert.Equal(0.5f, car.getHealth());
		body.SendMessage("OnCollisionEnter", Hit("Obstacle", 3));
		Assert.Equal(0, car.getHealth());
		Assert.True(car.smoke.activeSelf);
		body.SendMessage("OnCollisionEnter", Hit("Human", 3));
		Assert.Equal(0, car.getHealth());
	}

	[Fact]
	public void HealthLostOnAHumanGivesNoSmoke() {
		carController car = StartGame();
		// Two Human hits also reach 0, but no smoke is expected, unlike the loss from an Obstacle
		// in the test above.
		car.checkImpact(Hit("Human", 3));
		car.checkImpact(Hit("Human", 3));
		Assert.Equal(0, car.getHealth());
		Assert.False(car.smoke.activeSelf);
	}

	[Fact]
	public void WaterSplashesOnceAndHoldsTheFall() {
		carController car = StartGame();
		Collider water = Water();
		// The water is a collider on layer 4, as Water builds it, and the first entry plays the
		// splash.
		car.gameObject.SendMessage("OnTriggerEnter", water);
		Assert.True(car.splash.isPlaying);
		// Stopping the splash by hand lets the next check see whether a second entry would replay
		// it, with an unrelated trigger in between; it is expected not to.
		car.splash.Stop();
		car.gameObject.SendMessage("OnTriggerEnter", Hit("Untagged", 0).collider);
		car.gameObject.SendMessage("OnTriggerEnter", water);
		Assert.False(car.splash.isPlaying);
		// While the car is in the water, a fall of -20 is expected to be cut to -5 after one
		// frame, with x left at 1. Leaving the water splashes again, and after that the same fall
		// is kept.
		car.rigidbody.velocity = new Vector3(1, -20, 0);
		EngineLoop.Frame();
		Assert.Equal(new Vector3(1, -5, 0), car.rigidbody.velocity);
		car.gameObject.SendMessage("OnTriggerExit", water);
		Assert.True(car.splash.isPlaying);
		car.rigidbody.velocity = new Vector3(1, -20, 0);
		EngineLoop.Frame();
		Assert.Equal(-20, car.rigidbody.velocity.y);
	}

	[Fact]
	public void StopCarBrakesAndTakesTheInputAway() {
		carController car = StartGame();
		car.throttleInput = 1;
		// stopCar is expected to brake fully, with brake and handbrake at 1, clear the throttle
		// and set drag to 10000. The accel press afterwards checks that the throttle stays off.
		car.stopCar();
		Assert.True(car.BrakePressed && !car.ThrottlePressed);
		Assert.Equal(0, car.throttleInput);
		Assert.Equal(1, car.brake);
		Assert.Equal(1, car.handbrake);
		Assert.Equal(10000, car.rigidbody.drag);
		GameScene.buttons["accel"].Press();
		EngineLoop.Frame();
		Assert.False(car.ThrottlePressed);
	}

	[Fact]
	public void LightsFollowTheControllerSpeedAndDragFollowTheBody() {
		carController car = StartGame();
		GameScene.buttons["brake"].Press();
		EngineLoop.Frames(2);
		Assert.True(car.brakeLightObject.activeSelf);
		Assert.False(car.reverseLightObject.activeSelf);
		GameScene.buttons["brake"].Release();
		// Gear 0 is reverse, so with the brake released the reverse light comes on and the brake
		// light goes off.
		car.CarEngine.CurrentGear = 0;
		EngineLoop.Frames(2);
		Assert.False(car.brakeLightObject.activeSelf);
		Assert.True(car.reverseLightObject.activeSelf);
		// 10 along z reads as 36, which is 10 × 3.6, the km/h conversion that the engine's
		// SpeedAsKM applies.
		car.rigidbody.velocity = new Vector3(0, 0, 10);
		EngineLoop.Frame();
		Assert.Equal(36, car.speed, 3);
		// Null collisions are enough here: leaving contact raises angular drag to 10, and touching
		// again drops it to 0.05.
		car.OnCollisionExit(null);
		Assert.Equal(10, car.rigidbody.angularDrag);
		car.OnCollisionEnter(null);
		Assert.Equal(0.05f, car.rigidbody.angularDrag);
	}

	[Fact]
	public void TractionControlChangesGripWhenSlidingAgainstTheSteering() {
		carController car = StartGame();
		RacingGameKit.RGKCar.RGKCar_Wheel wheel = car.backWheelL, other = car.backWheelR;
		// Expected grips, traced: with the left back wheel steering 1 at slip ratio 0.2, it gets
		// wheelGrip 3 and sideGrip 1.6, while the right gets wheelGrip 2 and sideGrip 1. Slip
		// velocity 0.1 on the right with yaw rate 2 moves the side boost to that wheel (1.3). With
		// all slip gone, both wheel grips drop to 0.8. Once steering is reversed to -1, every grip
		// returns to 1.
		car.rigidbody.velocity = new Vector3(1, 0, 1);
		wheel.steering = 1;
		wheel.slipRatio = 0.2f;
		EngineLoop.Frame();
		Assert.Equal(3, wheel.wheelGrip, 3);
		Assert.Equal(2, other.wheelGrip, 3);
		Assert.Equal(1.6f, wheel.sideGrip, 3);
		Assert.Equal(1, other.sideGrip, 3);
		wheel.slipRatio = 0;
		other.slipVelo = 0.1f;
		car.rigidbody.angularVelocity = new Vector3(0, 2, 0);
		EngineLoop.Frame();
		Assert.Equal(1, wheel.sideGrip, 3);
		Assert.Equal(1.3f, other.sideGrip, 3);
		other.slipVelo = 0;
		EngineLoop.Frame();
		Assert.Equal(0.8f, wheel.wheelGrip, 3);
		Assert.Equal(0.8f, other.wheelGrip, 3);
		wheel.slipRatio = 0.2f;
		other.slipVelo = 0.1f;
		EngineLoop.Frame();
		wheel.steering = -1;
		EngineLoop.Frame();
		Assert.Equal(1, wheel.wheelGrip, 3);
		Assert.Equal(1, other.wheelGrip, 3);
		Assert.Equal(1, wheel.sideGrip, 3);
		Assert.Equal(1, other.sideGrip, 3);
	}

	/// <summary>
	/// Replaces all touches with one finger and runs a frame, so each call is one touch event; any
	/// finger not listed has no touch that frame.
	/// </summary>
	static void Touch(int finger, float x, float y, TouchPhase phase) {
		Input.touches = new[] { new Touch { fingerId = finger, position = new Vector2(x, y), phase = phase } };
		EngineLoop.Frame();
	}

	[Fact]
	public void TouchHalvesSteerAndWorkThePedal() {
		// Built by hand rather than with StartGame, so the controller has only what the touch code
		// reads: engine, body, camera and the two on-screen widgets.
		AdvanceCarController car = Add<AdvanceCarController>("Car");
		car.gameObject.AddComponent<RacingGameKit.RGKCar.RGKCar_Engine>();
		car.gameObject.AddComponent<Rigidbody>();
		car.cam = Add<Camera>("Camera");
		car.steerGUI = Add<steerInterface>("Steer");
		car.steerGUI.pointer = new GameObject("Pointer");
		car.steerGUI.wheelLeft = new GameObject("Left");
		car.steerGUI.wheelRight = new GameObject("Right");
		car.steerGUI.steeringWheel = new GameObject("Wheel");
		car.accelGUI = Add<accelInterface>("Pedal");
		car.accelGUI.pointer = new GameObject("Pointer");
		EngineLoop.Frame();
		// A finger at x 200 opens the steering widget, and moving it 50 pixels right gives
		// steerInput 0.5. A second finger at x 600 opens the pedal, and moving it 60 pixels up
		// gives throttle 0.6.
		Touch(0, 200, 240, TouchPhase.Began);
		Assert.True(car.steerGUI.gameObject.activeSelf);
		Touch(0, 250, 240, TouchPhase.Moved);
		Assert.Equal(0.5f, car.steerInput, 3);
		Touch(1, 600, 240, TouchPhase.Began);
		Assert.True(car.accelGUI.gameObject.activeSelf);
		Touch(1, 600, 300, TouchPhase.Moved);
		Assert.True(car.ThrottlePressed && !car.BrakePressed);
		Assert.Equal(0.6f, car.throttleInput, 3);
		// In reverse gear, a pull below the start point (200 under 240) still counts as throttle.
		// Lifting the finger hides the pedal and leaves the brake pressed.
		car.CarEngine.CurrentGear = 0;
		Touch(1, 600, 200, TouchPhase.Moved);
		Assert.True(car.ThrottlePressed && !car.BrakePressed);
		Touch(1, 600, 200, TouchPhase.Ended);
		Assert.False(car.accelGUI.gameObject.activeSelf);
		Assert.True(car.BrakePressed);
		Input.touches = new Touch[0];
		// With no touches, the steer value is expected to hold for at least 0.4 s, then be gone
		// 0.2 s later with its widget hidden.
		Run(0.4f);
		Assert.Equal(0.5f, car.steerInput, 3);
		Run(0.2f);
		Assert.Equal(0, car.steerInput);
		Assert.False(car.steerGUI.gameObject.activeSelf);
	}

	[Fact]
	public void SteeringWheelTurnsWithTheFingerAndSpringsBack() {
		carController car = StartGame();
		// A touch starting at x 820 is expected not to grab the wheel, so dragging it to (400,
		// 340) leaves steer at 0.
		Touch(0, 820, 240, TouchPhase.Began);
		Touch(0, 400, 340, TouchPhase.Moved);
		Assert.Equal(0, car.steer);
		Input.touches = new Touch[0];
		EngineLoop.Frame();
		Touch(0, 500, 240, TouchPhase.Began);
		// Each point is a quarter turn on a circle of radius 100 around (400, 240), starting from
		// (500, 240): one and a half turns counterclockwise in screen coordinates. Held there,
		// this should end at full lock -1. Once released, the wheel is expected back at 0 within a
		// second.
		float[][] quarterTurns = { new float[] { 400, 340 }, new float[] { 300, 240 }, new float[] { 400, 140 }, new float[] { 500, 240 }, new float[] { 400, 340 }, new float[] { 300, 240 } };
		foreach (float[] p in quarterTurns) {
			Touch(0, p[0], p[1], TouchPhase.Moved);
		}
		Touch(0, 300, 240, TouchPhase.Stationary);
		Run(0.5f);
		Assert.Equal(-1, car.steer, 3);
		Touch(0, 300, 240, TouchPhase.Ended);
		Run(1);
		Assert.Equal(0, car.steer, 3);
	}
}
