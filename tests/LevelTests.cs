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
		Endless();
		Driver.Wait(28);
		Assert.Equal(10f, level.Speed.CurrentValue);
		Driver.Wait(3);
		Assert.Equal(12f, level.Speed.CurrentValue);
		Driver.Wait(10);
		Assert.Equal(12f, level.Speed.CurrentValue);
	}
}
