/*
 * Plays the parking game through whole scenarios: each test builds a scene with Play.Level or
 * Play.Fresh, feeds it touches, keys, obstacles and time, then checks wheel torques and steering,
 * end-state flags, which windows render and PlayerPrefs. Levels count from 1 while s.starts counts
 * from 0, so level n starts at s.starts[n - 1].
 */
using UnityEngine;
using Xunit;

/// <summary>The vehicle and the game rules: driving, end states, parking and the level flow.</summary>
public class GameTests
{
	[Fact]
	public void ButtonsGiveTorqueAndTheWheelSteers()
	{
		var s = Play.Level(1);
		// Index 2 is the button the menu tests call forward; 180 degrees of wheel, half its
		// 360-degree stop, steers 15, half the 30-degree limit checked in the next test.
		Play.Touch(s.buttons[2].transform.position);
		s.wheel.totalSpin = 180;
		Scene0.Run(0.3f);
		Assert.Equal(300, s.car.backLeft.motorTorque);
		Assert.Equal(0, s.car.backLeft.brakeTorque);
		Assert.Equal(15, s.car.frontLeft.steerAngle, 3);
	}

	[Fact]
	public void BackwardWinsSteeringStopsAtMaxAngleSpaceBrakesAndAnEndStateCutsTheDrive()
	{
		var s = Play.Level(1);
		s.menu.steeringToggled();
		// Button steering enables buttons 0 and 1, so touching 1 steers while 2 and 3 drive both
		// ways at once, and the motor ends at -300.
		Play.Touch(s.buttons[1].transform.position, s.buttons[2].transform.position, s.buttons[3].transform.position);
		Scene0.Run(1);
		Assert.Equal(-300, s.car.frontRight.motorTorque);
		Assert.Equal(30, s.car.frontRight.steerAngle, 3);
		Input.keys.Add(KeyCode.Space);
		Scene0.Run(0.1f);
		Assert.Equal((1000f, 0f), (s.car.frontRight.brakeTorque, s.car.frontRight.motorTorque));
		Input.keys.Clear();
		// Once outOfTime is set, brake and motor both drop to 0 with nothing else changed.
		s.car.outOfTime = true;
		Scene0.Run(0.1f);
		Assert.Equal((0f, 0f), (s.car.frontRight.brakeTorque, s.car.frontRight.motorTorque));
	}

	[Fact]
	public void HittingAConeCrashes()
	{
		var s = Play.Level(1);
		Play.Obstacle("cone", new Vector3(0, 0, 5));
		Play.Touch(s.buttons[2].transform.position);
		Play.Drive(s, 10, 0.5f);
		Assert.True(s.car.crashed && s.game.gameover);
		Assert.True(s.game.GetComponent<AudioSource>().isPlaying);
		Assert.True(s.game.tryAgain.rendering);
		Assert.False(s.menu.gameScreen.rendering);
		Assert.Equal(0, s.car.frontLeft.motorTorque);
		Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
		// The countdown stops at game over: 0.5 s later timeLeft is unchanged.
		float left = s.game.timeLeft;
		Scene0.Run(0.5f);
		Assert.Equal(left, s.game.timeLeft);
	}

