/*
 * Walks Main and the menu through the flows a player would use: opening the main menu from a game,
 * starting and restarting, music, control choice, exit, the map, store and share links, the advert
 * schedule, and the pedal and steering buttons. Each flow taps buttons by name through
 * GameScene.Tap, or presses and releases them by ID, then runs frames with EngineLoop. It then
 * reads Main's fields, panel visibility and the lines printed by the ad, analytics and sharing
 * classes.
 */
using UnityEngine;
using Xunit;

public class GameFlowTests : SceneTest {
	[Fact]
	public void MainMenuHidesTheGameAndSwapsToTheMenuTune() {
		StartGame();
		AudioSource levelTune = Add<AudioSource>("Level Tune");
		// Swapping to a level tune first lets the check show that opening the menu stops it and
		// brings the menu tune back. printed is cleared so that the Dynamic Ad line must come from
		// the menu.
		main.swapMusic(levelTune);
		printed.GetStringBuilder().Clear();
		GameScene.Tap("main menu");
		Assert.False(main.gameScreen.activeSelf);
		Assert.True(GameScene.menu.mainMenu.activeInHierarchy && GameScene.menu.advertsPanel.activeInHierarchy && GameScene.menu.background.activeInHierarchy);
		Assert.False(GameScene.menu.exitGame.activeSelf);
		Assert.True(main.menuTune.isPlaying);
		Assert.False(levelTune.isPlaying);
		Assert.Contains("Dynamic Ad", printed.ToString());
	}

	[Fact]
	public void StartGameMakesTheCarOnceAndShowsTheGameScreen() {
		carController car = StartGame();
		Assert.NotNull(car);
		// The car is a copy of a prefab named Car, and the camera is expected to follow its
		// cameraAnchor from 5 units above it.
		Assert.Equal("Car(Clone)", car.name);
		Assert.Same(car.cameraAnchor, main.raceCam.target);
		Assert.Equal(car.cameraAnchor.position + Vector3.up * 5, main.raceCam.transform.position);
		Assert.True(main.gameScreen.activeSelf);
		Assert.False(GameScene.menu.gameObject.activeSelf);
		main.level.AddComponent<LevelCopy>();
		// Zeroed after AddComponent, whose Awake has already counted once, so the count covers
		// only copies made from here on. Going to the menu and starting again must make no new
		// level copy and must keep the same car.
		LevelCopy.made = 0;
		GameScene.Tap("main menu");
		GameScene.Tap("start game");
		EngineLoop.Frame();
		Assert.Same(car, main.carControl);
		Assert.Equal(0, LevelCopy.made);
	}

	class LevelCopy : MonoBehaviour {
		public static int made;
		void Awake() { made++; }
	}

	[Fact]
	public void InterstitialsComeEvery45SecondsOfPlay() {
		StartGame();
		// The first interstitial comes within 3 s of play. None shows over the next 40 s, and one
		// does by 48 s, which fits a 45 s gap.
		Run(3);
		Assert.Contains("interstitial shown", printed.ToString());
		printed.GetStringBuilder().Clear();
		Run(40);
		Assert.DoesNotContain("interstitial shown", printed.ToString());
		Run(8);
		Assert.Contains("interstitial shown", printed.ToString());
	}

	[Fact]
	public void RestartMakesANewCarAndRetargetsTheCamera() {
		carController old = StartGame();
		// Both are put in the state a fall into the sea leaves, so the restart can be seen
		// resetting them. old compares equal to null because Unity's == reports a destroyed object
		// as null.
		main.sea.fallUnder = true;
		main.raceCam.enabled = false;
		GameScene.Tap("restart");
		EngineLoop.Frame();
		Assert.True(old == null);
		Assert.NotSame(old, main.carControl);
		Assert.Same(main.carControl.cameraAnchor, main.raceCam.target);
		Assert.True(main.raceCam.enabled);
		Assert.False(main.sea.fallUnder);
	}

	[Fact]
	public void MusicButtonMutesAndPlaysTheMenuTune() {
		main = GameScene.Build();
		EngineLoop.Frame();
		GameScene.Tap("Music");
		// Sprite 12 is expected on the muted button and 10 on the playing one.
		Assert.Equal(12, main.muteBut.spriteId);
		Assert.False(main.menuTune.isPlaying);
		GameScene.Tap("Music");
		Assert.Equal(10, main.muteBut.spriteId);
		Assert.True(main.menuTune.isPlaying);
		AudioSource levelTune = Add<AudioSource>("Level Tune");
		// swapMusic stops the menu tune. Calling it again with the same tune, now stopped, is
		// expected to start it.
		main.swapMusic(levelTune);
		Assert.False(main.menuTune.isPlaying);
		levelTune.Stop();
		main.swapMusic(levelTune);
		Assert.True(levelTune.isPlaying);
	}

	[Fact]
	public void TiltAndTouchChooseTheControls() {
		main = GameScene.Build();
		EngineLoop.Frame();
		GameScene.Tap("tilt");
		Assert.True(main.useAccelerometer);
		GameScene.Tap("touch");
		Assert.False(main.useAccelerometer);
	}

