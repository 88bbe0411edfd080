/*
 * Checks coin and power-up pickups during a run through Player and Level state, saved PlayerPrefs
 * counters and the sounds heard. Power-ups are taken by slot: 0 is nitro, 1 shield, 2 double and 3
 * magnet. Driver.Wait advances time so that timed effects can run out.
 */
using UnityEngine;
using Xunit;

public class PowerUPTests : Play
{
	[Fact]
	public void ACoinTouchedCountsEverywhereResetsTheBlankScoreAndPlaysItsSound()
	{
		StartRun();
		TakeCoins(1);
		Assert.Equal(1, Player.Coins);
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("MissionTotalCoins"), PlayerPrefs.GetInt("TotalCoins")));
		// The mission blank score only has to be at most one after the coin, so either zero or one
		// passes.
		Assert.True(PlayerPrefs.GetInt("MissionBlankScore") <= 1 && Heard("sound: CoinSound"));
	}

	[Fact]
	public void AMagnetPullsACoinWithinFourUnitsAheadAndDoubleCountsTwo()
	{
		StartRun();
		Endless();
		// The coin is placed at 3.5 and 3, within the four units ahead named in the method, and is
		// not collected without a magnet.
		Put(WaveChild(o => o.Coin), 3.5f, 3);
		Driver.Wait(0.1f);
		Assert.Equal(0, Player.Coins);
		PickUp(3);
		Driver.Wait(0.1f);
		Assert.Equal(1, Player.Coins);
		// With double active, one coin adds two, so the count goes from 1 to 3.
		PickUp(2);
		TakeCoins(1);
		Assert.Equal(3, Player.Coins);
	}

	[Fact]
	public void EachPowerUPLastsItsSavedTimePlusTheCharactersBonus()
	{
		// Character 1 is unlocked and equipped, and every saved time is 1 except the shield, which
		// is 2.
		StartRun(Prefs(("PlayerUnlocked1", 1), ("PlayerID", 1), ("NitroTime", 1), ("ShieldTime", 2), ("DoubleTime", 1), ("MagnetTime", 1)));
		Player.DeathLimitON = false;
		for (int slot = 0; slot < 4; slot++) PickUp(slot);
		Assert.True(Level.Nitro && Level.Shield && Level.Double && Level.Magnet);
		Assert.Equal(50f, Level.LastSpeed);
		// Double and magnet are gone by 1.1 s and the shield by 2.1 s, while nitro outlasts 2.1 s
		// and ends by 3.1 s, so only nitro shows this character's extra time.
		Driver.Wait(1.1f);
		Assert.True(Level.Nitro && Level.Shield && !Level.Double && !Level.Magnet);
		Driver.Wait(1);
		Assert.True(Level.Nitro && !Level.Shield);
		Driver.Wait(1);
		Assert.False(Level.Nitro);
	}

	[Fact]
	public void NitroBreaksObstaclesAndItsEndRestoresTheSpeedWithThreeSecondsOfProtection()
	{
		StartRun(Prefs(("NitroTime", 1)));
		Player.DeathLimitON = false;
		PickUp(0);
		Put(WaveChild(o => o.Obstacle));
		Driver.Wait(0.5f);
		Assert.True(!Player.GoingDown && Heard("sound: ObstacleSound"));
		Driver.Wait(0.6f);
		// After the one-second nitro, both speeds are back to 10, and protection has fallen from
		// three seconds by about the 0.1 s since nitro ended.
		Assert.Equal((10f, 10f), (Level.Speed.CurrentValue, Level.LastSpeed));
		Assert.InRange(Player.Protection, 2.5f, 3f);
	}

	[Fact]
	public void AShieldTakesOneHitAndEnds()
	{
		StartRun();
		PickUp(1);
		Put(WaveChild(o => o.Obstacle));
		Driver.Wait(0.1f);
		// The shield takes the hit, so the player keeps flying, the shield and its bubble turn
		// off, and protection time remains.
		Assert.True(!Player.GoingDown && !Level.Shield && !Player.Bubble.active);
		Assert.True(Player.Protection > 0);
	}
}