	[Fact]
	public void AWheelOnAWallCrashesSilentlyWithSoundOff()
	{
		var s = Play.Level(1, () => PlayerPrefs.SetInt("sound", 0));
		// The physics step pairs neither triggers nor wheel colliders, so this crash can only come
		// from the wheel's ground hit, which finds any collider whose bounds hold the wheel.
		Play.Obstacle("wall", s.car.frontLeft.transform.position).GetComponent<Collider>().isTrigger = true;
		Scene0.Run(0.2f);
		Assert.True(s.car.crashed && s.game.tryAgain.rendering);
		Assert.False(s.game.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void CargoHittingAPoleIsLost()
	{
		var s = Play.Level(1);
		// Raised to y 2.5, the pole costs the cargo while crashed stays false.
		Play.Obstacle("pole", new Vector3(0, 2.5f, 5));
		Play.Drive(s, 10, 0.5f);
		Assert.True(s.car.lostObj && s.game.tryAgain.rendering);
		Assert.False(s.car.crashed);
	}

	[Fact]
	public void CargoTouchingATrailerOrACrateStaysAboard()
	{
		var s = Play.Level(1);
		Play.Obstacle("trailer", new Vector3(0, 2.5f, 3));
		Play.Obstacle("crate", new Vector3(0, 2.5f, 6));
		Play.Drive(s, 10, 0.8f);
		Assert.False(s.car.lostObj || s.game.tryAgain.rendering);
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsAndRunsOut()
	{
		var s = Play.Level(1);
		// 125.7 less the 0.2 s run is 125.5, shown as 02:05; 0.05 s left with a 0.3 s run ends at
		// 0, not below.
		s.game.timeLeft = 125.7f;
		Scene0.Run(0.2f);
		Assert.Equal("02:05", s.game.timerText.text);
		s.game.timeLeft = 0.05f;
		Scene0.Run(0.3f);
		Assert.Equal(0, s.game.timeLeft);
		Assert.True(s.car.outOfTime && s.game.camscript.gameover && s.game.tryAgain.rendering);
	}

	[Fact]
	public void StoppingInTheSpotParksButDrivingThroughDoesNot()
	{
		var s = Play.Level(1);
		Play.Drive(s, 10, 2);
		Assert.False(s.game.carParked);
		// Right after the drive nothing is parked; 0.3 s more in the spot parks the vehicle and
		// holds the brake at 1000.
		Scene0.Run(0.3f);
		Assert.True(s.game.carParked && s.car.clear && s.game.endScreen.rendering);
		Assert.False(s.menu.gameScreen.rendering);
		Assert.Equal(1000, s.car.backLeft.brakeTorque);
	}

	[Fact]
	public void ATrailerMustParkTooOutsideSceneZeroOnly()
	{
		foreach (int scene in new[] { 0, 1 })
		{
			GameObject trailer = null;
			var s = Play.Level(1, () =>
			{
				Application.loadedLevel = scene;
				trailer = new GameObject("Trailer") { tag = "trailer" };
				trailer.AddComponent<Rigidbody>();
				for (int i = 0; i < 5; i++)
					new GameObject("Sensor") { tag = "sensor" }.transform.SetParent(trailer.transform);
			});
			// This garage wants the trailer too: in scene 0 the vehicle alone clears, in scene 1
			// only once the trailer stands on the garage.
			Play.Obstacle("Untagged", new Vector3(0, 0, 40)).AddComponent<Garage>().parkTrailer = true;
			Play.Drive(s, 10, 2);
			Scene0.Run(0.3f);
			Assert.Equal(scene == 0, s.car.clear);
			trailer.transform.position = new Vector3(0, 0, 40);
			Scene0.Run(0.3f);
			Assert.True(s.game.trailerParked && s.car.clear);
		}
	}

	[Fact]
	public void ParkingLoadsTheNextLevelAfterTheDelayUnlessItIsTheLastSceneOrLevel()
	{
		// From scene 0, parking level 1 moves on to level 2; from scene 1 the level stays 1.
		// Progress and Stageenables are saved as level - 1.
		foreach (var (scene, level) in new[] { (0, 2), (1, 1) })
		{
			var s = Play.Level(1, () => Application.loadedLevel = scene);
			Play.Drive(s, 10, 2);
			Scene0.Run(s.game.timerDelay + 0.6f);
			var next = Scene0.Current;
			Assert.NotSame(s, next);
			Assert.Equal(level, MainMenu.currentLevel);
			Assert.Equal((level - 1, level - 1), (PlayerPrefs.GetInt("Progress"), PlayerPrefs.GetInt("Stageenables")));
			Assert.True(next.menu.gameScreen.rendering);
			Assert.Equal(next.starts[level - 1].position, next.car.transform.position);
		}
		var last = Play.Level(2, () => PlayerPrefs.SetInt("Progress", 1));
		last.car.transform.position = new Vector3(0, 0, 20);
		Scene0.Run(last.game.timerDelay + 0.6f);
		Assert.Equal(2, MainMenu.currentLevel);
		Assert.Equal(Scene0.Current.starts[1].position, Scene0.Current.car.transform.position);
	}

	[Fact]
	public void CrashRestartsTheSameLevelAfterTheDelayEvenIfTheVehicleThenParks()
	{
		var s = Play.Level(2, () => PlayerPrefs.SetInt("Progress", 1));
		Play.Drive(s, 10, 0.7f);
		Assert.True(s.car.crashed && s.game.tryAgain.rendering);
		// Reaching the spot after the crash clears nothing; after timerDelay the same level
		// reloads clean.
		s.car.transform.position = new Vector3(0, 0, 20);
		Scene0.Run(0.3f);
		Assert.False(s.car.clear || s.game.endScreen.rendering);
		Scene0.Run(s.game.timerDelay);
		var again = Scene0.Current;
		Assert.NotSame(s, again);
		Assert.Equal(2, MainMenu.currentLevel);
		Assert.Equal(again.starts[1].position, again.car.transform.position);
		Assert.True(again.menu.gameScreen.rendering);
		Assert.False(again.game.tryAgain.rendering || again.car.crashed);
	}

	[Fact]
	public void PauseFreezesRetryReplaysHomeShowsTheMenu()
	{
		var s = Play.Level(1);
		Scene0.Click(s.pauseButton);
		float left = s.game.timeLeft;
		Scene0.Run(0.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(left, s.game.timeLeft);
		Assert.True(s.game.camscript.ispaused);
		// While paused the camera sits at (0, 4, 20); home from a pause later puts timeScale back
		// to 1.
		Assert.Equal(new Vector3(0, 4, 20), Camera.main.transform.position);
		Scene0.Click(s.pauseButton);
		Assert.Equal(1, Time.timeScale);
		s.game.Retry();
		Scene0.Run(0.2f);
		var again = Scene0.Current;
		Assert.True(again.menu.gameScreen.rendering && again.menu.environment.gameObject.activeSelf);
		Scene0.Click(again.pauseButton);
		Scene0.Click(again.homeButton);
		Scene0.Run(0.2f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Scene0.Current.menu.startMenu.rendering);
		Assert.False(Scene0.Current.menu.gameScreen.rendering);
	}

	[Fact]
	public void RateOpensTheStoreAndShowAdsSetsItsFlag()
	{
		var s = Play.Fresh();
		// rateIt is checked through the OpenURL line it logs.
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.cranegame", Play.Log(s.game.rateIt));
		s.game.showAds();
		Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
	}
}
