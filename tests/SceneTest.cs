using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, plays the engine's part and reads what the stand-ins print.
public abstract class SceneTest : IDisposable {
	readonly TextWriter console = Console.Out;
	protected StringWriter printed = new StringWriter();
	protected Main main;

	/// <summary>
	/// Tests share static state (the engine loop, the ad manager, counters) and the swapped
	/// console, so they run one at a time, not in parallel.
	/// </summary>
	protected SceneTest() {
		EngineLoop.Clear();
		Console.SetOut(printed);
	}

	/// <summary>
	/// Puts back the console saved at construction, so output after the test goes to the real one.
	/// </summary>
	public void Dispose() {
		Console.SetOut(console);
	}

	protected static void Run(float seconds) {
		// The 0.001 keeps float error from adding a frame. With a deltaTime of 0.02, Run(0.3) is
		// 15 frames, not 16.
		EngineLoop.Frames((int)Math.Ceiling(seconds / Time.deltaTime - 0.001f));
	}

	// Main's scene as the example builds it, the menu shown, then "start game" tapped.
	protected carController StartGame() {
		main = GameScene.Build();
		EngineLoop.Frame();
		GameScene.menu.setupMenu(menuInterfaces.MAIN_MENU);
		GameScene.Tap("start game");
		EngineLoop.Frames(2);
		return main.carControl;
	}

	protected static Collision Hit(string tag, float speed) {
		GameObject other = new GameObject(tag);
		other.tag = tag;
		// Relative velocity lies along z only, so its magnitude is the given speed.
		return new Collision { collider = other.AddComponent<BoxCollider>(), relativeVelocity = new Vector3(0, 0, speed) };
	}

	protected static Collider Water() {
		Collider water = GameScene.Add<BoxCollider>("Water", null);
		// Layer 4 is Unity's built-in Water layer.
		water.gameObject.layer = 4;
		return water;
	}

	protected static T Add<T>(string name) where T : Component {
		return GameScene.Add<T>(name, null);
	}
}
