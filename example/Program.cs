// Starts the game: builds Main's scene, shows the menu as the scene would have it, then takes each
// command-line word in turn: a button ID taps it, "down:ID"/"up:ID" press and release it, a number runs
// that many frames. After each step it prints one line of what a player would see.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program {
	static Main main;

	public static void Main(string[] args) {
		main = GameScene.Build();
		EngineLoop.Frame();
		GameScene.menu.setupMenu(menuInterfaces.MAIN_MENU);
		Show("start");
		foreach (string step in args) {
			int frames;
			if (int.TryParse(step, out frames)) {
				EngineLoop.Frames(frames);
			} else if (step.StartsWith("down:")) {
				GameScene.buttons[step.Substring(5)].Press();
			} else if (step.StartsWith("up:")) {
				GameScene.buttons[step.Substring(3)].Release();
			} else {
				GameScene.Tap(step);
			}
			Show(step);
		}
	}

	static void Show(string step) {
		List<string> shown = new List<string>();
		foreach (GameObject panel in new[] { GameScene.menu.gameObject, GameScene.menu.mainMenu, GameScene.menu.advertsPanel, GameScene.menu.background, GameScene.menu.exitGame, main.gameScreen }) {
			if (panel.activeInHierarchy) shown.Add(panel.name);
		}
		carController car = main.carControl;
		string carText = car == null ? "no car" : car.name + " throttle " + car.ThrottlePressed + ", brake " + car.BrakePressed
			+ ", handbrake " + car.handbrake + ", steer " + car.steerInput + ", health " + car.getHealth();
		Debug.Log("[" + step + "] shown: " + string.Join(", ", shown) + " | " + carText + " | map at " + main.map.transform.position
			+ " scale " + main.map.transform.localScale + " | mute sprite " + main.muteBut.spriteId + ", tune " + (main.menuTune.isPlaying ? "playing" : "stopped"));
	}
}
