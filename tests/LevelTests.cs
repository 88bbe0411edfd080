using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void SpeedStepsUpEveryChangeEverySecondsWithoutABoostAndStopsAtMax()
	{
		Launch();
		LevelManager level = Get<LevelManager>();
		level.Speed.ChangeValue = 3;
		level.Speed.Max = 12;
		TapToPlay();
		Player.DeathLimitON = false;
		Player.Protection = 1000;
		Driver.Wait(28);
		Assert.Equal(10f, level.Speed.CurrentValue);
		Driver.Wait(3);
		Assert.Equal(12f, level.Speed.CurrentValue);
		Driver.Wait(10);
		Assert.Equal(12f, level.Speed.CurrentValue);
	}
}
