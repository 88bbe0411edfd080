/*
 * Checks how the level runs: speed steps up to a maximum, waves are placed ahead and removed once
 * far behind, rockets come with alerts, and power-ups appear at spawn points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void SpeedStepsUpEveryChangeEverySecondsWithoutABoostAndStopsAtMax()
	{
		Launch();
		Level.Speed.ChangeValue = 3;
		Level.Speed.Max = 12;
		TapToPlay();
		Endless();
		// After 28 s the speed reads 10. Three more seconds reach the max of 12, and ten more add
		// nothing.
		Driver.Wait(28);
		Assert.Equal(10f, Level.Speed.CurrentValue);
		Driver.Wait(3);
		Assert.Equal(12f, Level.Speed.CurrentValue);
		Driver.Wait(10);
		Assert.Equal(12f, Level.Speed.CurrentValue);
	}

	static LevelObj[] LevelObjects() => All<LevelObj>().Where(o => !o.Background).ToArray();

	[Fact]
	public void WavesArePlacedAheadAtTheirHeightAndMoveLeftUntilFortyUnitsBehind()
	{
		StartRun();
		Endless();
		while (LevelObjects().Length == 0) Host.Frame();
		float x = Player.transform.position.x;
		Assert.All(LevelObjects(), o => Assert.True(o.transform.position.x >= x + Level.StartSpace - 1));
		Assert.All(LevelObjects().Where(o => o.Coin), o => Assert.Contains(o.transform.position.y, new[] { 0f, 1f, 3f }));
		LevelObj first = LevelObjects().OrderBy(o => o.transform.position.x).First();
		float start = first.transform.position.x;
		Host.Frame();
		// At speed 10 and the driver's 60 frames a second, one frame moves a piece 10/60 units
		// left.
		Assert.Equal(start - 10f / 60, first.transform.position.x, 3);
		// Waits until the first piece is 40 units behind the player at speed 10, plus 0.2 s. By
		// then it is destroyed, so Unity's null comparison is true.
		Driver.Wait((start + 40 - x) / 10 + 0.2f);
		Assert.True(first == null);
		Assert.DoesNotContain(LevelObjects(), o => o.transform.position.x + 40 < x);
	}

	[Fact]
	public void RocketsComeWithAnAlertThatGoesAsTheyNearAndSpawnPointsGetPowerUPs()
	{
		Launch();
		// Chances of 1 make a rocket and a power-up come on every roll.
		Level.RocketChance = 1;
		Level.PowerUPChance = 1;
		TapToPlay();
		Endless();
		Driver.Wait(6);
		LevelObj rocket = LevelObjects().Single(o => o.Rocket);
		Assert.True(rocket.RocketAlert != null && Heard("sound: AlertSound"));
		Driver.Wait(4.5f);
		Assert.True(rocket.RocketAlert == null);
		Driver.Wait(4);
		Assert.Contains(LevelObjects(), o => o.PowerUP && o.PowerUPID == 0);
	}
}
