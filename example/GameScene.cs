// The engine's part for Main's scene: builds, from the project's own classes and blank placeholder art,
// what the scene would hold, then (Program) taps its buttons and runs frames as the command line says.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameScene {
	/// <summary>
	/// Maps each ID passed to Button to that object's tk2dButton. Tap and Program look IDs up here,
	/// so an ID that was never registered throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<string, tk2dButton> buttons = new Dictionary<string, tk2dButton>();
	public static menuInterfaces menu;

	public static Main Build() {
		// Clearing first lets Build run again from an empty scene, at time zero and with the
		// seed-0 random sequence; buttons is static, so it has to be emptied as well.
		EngineLoop.Clear();
		buttons.Clear();
		// No component runs until EngineLoop.Frame, so the ad slots filled here are already in
		// place when the scene's components first Awake and Start.
		AVHouseAdManager.Manager = new AVHouseAdManager();
		AVHouseAdManager.Manager.adverts["Slot1"] = new AVHouseAd { adURL = "com.evratro.trackracing3d", image = Blank(128, 128) };
		AVHouseAdManager.Manager.adverts["Slot2"] = new AVHouseAd { adURL = "com.evratro.hillclimb", image = Blank(128, 128) };

		Main main = Add<Main>("Main", null);
		main.UICam = Add<tk2dCamera>("UI Camera", null);
		// tk2dCamera.ScreenCamera looks up a Camera on its own object, so one is added beside it.
		main.UICam.gameObject.AddComponent<Camera>();
		main.menuTune = Add<AudioSource>("Menu Tune", null);

		menu = main.menuInterface = Add<menuInterfaces>("Menu", null);
		menu.background = Make("Background", menu.transform);
		menu.mainMenu = Make("Main Menu", menu.transform);
		menu.advertsPanel = Make("Adverts", menu.transform);
		menu.exitGame = Make("Exit Panel", menu.transform);
		DynamicAds ad = Add<DynamicAds>("House Ad", menu.advertsPanel.transform);
		ad.gameObject.AddComponent<MeshRenderer>();
		ad.gameObject.AddComponent<BoxCollider>();
		ad.defaultIcon = Blank(64, 64);
		ad.adSlotPrefix = "Slot";
		ad.autoIncrementAd = true;
		ad.closeButton = Make("Close Advert", menu.advertsPanel.transform);
		menu.counter = Add<starCounter>("Stars", menu.mainMenu.transform);
		menu.counter.star1 = Add<tk2dSprite>("Star 1", menu.counter.transform);
		menu.counter.star2 = Add<tk2dSprite>("Star 2", menu.counter.transform);
		menu.counter.star3 = Add<tk2dSprite>("Star 3", menu.counter.transform);
		foreach (string id in new[] { "start game", "Music", "moreGames", "tilt", "touch", "exit game", "shareButton" }) {
			Button(id, menu.mainMenu.transform);
		}
		// This works because Button puts a tk2dSprite on each button object; Program prints this
		// sprite's spriteId.
		main.muteBut = buttons["Music"].GetComponent<tk2dSprite>();
		main.muteBut.SetSprite(10);
		Button("quitapp", menu.exitGame.transform);

		main.gameScreen = Make("Game Screen", null);
		// While this object is inactive, its buttons ignore Press and Release, and none of its
		// components Awake, Start or Update.
		main.gameScreen.SetActive(false);
		main.map = Make("Map", main.gameScreen.transform);
		Add<MapPointer>("Map Pointer", main.map.transform);
		Add<SteerTouch>("Steering Wheel", main.gameScreen.transform);
		foreach (string id in new[] { "accel", "brake", "steer_left", "steer_right", "restart", "main menu", "toggleMap", "screenshot" }) {
			Button(id, main.gameScreen.transform);
		}

		main.raceCam = Add<RacingGameKit.Race_Camera>("Race Camera", null);
		main.raceCam.gameObject.AddComponent<BoxCollider>();
		GameCamera gameCamera = main.raceCam.gameObject.AddComponent<GameCamera>();
		gameCamera.underwater = Add<tk2dSprite>("Underwater Overlay", main.raceCam.transform);
		gameCamera.audioFilter = main.raceCam.gameObject.AddComponent<AudioLowPassFilter>();
		// Prefab returns the same object, so the sprite added next goes on the prefab itself. The
		// prefab never runs, but each copy Instantiate makes carries a sprite.
		gameCamera.waterDrop = Prefab(Add<waterDropHandler>("Water Drop", null).gameObject);
		gameCamera.waterDrop.AddComponent<tk2dSprite>();

		main.sea = Add<seaHandler>("Sea", null);
		main.sea.gameObject.AddComponent<MeshRenderer>();
		main.sea.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		main.sea.gameObject.layer = 4;

		main.vehicle = Car();
		main.level = Prefab(Make("Level", null));
		return main;
	}

	/// <summary>
	/// The car is marked a prefab straight after it is created, so its components never Awake. Its
	/// child objects stay inactive too, since activeInHierarchy follows the parent chain up to the
	/// prefab root.
	/// </summary>
	public static carController Car() {
		carController car = Add<carController>("Car", null);
		Prefab(car.gameObject);
		car.tag = "Player";
		car.transform.position = new Vector3(0, 5, 0);
		car.gameObject.AddComponent<Rigidbody>();
		car.gameObject.AddComponent<BoxCollider>();
		car.smoke = Make("Smoke", car.transform);
		car.frontLightObject = Make("Front Light", car.transform);
		car.brakeLightObject = Make("Brake Light", car.transform);
		car.reverseLightObject = Make("Reverse Light", car.transform);
		car.splash = Add<AudioSource>("Splash", car.transform);
		car.cameraAnchor = Make("Camera Anchor", car.transform).transform;
		car.cameraAnchor.localPosition = new Vector3(0, 2, -6);
		car.backWheelL = Add<RacingGameKit.RGKCar.RGKCar_Wheel>("Wheel L", car.transform);
		car.backWheelR = Add<RacingGameKit.RGKCar.RGKCar_Wheel>("Wheel R", car.transform);
		tractionControl traction = car.gameObject.AddComponent<tractionControl>();
		traction.wheels = new[] { car.backWheelL };
		traction.wheelsPair = new[] { car.backWheelR };
		Add<damageTransfer>("Body", car.transform).transferTarget = car;
		return car;
	}

	public static GameObject Make(string name, Transform parent) {
		GameObject go = new GameObject(name);
		// GameObject's constructor already adds the object to EngineLoop.objects. A new object
		// sits at the world origin, and setting a parent keeps its world position, so it stays at
		// the origin rather than moving to the parent's position.
		go.transform.parent = parent;
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component {
		// AddComponent first adds each type named by the component's RequireComponent attributes
		// that the object lacks.
		return Make(name, parent).AddComponent<T>();
	}

	public static GameObject Prefab(GameObject prefab) {
		EngineLoop.Prefab(prefab);
		return prefab;
	}

	static Texture2D Blank(int width, int height) {
		return new Texture2D(width, height) { name = "blank " + width + "x" + height };
	}

	static void Button(string id, Transform parent) {
		// The tk2dButton is only looked up, not added; if there is none, the entry is null and Tap
		// on that ID throws. A repeated ID replaces the earlier entry.
		customButton button = Add<customButton>(id + " button", parent);
		button.ID = id;
		button.gameObject.AddComponent<tk2dSprite>();
		buttons[id] = button.GetComponent<tk2dButton>();
	}

	public static void Tap(string id) {
		// Press and then Release fire the down, up and pressed events in that order. On an object
		// not active in the hierarchy both return at once, so tapping a button on a hidden panel
		// does nothing.
		buttons[id].Press();
		buttons[id].Release();
	}
}
