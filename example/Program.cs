// The start: plays the engine's part. It builds scene 0, runs frames, gives what a player would (clicks, touches,
// and a velocity on the vehicle in place of the wheels' physics) and prints what the game's code produced.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// The scene that each step reads. Run replaces it, since a reload destroys every object and
	/// builds a new Scene0.
	/// </summary>
	static Scene0 s;

	/// <summary>Runs frames, then follows the scene that a reload may have built.</summary>
	static void Run(float seconds)
	{
		Scene0.Run(seconds);
		// Scene0.Build sets Current, so after a LoadLevel handled inside these frames this picks
		// up the newly built scene instead of the destroyed one.
		s = Scene0.Current;
	}

	static void Click(Button button) => Scene0.Click(button);

	static void Main()
	{
		Application.levelCount = 2;
		// Only build index 0 has a scene here. Loading any other index clears the world and builds
		// nothing.
		Application.levelLoader = level => { if (level == 0) Scene0.Build(); };
		s = Scene0.Build();
		Run(0.1f);
		Console.WriteLine($"Menu shown: start menu {s.menu.startMenu.rendering}, level select {s.menu.levelSelect.rendering}, sound {PlayerPrefs.GetInt("sound")}, music playing {s.music.music.isPlaying}");

		Click(s.playButton);
		Console.WriteLine($"Level select: start menu {s.menu.startMenu.rendering}, level select {s.menu.levelSelect.rendering}");

		Click(s.level1Button);
		Run(0.2f);
		Console.WriteLine($"Level 1 played: level {MainMenu.currentLevel}, vehicle at {s.car.transform.position} (START {s.starts[0].position}), camera at {s.menu.camera.position}, timer {s.game.timerText.text}");

		// The touch lands where the Forward button sits, (900, 100) in this scene. The conversion
		// to Vector2 drops the z of its Vector3 position.
		Input.touches = new[] { new Touch { position = s.buttons[2].transform.position } };
		Run(0.3f);
		Input.touches = new Touch[0];
		Console.WriteLine($"Forward held: button state {s.buttons[2].state}, motor torque {s.car.frontLeft.motorTorque} on each wheel");

		// 10 units a second along z for 2 s is 20 units, the z of the parking spot's centre in
		// Scene0.
		s.body.velocity = new Vector3(0, 0, 10);
		Run(2);
		// The factor 3.6 turns metres a second into km/h: 10 m/s prints as 36.
		Console.WriteLine($"Driven into the parking spot at {s.body.velocity.magnitude * 3.6f} km/h: vehicle at {s.car.transform.position}, parked {s.game.carParked}");
		s.body.velocity = Vector3.zero;
		Run(0.3f);
		Console.WriteLine($"Stopped: parked {s.game.carParked}, end screen {s.game.endScreen.rendering}, brake torque {s.car.frontLeft.brakeTorque}");

		// The 0.3 s beyond timerDelay leaves frames after the delay. A reload requested at its end
		// is then built and picked up by Run before the next read.
		Run(s.game.timerDelay + 0.3f);
		Console.WriteLine($"After {s.game.timerDelay} s scene 0 reloaded: start menu {s.menu.startMenu.rendering}, level {MainMenu.currentLevel}, Progress {PlayerPrefs.GetInt("Progress")}, vehicle at {s.car.transform.position}");

		// 0.7 s at 10 units a second is 7 units along z, toward the cone placed 8 units along z
		// from map 2's START.
		s.body.velocity = new Vector3(0, 0, 10);
		Run(0.7f);
		s.body.velocity = Vector3.zero;
		Console.WriteLine($"Driven into the cone: crashed {s.car.crashed}, try-again window {s.game.tryAgain.rendering}, game screen {s.menu.gameScreen.rendering}");

		Run(s.game.timerDelay + 0.3f);
		Console.WriteLine($"After {s.game.timerDelay} s: level {MainMenu.currentLevel}, vehicle at {s.car.transform.position}, try-again window {s.game.tryAgain.rendering}");

		Click(s.pauseButton);
		// Read before the frames, so the print shows whether the timer text moved while paused.
		string timer = s.game.timerText.text;
		Run(1);
		Console.WriteLine($"Paused: time scale {Time.timeScale}, timer {timer} -> {s.game.timerText.text}, camera at {Camera.main.transform.position}");

		Click(s.homeButton);
		Run(0.2f);
		Console.WriteLine($"Home: time scale {Time.timeScale}, start menu {s.menu.startMenu.rendering}, game screen {s.menu.gameScreen.rendering}");
	}
}
