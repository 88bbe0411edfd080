/*
 * Checks a whole run: the tap and countdown from the menu, flight, death by falling or by an
 * obstacle, the revive offer, and the results and menu screens. Checks go through GUI text, sounds
 * and saved PlayerPrefs counters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Play
{
	[Fact]
	public void ATapCountsDownSlidesThePlayerInAndStartsARun()
	{
		Launch();
		Driver.Wait(1.5f);
		float offMenu = Player.transform.position.x;
		Driver.Tap();
		var seen = Watch(4.1f);
		// Only short, non-empty texts are kept, which drops the score and coin labels, and
		// Distinct merges the frames each countdown label stays on screen.
		Assert.Equal(new[] { "3", "2", "1", "Go!!" }, seen.Where(t => t.Length <= 4 && t != "").Distinct());
		Assert.True(Player.IsRunning && Player.transform.position.x > offMenu + 10);
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("TotalGames"), PlayerPrefs.GetInt("MissionPlayGames")));
		int score = Player.Score;
		// The score must grow after one more frame.
		Host.Frame();
		Assert.True(Player.Score > score && Shows("Score: ") && Shows("Coins: 0"));
	}

	[Fact]
	public void HoldingSpaceRisesTowardMaxYAndLettingGoFallsIntoTheReviveOffer()
	{
		StartRun();
		// A 2 s hold lifts the player to a height between 7 and 8, and 2 s without input then drop
		// it into the losing state.
		Driver.Hold(2);
		Assert.InRange(Player.transform.position.y, 7f, 8f);
		Assert.False(Player.IsLoosing);
		Driver.Wait(2);
		Assert.True(Player.IsLoosing && Shows("Revive: 2500"));
	}

	[Fact]
	public void AnObstacleHitWithoutProtectionKillsThePlayer()
	{
		StartRun();
		Put(WaveChild(o => o.Obstacle));
		Host.Frame();
		Assert.True(Heard("sound: DeathSound") && Player.GoingDown);
		// The death object is thrown with a horizontal force of at least 100.
		Assert.True(Player.TempDeathObj.rigidbody2D.force.x >= 100);
		Driver.Wait(2);
		Assert.True(Player.IsLoosing && Shows("Revive: 2500"));
	}

	[Fact]
	public void ProtectionBlinksThePlayerThroughAnObstacle()
	{
		StartRun();
		Player.Protection = 1;
		Put(WaveChild(o => o.Obstacle));
		// Sprite visibility is recorded over 30 frames, and both values must appear, which shows
		// the blink.
		var shown = Enumerable.Range(0, 30).Select(i => { Host.Frame(); return Player.GetComponent<SpriteRenderer>().enabled; }).ToList();
		Assert.Contains(false, shown);
		Assert.Contains(true, shown);
		Assert.False(Player.GoingDown);
	}

	/// <summary>
	/// Shorthand for the saved coin balance.
	/// </summary>
	static int Coins => PlayerPrefs.GetInt("Coins");

	[Fact]
	public void ReviveIsRefusedWithoutTheCoinsAndItsPriceDoubles()
	{
		StartRun(Prefs(("Coins", 3000)));
		// With no input, the player is losing within 1.5 s.
		Driver.Wait(1.5f);
		Driver.Click("Revive: 2500");
		// The 2500 revive is paid from 3000, leaving 500, and a countdown resumes the run.
		Assert.Equal(500, Coins);
		Assert.True(!Player.IsLoosing && Player.CountDown > 0);
		Driver.Wait(3.3f);
		Assert.True(Player.IsRunning && !Player.IsLoosing);
		Driver.Wait(1.5f);
		// The second offer costs 5000, which 500 cannot pay, so the player stays losing and the
		// coins are unchanged.
		Driver.Click("Revive: 5000");
		Assert.True(Player.IsLoosing);
		Assert.Equal(500, Coins);
	}

	[Fact]
	public void SkipShowsTheResultsWithANewBestInGreenAndRestartCountsDownAgain()
	{
		// The run beats the saved best of 10, and the other saved values produce the level-up and
		// day 1 challenge lines on the results screen.
		StartRun(Prefs(("HighScore", 10), ("ChallengeItems", 3), ("Mission2Goal0", 1), ("Mission3Goal0", 1), ("MissionPlayGames", 1)));
		LoseAndSkip();
		Assert.Equal(Player.Score, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(Color.green, Host.Gui.First(e => e.Text == Player.Score.ToString()).Color);
		Assert.True(Shows("coins: 0") && Shows("LEVEL UP: 2") && Shows("CHALLENGE COMPLETED: DAY 1"));
		Driver.Click("Restart");
		Assert.True(Player.CountDown > 0 && !Shows("[Logo]"));
	}

	[Fact]
	public void TheLosingCountdownEndsTheRunAndMainMenuReloadsTheMenu()
	{
		StartRun(Prefs(("HighScore", 5000), ("ReviewGame", 1)));
		// After 7 s without input, the losing countdown has run out, and the best of 5000 stays,
		// so the score is not green.
		Driver.Wait(7);
		Assert.True(Player.Lost && Heard("sound: ObstacleSound"));
		Assert.Equal(5000, PlayerPrefs.GetInt("HighScore"));
		Assert.NotEqual(Color.green, Host.Gui.First(e => e.Text == Player.Score.ToString()).Color);
		Driver.Click("Main Menu");
		Assert.True(Shows("[Logo]") && !Player.Lost);
	}
}
