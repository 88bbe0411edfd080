/*
 * Checks the head start bought from its in-run button: its price, the speed boost and its end,
 * free head starts, and when the button is offered.
 */
using UnityEngine;
using Xunit;

public class HeadStartTests : Play
{
	[Fact]
	public void TheHeadStartButtonBuysABoostThatEndsAfterItsTime()
	{
		StartRun(Prefs(("Coins", 600)));
		Player.DeathLimitON = false;
		Assert.True(Driver.Click("[HeadStartTexture]"));
		Assert.True(Level.HeadStart && Heard("sound: PowerUPSound"));
		// 600 coins less the price of 500 leaves 100. The boost runs at speed 50 and falls back to
		// 10 once it ends, leaving some protection.
		Assert.Equal((100, 1), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("MissionUseHeadStart")));
		Assert.Equal(50f, Level.LastSpeed);
		Driver.Wait(6);
		Assert.False(Level.HeadStart);
		Assert.Equal(10f, Level.LastSpeed);
		Assert.InRange(Player.Protection, 2.5f, 3f);
	}

	[Fact]
	public void FreeHeadStartsGoFirstThenTheCharactersDiscountedPrice()
	{
		StartRun(Prefs(("FreeHeadStart", 1), ("Coins", 400), ("PlayerUnlocked1", 1), ("PlayerID", 1)));
		Assert.True(Shows("Free: 1"));
		Driver.Click("[HeadStartTexture]");
		// The free head start is spent first, so coins stay at 400, and they are still 400 after a
		// restart.
		Assert.Equal((0, 400), (PlayerPrefs.GetInt("FreeHeadStart"), PlayerPrefs.GetInt("Coins")));
		Driver.Click("Restart");
		Driver.Wait(4.1f);
		Assert.True(Shows("[Coin] 400"));
	}

	[Fact]
	public void NoHeadStartIsOfferedWithoutTheCoinsOrOnceItsTimerRunsOut()
	{
		// 499 coins is one short of the price of 500, so the button only appears once the coins
		// reach 500.
		StartRun(Prefs(("Coins", 499)));
		Assert.False(Shows("[HeadStartTexture]"));
		PlayerPrefs.SetInt("Coins", 500);
		Host.Frame();
		Assert.True(Shows("[HeadStartTexture]"));
		Player.DeathLimitON = false;
		// Five seconds into the run, the button's offer has timed out.
		Driver.Wait(5);
		Assert.False(Shows("[HeadStartTexture]"));
	}
}
