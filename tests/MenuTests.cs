/*
 * Checks the start menu, level selection, windows and both steering controls: tests build the menu
 * with Play.Fresh or Play.Level, act through clicks, touches and direct calls, and read windows,
 * sprites, PlayerPrefs and the wheel's spin. Touches are screen points, and TouchAround circles
 * the wheel's centre at (128, 230.4).
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu part: menu, levels, windows, touch buttons and the steering wheel.</summary>
public class MenuTests
{
	[Fact]
	public void FirstRunMakesTheSettingsSwapsLocksAndRestoresSteering()
	{
		// Saved Progress 1 swaps in the second lock's sprite, saved Steering 1 brings back button
		// steering with the wheel hidden, and missing settings such as sound are created.
		var s = Play.Fresh(() => { PlayerPrefs.SetInt("Progress", 1); PlayerPrefs.SetInt("Steering", 1); });
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(PlayerPrefs.HasKey("Stageenables"));
		Assert.Same(s.menu.lockImages[1], s.menu.locks.GetChild(1).GetComponent<Image>().sprite);
		Assert.True(s.menu.toggleSteering);
		Assert.False(s.menu.wheel.gameObject.activeSelf);
	}

	[Fact]
	public void LocksPastTheProgressKeepTheirSprite()
	{
		var s = Play.Fresh();
		// Without a setup, only the first lock shows its lockImages sprite.
		Assert.Same(s.menu.lockImages[0], s.menu.locks.GetChild(0).GetComponent<Image>().sprite);
		Assert.NotSame(s.menu.lockImages[1], s.menu.locks.GetChild(1).GetComponent<Image>().sprite);
	}

	[Fact]
	public void StartMenuGivesWayToTheLevelSelect()
	{
		var s = Play.Fresh();
		Scene0.Click(s.playButton);
		Assert.False(s.menu.startMenu.rendering || s.playButton.gameObject.activeSelf);
		Assert.True(s.menu.levelSelect.rendering && s.level1Button.gameObject.activeInHierarchy);
	}

	[Fact]
	public void PlayingALevelShowsItsMapAndPutsTheVehicleOnItsStart()
	{
		var s = Play.Level(1);
		Assert.True(s.menu.maps[0].gameObject.activeSelf && s.menu.environment.gameObject.activeSelf);
		Assert.Equal(s.starts[0].position, s.car.transform.position);
		// The camera starts offset (10, 10, 10) from the vehicle's start; MiniGame loads level 1
		// on the next frame.
		Assert.Equal(s.starts[0].position + new Vector3(10, 10, 10), s.menu.camera.position);
		Assert.True(s.menu.gameScreen.rendering);
		Assert.False(s.menu.levelSelect.rendering || s.menu.previewWorld.gameObject.activeSelf);
		Assert.Equal(1, MainMenu.currentLevel);
		s.menu.MiniGame();
		Engine.Frame(0.1f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void ALockedLevelDoesNothing()
	{
		// Level 2 is locked without progress, so the level select stays up and currentLevel stays
		// 1.
		var s = Play.Level(2);
		Assert.False(s.menu.maps[1].gameObject.activeSelf || s.menu.environment.gameObject.activeSelf);
		Assert.True(s.menu.levelSelect.rendering);
		Assert.Equal(1, MainMenu.currentLevel);
	}

	[Fact]
	public void ProgressNeverGoesDown()
	{
		var s = Play.Fresh(() => PlayerPrefs.SetInt("Progress", 5));
		MainMenu.currentLevel = 1;
		// nextLevel moves currentLevel from 1 to 2 but never lowers the saved Progress of 5.
		s.menu.nextLevel();
		Assert.Equal(5, PlayerPrefs.GetInt("Progress"));
		Assert.Equal(2, MainMenu.currentLevel);
	}

	[Fact]
	public void SteeringTogglesBetweenButtonsAndWheel()
	{
		var s = Play.Level(1);
		Assert.False(s.buttons[0].enabled || s.menu.buttonImages[1].enabled);
		s.menu.steeringToggled();
		Assert.False(s.menu.wheel.gameObject.activeSelf);
		Assert.True(s.menu.toggleSteering && s.buttons[0].enabled && s.menu.buttonImages[1].enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Steering"));
		s.menu.steeringToggled();
		Assert.True(s.menu.wheel.gameObject.activeSelf);
		// With the wheel back, buttons 0 and 1 are off, yet button 2 still drives at 300.
		Assert.False(s.menu.toggleSteering || s.buttons[0].enabled || s.buttons[1].enabled || s.menu.buttonImages[1].enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("Steering"));
		Play.Touch(s.buttons[2].transform.position);
		Scene0.Run(0.3f);
		Assert.Equal(300, s.car.backLeft.motorTorque);
	}

	[Fact]
	public void WindowsShowTheirChildrenOnStartAndOnRender()
	{
		var s = Play.Fresh();
		Assert.True(s.menu.startMenu.rendering && s.playButton.gameObject.activeSelf);
		Assert.False(s.menu.levelSelect.rendering || s.level1Button.gameObject.activeSelf);
		s.menu.levelSelect.render(true);
		s.menu.startMenu.render(false);
		Assert.True(s.level1Button.gameObject.activeInHierarchy && s.menu.startMenu.gameObject.activeSelf);
		Assert.False(s.playButton.gameObject.activeSelf);
	}

	[Fact]
	public void ATouchNearAButtonPressesItDownHeldAndUp()
	{
		var s = Play.Fresh();
		var forward = s.buttons[2];
		// A touch 30 pixels right of the button still presses it: state 1 scales it to 0.9, 2
		// while held, 3 on release back at 1, then 0.
		Play.Touch(forward.transform.position + new Vector3(30, 0, 0));
		Engine.Frame(0.1f);
		Assert.Equal((1, 0.9f), (forward.state, forward.transform.localScale.x));
		Engine.Frame(0.1f);
		Assert.Equal(2, forward.state);
		Play.Touch();
		Engine.Frame(0.1f);
		Assert.Equal((3, 1f), (forward.state, forward.transform.localScale.x));
		Engine.Frame(0.1f);
		Assert.Equal(0, forward.state);
	}

	[Fact]
	public void ATouchAwayFromEveryButtonPressesNone()
	{
		var s = Play.Fresh();
		Play.Touch(new Vector3(500, 500, 0));
		Scene0.Run(0.2f);
		Assert.All(s.buttons, b => Assert.Equal(0, b.state));
	}

	[Fact]
	public void ReturnStateGoesIdlePressedHeldReleased()
	{
		int state = 0;
		// Each call feeds the previous state back in, walking the cycle 0, 1, 2, 3, 0.
		foreach (var (action, expected) in new[] { (true, 1), (true, 2), (false, 3), (false, 0) })
			Assert.Equal(expected, state = Settings.returnState(action, state));
	}

	/// <summary>A touch at a bearing around the wheel's centre, 100 pixels out.</summary>
	static void TouchAround(float degrees)
	{
		float r = degrees * Mathf.Deg2Rad;
		// At 45 degrees this gives about (198.7, 301.1).
		Play.Touch(new Vector3(128 + 100 * System.MathF.Cos(r), 230.4f + 100 * System.MathF.Sin(r), 0));
		Engine.Frame(0.1f);
	}

	[Fact]
	public void DraggingOnTheLeftHalfTurnsTheWheelEitherWayAcrossTheWrap()
	{
		var s = Play.Fresh();
		// One 90-degree step of rising bearing, 45 to 135, moves totalSpin to -90, giving
		// spinAmount 0.375.
		TouchAround(45);
		TouchAround(135);
		Assert.Equal(-90, s.wheel.totalSpin, 1);
		Assert.Equal(0.375f, s.wheel.spinAmount, 3);
		// Released, then dragged clockwise across 3 o'clock, through the wrap at 0/360.
		Play.Touch();
		Scene0.Run(0.2f);
		// After the first touch at 40, three 30-degree steps add 90 back; the step from 10 to 340
		// must count as 30 degrees, not 330, for the total to return to 0.
		foreach (var degrees in new[] { 40, 10, 340, 310 })
			TouchAround(degrees);
		Assert.Equal(0, s.wheel.totalSpin, 1);
	}

	[Fact]
	public void TheWheelStopsAtMinSpinAndIgnoresTheRightHalf()
	{
		var s = Play.Fresh();
		// After the first touch, five 90-degree steps would reach -450, but the wheel stops at
		// -360, where spinAmount is 0.
		foreach (var degrees in new[] { 45, 135, 225, 315, 45, 135 })
			TouchAround(degrees);
		Assert.Equal((-360f, 0f), (s.wheel.totalSpin, s.wheel.spinAmount));
		// x 800 is on the right half, so this touch does not push the wheel.
		Play.Touch(new Vector3(800, 230, 0));
		Scene0.Run(0.2f);
		Assert.False(s.wheel.pushing);
		Assert.Equal(0, s.wheel.spinAmount);
	}
}
