using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void CrashRestartsTheSameLevelAfterTheDelay()
	{
		var s = Play.Level(2, () => PlayerPrefs.SetInt("Progress", 1));
		Play.Drive(s, 10, 0.7f);
		Assert.True(s.car.crashed && s.game.tryAgain.rendering);
		Play.Run(s.game.timerDelay + 0.3f);
		var again = Scene0.Current;
		Assert.NotSame(s, again);
		Assert.Equal(2, MainMenu.currentLevel);
		Assert.Equal(again.starts[1].position, again.car.transform.position);
		Assert.True(again.menu.gameScreen.rendering);
		Assert.False(again.game.tryAgain.rendering || again.car.crashed);
	}
}
