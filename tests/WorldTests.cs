/*
 * Checks the world around the car: the sea that follows and swallows it, and the camera going
 * under and out of water. It also covers screen water drops, rain, the slow-motion jump view, and
 * animals, birds and knocked props that go home once the car is far enough away. Dropping game
 * blocks, flickering lights, fading effects and small orientation helpers are checked too.
 * Positions are set by hand, and frames or seconds of play run before transforms, flags and
 * colours are read. The distance that sends a thing home is bracketed by two car positions, one
 * too close and one far enough.
 */
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest {
	// Made once for each copy the game instantiates.
	public class Made : MonoBehaviour {
		/// <summary>
		/// A test zeroes this before counting, since adding the template itself runs Awake.
		/// </summary>
		public static int count;
		void Awake() { count++; }
	}

	[Fact]
	public void SeaFollowsTheCarAndSinksACarBelowIt() {
		carController car = StartGame();
		// The sea is expected to take the car's x and z, stay between 1.7 and 2.3 in height, and
		// shift its texture by the offset this line computes.
		car.transform.position = new Vector3(30, 5, 12);
		EngineLoop.Frame();
		Vector3 sea = main.sea.transform.position;
		Assert.Equal(30, sea.x);
		Assert.Equal(12, sea.z);
		Assert.InRange(sea.y, 1.7f, 2.3f);
		Assert.Equal(-6 * 20f / 128, main.sea.renderer.material.mainTextureOffset.y, 4);
		Assert.True(car.enabled);
		// At height 1 the car is below the sea. It falls under, loses its own control and the race
		// camera, and gets drag 2. It then sinks to about 0.5 after a second, and to between -0.7
		// and 0 after ten more.
		car.transform.position = new Vector3(30, 1, 12);
		EngineLoop.Frame();
		Assert.True(main.sea.fallUnder);
		Assert.False(car.enabled || main.raceCam.enabled);
		Assert.Equal(2, car.rigidbody.drag);
		Run(1);
		Assert.InRange(car.transform.position.y, 0.4f, 0.6f);
		Run(10);
		Assert.InRange(car.transform.position.y, -0.7f, 0);
	}

	[Fact]
	public void UnderwaterOverlayAndFilterThenDropsAndAFade() {
		StartGame();
		GameCamera camera = main.raceCam.GetComponent<GameCamera>();
		// Entering water turns on the underwater overlay and the audio filter. Leaving spawns six
		// drops and switches the filter off.
		main.raceCam.gameObject.SendMessage("OnTriggerEnter", Water());
		Assert.True(camera.underwater.gameObject.activeSelf);
		Assert.True(camera.audioFilter.enabled);
		main.raceCam.gameObject.SendMessage("OnTriggerExit", Water());
		Assert.Equal(6, camera.drops.Count);
		Assert.False(camera.audioFilter.enabled);
		// The overlay is half faded 1 s after leaving and hidden about 2 s after. Going under
		// again is expected to clear any drops left and show the overlay once more.
		Run(1);
		Assert.InRange(camera.underwater.color.a, 0.45f, 0.55f);
		Run(1.05f);
		Assert.False(camera.underwater.gameObject.activeSelf);
		main.raceCam.gameObject.SendMessage("OnTriggerEnter", Water());
		EngineLoop.Frame();
		Assert.Empty(camera.drops);
		Assert.True(camera.underwater.gameObject.activeSelf);
	}

	[Fact]
	public void WaterDropsLandOnScreenLiveAndFadeOut() {
		tk2dSprite sprite = Add<tk2dSprite>("Drop");
		sprite.gameObject.AddComponent<waterDropHandler>();
		// A drop is expected to land within x ±4 and y ±2.4 and stay opaque for at least 12.9 s.
		// After that it fades and destroys itself.
		EngineLoop.Frame();
		Vector3 p = sprite.transform.position;
		Assert.True(Mathf.Abs(p.x) <= 4 && Mathf.Abs(p.y) <= 2.4f);
		Run(12.9f);
		Assert.Equal(1, sprite.color.a);
		float faded = 1;
		// Runs until the drop is destroyed, capped at 350 frames. It keeps the lowest alpha seen,
		// so the fade can be checked even though the object is gone at the end.
		for (int frames = 0; sprite != null; frames++) {
			faded = System.Math.Min(faded, sprite.color.a);
			EngineLoop.Frame();
			Assert.True(frames < 350);
		}
		Assert.True(faded < 0.05f);
	}

	[Fact]
	public void RainFollowsTheCameraFlashesAndDrops() {
		StartGame();
		rainHandler rain = Add<rainHandler>("Rain");
		rain.light = rain.gameObject.AddComponent<Light>();
		// The drop template carries Made, so each drop the rain creates is counted. The count is
		// zeroed after the template's own Awake.
		rain.rainDrop = GameScene.Prefab(Add<Made>("Rain Drop").gameObject);
		Made.count = 0;
		EngineLoop.Frame();
		// Rain sits one unit above the race camera and starts with its light off. Over 1000 frames
		// a flash peaks between 1.5 and 1.94, and one to three drops are made. 3 s later the light
		// is below 1.5.
		Assert.Equal(main.raceCam.transform.position + Vector3.up, rain.transform.position);
		Assert.Equal(0, rain.light.intensity);
		float brightest = 0;
		for (int i = 0; i < 1000; i++) {
			EngineLoop.Frame();
			brightest = Mathf.Max(brightest, rain.light.intensity);
		}
		Assert.InRange(brightest, 1.5f, 1.94f);
		Assert.InRange(Made.count, 1, 3);
		Run(3);
		Assert.True(rain.light.intensity < 1.5f);
	}

	[Fact]
	public void JumpGivesSlowMotionTheEagleAndAViewOfTheCar() {
		carController car = StartGame();
		jumpCamera jump = Add<jumpCamera>("Jump");
		jump.gameObject.AddComponent<BoxCollider>();
		jump.cameraPos = GameScene.Make("Jump View", null);
		jump.cameraPos.transform.position = new Vector3(20, 10, 0);
		jump.sun = GameScene.Make("Sun", null);
		jump.eagle = GameScene.Make("Eagle", null);
		EngineLoop.Frame();
		Assert.False(jump.eagle.activeSelf);
		// The car's collider entering the jump trigger halves time and shows the eagle. It also
		// turns off the race camera, its collider and the trigger.
		jump.gameObject.SendMessage("OnTriggerEnter", car.collider);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(jump.eagle.activeSelf);
		Assert.False(main.raceCam.enabled || main.raceCam.collider.enabled || jump.collider.enabled);
		// After a second the camera is expected at the jump view, looking straight at the car, so
		// the dot product of its forward and the direction to the car is 1. The eagle is near z
		// 30. About 2 s in, time runs at full speed again and everything turned off is back.
		Run(1);
		Assert.Equal(jump.cameraPos.transform.position, main.raceCam.transform.position);
		Vector3 toCar = (car.transform.position - main.raceCam.transform.position).normalized;
		Assert.Equal(1, Vector3.Dot(main.raceCam.transform.forward, toCar), 3);
		Assert.Equal(30, jump.eagle.transform.position.z, 1);
		Run(1.05f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(jump.eagle.activeSelf);
		Assert.True(main.raceCam.enabled && main.raceCam.collider.enabled && jump.collider.enabled);
	}

	[Fact]
	public void AnimalsFleeAreCrushedGoHomeAndWander() {
		carController car = StartGame();
		Animal animal = Add<Animal>("Rabbit");
		animal.gameObject.AddComponent<Rigidbody>();
		animal.gameObject.AddComponent<BoxCollider>();
		animal.gameObject.AddComponent<Animation>();
		animal.move = new[] { new AnimationClip() };
		animal.idle = new[] { new AnimationClip() };
		animal.dead = new AnimationClip();
		animal.transform.position = new Vector3(30, 5, 0);
		// The rabbit starts at x 30, with the car where StartGame leaves it. It is expected to
		// move about 5 units along +x in one second, playing its move clip.
		Run(1);
		Assert.InRange(animal.transform.position.x, 34.8f, 35.1f);
		Assert.Same(animal.move[0], animal.animation.clip);
		// When the car hits it, the rabbit becomes kinematic and a trigger and plays its dead
		// clip. With the car at x -24 it stays where it died. At -40 it returns home to (30, 5, 0)
		// with physics back and its idle clip.
		animal.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = car.collider });
		Assert.True(animal.rigidbody.isKinematic && animal.collider.isTrigger);
		Assert.Same(animal.dead, animal.animation.clip);
		Vector3 crushedAt = animal.transform.position;
		car.transform.position = new Vector3(-24, 5, 0);
		EngineLoop.Frame();
		Assert.Equal(crushedAt, animal.transform.position);
		car.transform.position = new Vector3(-40, 5, 0);
		EngineLoop.Frame();
		Assert.Equal(new Vector3(30, 5, 0), animal.transform.position);
		Assert.False(animal.rigidbody.isKinematic || animal.collider.isTrigger);
		Assert.Same(animal.idle[0], animal.animation.clip);
		// Back home it wanders about 5 units in 1.1 s while still on an idle clip.
		Run(1.1f);
		Assert.InRange((animal.transform.position - new Vector3(30, 5, 0)).magnitude, 4.5f, 5.2f);
		Assert.Same(animal.idle[0], animal.animation.clip);
	}

	[Fact]
	public void BirdsTakeOffFlyAndGoHomeWhenFarAway() {
		carController car = StartGame();
		birdHandler bird = Add<birdHandler>("Bird");
		bird.gameObject.AddComponent<Animation>();
		bird.audio = bird.gameObject.AddComponent<AudioSource>();
		bird.idle = new[] { new AnimationClip() };
		bird.fly = new AnimationClip { length = 1 };
		bird.flyInit = new AnimationClip { length = 0.5f };
		bird.transform.position = new Vector3(0, 5, 60);
		// At z 60 with the car far away, the bird has no clip. With the car at z 25, 35 away, it
		// starts the take-off clip. After that clip's 0.5 s length it switches to the fly clip and
		// the flap sound, having moved about 4 units along z.
		EngineLoop.Frame();
		Assert.Null(bird.animation.clip);
		car.transform.position = new Vector3(0, 5, 25);
		EngineLoop.Frame();
		Assert.Same(bird.flyInit, bird.animation.clip);
		Run(0.55f);
		Assert.Same(bird.fly, bird.animation.clip);
		Assert.True(bird.audio.isPlaying);
		Assert.InRange(bird.transform.position.z, 63.8f, 65);
		// A second more lifts it above 8. The car at z -20 is not far enough to send it home; at
		// -200 it is back at (0, 5, 60) and idling.
		Run(1);
		Assert.True(bird.transform.position.y > 8);
		car.transform.position = new Vector3(0, 5, -20);
		EngineLoop.Frame();
		Assert.NotEqual(60, bird.transform.position.z);
		car.transform.position = new Vector3(0, 5, -200);
		EngineLoop.Frame();
		Assert.Equal(new Vector3(0, 5, 60), bird.transform.position);
		Assert.Same(bird.idle[0], bird.animation.clip);
	}

	[Fact]
	public void PropsAreKnockedLooseByAHardHitAndComeBackWhenTheCarIsFar() {
		carController car = StartGame();
		destructable prop = Add<destructable>("Barrel");
		AudioSource crash = prop.gameObject.AddComponent<AudioSource>();
		prop.rigidbody.isKinematic = true;
		prop.transform.position = new Vector3(10, 5, 0);
		EngineLoop.Frame();
		Assert.Equal("Obstacle", prop.tag);
		// A hit at speed 1.4 is too soft to knock the prop loose, and 2 is enough. Once loose it
		// plays its crash sound and drops the Obstacle tag.
		prop.gameObject.SendMessage("OnCollisionEnter", Hit("Player", 1.4f));
		Assert.True(prop.rigidbody.isKinematic);
		prop.gameObject.SendMessage("OnCollisionEnter", Hit("Player", 2));
		Assert.False(prop.rigidbody.isKinematic);
		Assert.True(crash.isPlaying);
		Assert.Equal("Untagged", prop.tag);
		prop.transform.position = new Vector3(40, 5, 0);
		// With the car at x -45 the moved prop stays put. At -55 it is back at (10, 5, 0),
		// kinematic and tagged Obstacle again.
		car.transform.position = new Vector3(-45, 5, 0);
		EngineLoop.Frame();
		Assert.Equal(40, prop.transform.position.x);
		car.transform.position = new Vector3(-55, 5, 0);
		EngineLoop.Frame();
		Assert.Equal(new Vector3(10, 5, 0), prop.transform.position);
		Assert.True(prop.rigidbody.isKinematic);
		Assert.Equal("Obstacle", prop.tag);
	}

	[Fact]
	public void GameBlocksHideDropInAndLeave() {
		GameBlock block = Add<GameBlock>("Block");
		block.gameObject.AddComponent<Rigidbody>();
		Rigidbody crate = GameScene.Add<Rigidbody>("Crate", block.transform);
		block.rigidBodies = new[] { crate };
		block.transform.position = new Vector3(0, 10, 0);
		EngineLoop.Frame();
		// init hides the block and makes it and its listed bodies kinematic. startDrop shows it at
		// y -50, and within 0.3 s it is at its own height 10, with physics on and the component
		// disabled.
		block.init();
		Assert.False(block.gameObject.activeSelf);
		Assert.True(block.rigidbody.isKinematic && crate.isKinematic);
		block.startDrop();
		Assert.True(block.gameObject.activeSelf);
		Assert.Equal(-50, block.transform.position.y);
		Run(0.3f);
		Assert.Equal(10, block.transform.position.y);
		Assert.False(block.rigidbody.isKinematic || crate.isKinematic);
		Assert.False(block.enabled);
		// exit makes the bodies kinematic again, and within 1.4 s the block is back at y -50 and
		// hidden.
		block.exit();
		Assert.True(block.rigidbody.isKinematic && crate.isKinematic);
		Run(1.4f);
		Assert.Equal(-50, block.transform.position.y);
		Assert.False(block.gameObject.activeSelf);
	}

	[Fact]
	public void LightsFlicker() {
		Light siren = Add<emergencyLight>("Siren").gameObject.AddComponent<Light>();
		Renderer neon = Add<lightFlicker>("Neon").gameObject.AddComponent<MeshRenderer>();
		Projector projector = Add<projectorFlicker>("Projector").gameObject.AddComponent<Projector>();
		// After one frame the siren is at 0.2 and both renderers are on. 0.36 s later the siren is
		// at 1 and both are off.
		EngineLoop.Frame();
		Assert.Equal(0.2f, siren.intensity);
		Assert.True(neon.enabled && projector.enabled);
		Run(0.36f);
		Assert.Equal(1, siren.intensity);
		Assert.False(neon.enabled || projector.enabled);
	}

	[Fact]
	public void SparksAndTextFadeAway() {
		GameObject spark = Add<SparkDestroy>("Spark").gameObject;
		tk2dTextMesh text = Add<tk2dTextMesh>("Score");
		text.useGradient = true;
		text.color2 = new Color(0, 0, 1, 1);
		text.gameObject.AddComponent<textFader>();
		// The spark outlives three frames and is gone 0.1 s later.
		EngineLoop.Frames(3);
		Assert.True(spark != null);
		Run(0.1f);
		Assert.True(spark == null);
		// By about 3.5 s the text is half transparent in both gradient colours, with color2
		// gaining red while keeping full blue. 0.6 s later the text is destroyed.
		Run(3.34f);
		Assert.InRange(text.color.a, 0.45f, 0.55f);
		Assert.InRange(text.color2.a, 0.45f, 0.55f);
		Assert.True(text.color2.r > 0.4f && text.color2.b == 1);
		Run(0.6f);
		Assert.True(text == null);
	}

	[Fact]
	public void OrientationHelpers() {
		StartGame();
		facingCamera sign = Add<facingCamera>("Sign");
		// The sign stands 10 units along +x from the race camera. It is expected to turn its
		// forward to -x, toward the camera's side.
		sign.transform.position = main.raceCam.transform.position + new Vector3(10, 0, 0);
		constantWheelTurn wheel = Add<constantWheelTurn>("Wheel");
		RotationError shadow = Add<RotationError>("Shadow");
		shadow.checker = GameScene.Make("Checker", null).transform;
		shadow.checker.rotation = Quaternion.Euler(0, 30, 0);
		screenStretch stretch = Add<screenStretch>("Backdrop");
		stretch.anchor = GameScene.Make("Corner", null).transform;
		stretch.anchor.position = new Vector3(4, -2.4f, 0);
		// Traced after three frames: the wheel has turned 30 degrees about x, and with the checker
		// at 30 the shadow's yaw is 60. The backdrop's scale is twice the corner's x and y: 2 × 4
		// = 8 and 2 × 2.4 = 4.8. After that the stretch disables itself.
		EngineLoop.Frames(3);
		Assert.Equal(-1, sign.transform.forward.x, 3);
		Assert.Equal(30, wheel.transform.rotation.eulerAngles.x, 2);
		Assert.Equal(60, shadow.transform.rotation.eulerAngles.y, 2);
		Assert.Equal(new Vector3(8, 4.8f, 1), stretch.transform.localScale);
		Assert.False(stretch.enabled);
	}
}