	[Fact]
	public void ExitShowsThePanelAndAsksForAnInterstitialThenQuits() {
		StartGame();
		// The interstitial from the first 3 s leaves showAdvertNow false, so its later true value
		// comes from the exit panel asking for one.
		Run(3);
		Assert.False(main.showAdvertNow);
		GameScene.Tap("main menu");
		GameScene.Tap("exit game");
		Assert.True(GameScene.menu.exitGame.activeInHierarchy && GameScene.menu.background.activeSelf);
		Assert.False(GameScene.menu.mainMenu.activeSelf);
		Assert.True(main.showAdvertNow);
		GameScene.Tap("quitapp");
		Assert.Contains("Application: quit", printed.ToString());
	}

	[Fact]
	public void MapTogglesBetweenSmallAndBigAndShowsTheCar() {
		carController car = StartGame();
		// The first tap enlarges the map to the origin at full scale; the second returns it to
		// (-4, 2, 0) at half scale. A second of frames runs before each read.
		GameScene.Tap("toggleMap");
		Run(1);
		Assert.Equal(Vector3.zero, main.map.transform.position);
		Assert.Equal(Vector3.one, main.map.transform.localScale);
		GameScene.Tap("toggleMap");
		Run(1);
		Assert.Equal(new Vector3(-4, 2, 0), main.map.transform.position);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), main.map.transform.localScale);
		MapPointer pointer = GameScene.Add<MapPointer>("Pointer", main.map.transform);
		// Traced: a car at x 100, z 40 puts the pointer at local (0.5, 0.2, -1). A yaw of 90 gives
		// the pointer a z angle of 0, and a yaw of 0 gives 90.
		car.transform.position = new Vector3(100, 5, 40);
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		EngineLoop.Frame();
		Assert.Equal(new Vector3(0.5f, 0.2f, -1), pointer.transform.localPosition);
		Assert.Equal(0, pointer.transform.rotation.eulerAngles.z, 3);
		car.transform.rotation = Quaternion.identity;
		EngineLoop.Frame();
		Assert.Equal(90, pointer.transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void LinksOpenTheStoreAndShareTheGame() {
		main = GameScene.Build();
		EngineLoop.Frame();
		GameScene.Tap("moreGames");
		GameScene.Tap("shareButton");
		Assert.Contains("open URL market://search?q=pub:EVRATRO.COM", printed.ToString());
		Assert.Contains("Share: Check out this game", printed.ToString());
	}

	[Fact]
	public void BannerAtStartInterstitialAfterTheDelayAndOnEveryThirdRetry() {
		main = GameScene.Build();
		EngineLoop.Frame();
		// The banner is expected on the first frame, and the first interstitial between 1.9 and
		// 2.1 s, which also leaves showAdvertNow false. checkRetry sets it true again on its third
		// call.
		Assert.Contains("banner shown at eAdConfigTopCenter", printed.ToString());
		Run(1.9f);
		Assert.DoesNotContain("interstitial", printed.ToString());
		Run(0.2f);
		Assert.Contains("interstitial shown", printed.ToString());
		Assert.False(main.showAdvertNow);
		GameScene.menu.checkRetry();
		GameScene.menu.checkRetry();
		Assert.False(main.showAdvertNow);
		GameScene.menu.checkRetry();
		Assert.True(main.showAdvertNow);
	}

	[Fact]
	public void PedalsAndSteerButtonsDriveByGear() {
		carController car = StartGame();
		// Worked by gear: in a forward gear, accel throttles, and brake brakes with handbrake 1.
		// In gear 0 the roles swap: brake throttles and accel brakes. With both released nothing
		// is pressed and the handbrake is back at 0. Each press is read after one frame.
		GameScene.buttons["accel"].Press();
		EngineLoop.Frame();
		Assert.True(car.ThrottlePressed && !car.BrakePressed);
		GameScene.buttons["accel"].Release();
		GameScene.buttons["brake"].Press();
		EngineLoop.Frame();
		Assert.True(car.BrakePressed && !car.ThrottlePressed);
		Assert.Equal(1, car.handbrake);
		car.CarEngine.CurrentGear = 0;
		EngineLoop.Frame();
		Assert.True(car.ThrottlePressed && !car.BrakePressed);
		GameScene.buttons["brake"].Release();
		GameScene.buttons["accel"].Press();
		EngineLoop.Frame();
		Assert.True(car.BrakePressed && !car.ThrottlePressed);
		Assert.Equal(1, car.handbrake);
		GameScene.buttons["accel"].Release();
		EngineLoop.Frame();
		Assert.False(car.BrakePressed || car.ThrottlePressed);
		Assert.Equal(0, car.handbrake);

		// The steer buttons give full lock each way, and 0 once released.
		GameScene.buttons["steer_left"].Press();
		EngineLoop.Frame();
		Assert.Equal(-1, car.steerInput);
		GameScene.buttons["steer_left"].Release();
		GameScene.buttons["steer_right"].Press();
		EngineLoop.Frame();
		Assert.Equal(1, car.steerInput);
		GameScene.buttons["steer_right"].Release();
		EngineLoop.Frame();
		Assert.Equal(0, car.steerInput);
	}
}
