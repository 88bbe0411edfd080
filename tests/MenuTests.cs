/*
 * Checks the main menu and its screens: the review prompt, best score and coins, the blinking
 * tap-to-play text, Escape, the sound and music buttons, pausing, and the ads at launch and after
 * a game. Most tests end a run with LoseAndSkip and return through Main Menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void ReviewPromptOpensOnTheMenuAfterAGameUntilAnsweredYes()
	{
		StartRun();
		LoseAndSkip();
		Driver.Click("Main Menu");
		Assert.True(Shows("Why not review the game?"));
		// Not yet closes the prompt but lets it return after the next game. Yes! saves ReviewGame
		// and opens the store page, and after that the prompt stays closed.
		Driver.Click("Not yet");
		Assert.True(Shows("TAP TO PLAY!") || Shows("[Logo]"));
		Assert.False(Shows("Why not review the game?"));
		TapToPlay();
		LoseAndSkip();
		Driver.Click("Main Menu");
		Driver.Click("Yes!");
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewGame"));
		Assert.True(Heard("url: market://details?id=com.example.spacegame"));
		TapToPlay();
		LoseAndSkip();
		Driver.Click("Main Menu");
		Assert.True(Shows("[Logo]"));
		Assert.False(Shows("Why not review the game?"));
	}

	[Fact]
	public void MenuPlacementKeepsEachCharactersDepth()
	{
		Launch();
		// The second character keeps z at 0 when it is placed on the menu.
		Assert.Equal(0f, Get<UIManager>().Players[1].Obj.transform.position.z);
	}

	[Fact]
	public void TheMainMenuShowsTheBestScoreAndCoinsAndBlinksTapToPlayOncePlayTimerIsOut()
	{
		Launch(Prefs(("HighScore", 120), ("Level", 3), ("Coins", 45)));
		Assert.True(Shows("[Logo]") && Shows("Best Score: 120 (3)") && Shows("[Coin] 45"));
		Driver.Tap();
		// Right after the tap, PlayTimer has not run out, so the text stays hidden for 1.3 s and
		// no countdown starts.
		Assert.DoesNotContain("TAP TO PLAY!", Watch(1.3f));
		Assert.True(Player.CountDown == 0 && Get<UIManager>().MainMenu);
		// Sixty frames cover a stretch of blinking, so both shown and hidden frames should occur.
		var blinking = Enumerable.Range(0, 60).Select(i => { Host.Frame(); return Shows("TAP TO PLAY!"); }).ToList();
		Assert.Contains(true, blinking);
		Assert.Contains(false, blinking);
		Driver.Click("Goals");
		Assert.True(Player.CountDown == 0 && Shows("Missions"));
	}

	[Fact]
	public void EscapeQuitsOnlyOnTheMainMenu()
	{
		StartRun();
		Driver.Key(KeyCode.Escape);
		// During a run, Escape pauses instead of quitting.
		Assert.True(Player.IsPaused && !Host.QuitRequested);
		Launch();
		Driver.Key(KeyCode.Escape);
		Assert.True(Heard("quit") && Host.QuitRequested);
	}

	[Fact]
	public void SoundAndMusicButtonsFlipTheirSettingWhichOutlivesAReload()
	{
		// ReviewGame 1 keeps the review prompt from opening when the test returns to the menu
		// after its game.
		Launch(Prefs(("ReviewGame", 1)));
		Driver.Click("[SoundON]");
		Driver.Click("[MusicON]");
		Assert.True(Heard("music: Music off") && Shows("[SoundOFF]") && Shows("[MusicOFF]"));
		Driver.Click("Shop");
		// With sound off, the Shop button makes no click sound.
		Assert.DoesNotContain("sound: ClickSound", Host.Events);
		Driver.Click("[BackTexture]");
		TapToPlay();
		LoseAndSkip();
		Host.Events.Clear();
		Driver.Click("Main Menu");
		// Events are cleared first, so this check shows that music stays off on the return to the
		// menu.
		Assert.True(!Heard("music: Music on") && Shows("[MusicOFF]") && Shows("[SoundOFF]"));
		Driver.Click("[MusicOFF]");
		Assert.True(Heard("music: Music on"));
	}

	[Fact]
	public void PauseStopsTheWorldAndGoalsOpenFromThePauseMenu()
	{
		StartRun();
		Driver.Click("[PauseTexture]");
		float y = Player.transform.position.y;
		int score = Player.Score;
		Driver.Wait(1);
		// While paused, neither the player's height nor the score changes.
		Assert.Equal((y, score), (Player.transform.position.y, Player.Score));
		Driver.Click("Goals");
		Assert.True(Shows("Missions") && Shows("Play a total of 2 games: 1/2"));
		Driver.Click("[BackTexture]");
		Assert.True(Shows("Restart") && !Shows("Missions"));
		Driver.Click("[PlayTexture]");
		Driver.Wait(0.1f);
		Assert.True(!Player.IsPaused && Player.Score > score);
	}

	[Fact]
	public void AdsShowAtStartAndTheInterstitialOnlyOncePerLaunch()
	{
		Launch();
		// The interstitial is counted once, and ShowAdd is saved as 1.
		Assert.Equal(1, Host.Events.Count(e => e == "ad: admob interstitial"));
		Assert.True(Heard("ad: admob request YOUR_ADMOB_INTERSTITIAL_UNIT_ID") && PlayerPrefs.GetInt("ShowAdd") == 1);
		Assert.True(Heard("ad: chartboost init YOUR_CHARTBOOST_APP_ID") && Heard("ad: chartboost interstitial Default"));
		Assert.True(Heard("ad: heyzap start YOUR_HEYZAP_PUBLISHER_ID") && Heard("ad: heyzap interstitial "));
		TapToPlay();
		LoseAndSkip();
		Host.Events.Clear();
		// After the game, Escape brings another interstitial from the second network. Back on the
		// menu, the first network is not asked again.
		Driver.Key(KeyCode.Escape);
		Assert.True(Heard("ad: chartboost interstitial Default"));
		Driver.Click("Main Menu");
		Driver.Wait(1);
		Assert.True(Heard("ad: heyzap start YOUR_HEYZAP_PUBLISHER_ID"));
		Assert.DoesNotContain(Host.Events, e => e.StartsWith("ad: admob"));
	}
}
