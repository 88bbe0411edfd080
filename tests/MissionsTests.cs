/*
 * Checks missions and their goals. It covers targets scaled by the saved stage, goals bought for
 * 250 coins on the goals screen, goals met in play, levelling up when all of a mission's goals are
 * done, and the stage rising once every mission is done. Missions looks up the manager again on
 * each use, so it always reads the current scene's object.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionsTests : Play
{
	static MissionsManager Missions => Get<MissionsManager>();

	[Fact]
	public void GoalTargetsAreScaledByTheSavedStageWhenTheSceneLoads()
	{
		Launch(Prefs(("MissionStage", 3)));
		// At stage 3, the third mission's score target is 1500.
		Assert.Equal(1500, Missions.Missions[2].Goal[2].BlankScore);
	}

	[Fact]
	public void TheGoalsScreenSellsGoalsAndTheThirdLevelsUpIntoTheNextMission()
	{
		Launch(Prefs(("Coins", 1000), ("MissionTotalDistance", 40)));
		Driver.Click("Goals");
		// The saved MissionTotalDistance of 40 shows as progress on the score-total goal.
		Assert.True(Shows("Level: 1") && Shows("Play a total of 2 games: 0/2") && Shows("Score a total of 1000 points: 40/1000"));
		Driver.Click("[Coin] 250");
		Assert.True(Missions.Missions[0].Goal[0].Unlocked);
		// The first buy sets the goal's counter to its target of 2 and takes 250 of the 1000
		// coins.
		Assert.Equal((1, 2, 750), (PlayerPrefs.GetInt("Mission1Goal0"), PlayerPrefs.GetInt("MissionPlayGames"), PlayerPrefs.GetInt("Coins")));
		Driver.Click("[Coin] 250");
		Driver.Click("[Coin] 250");
		Host.Frame();
		Assert.True(Missions.Missions[0].Unlocked && Shows("Level UP: 2 (+500 stars)") && Shows("Collect 5 stars in one game."));
		// Three buys cost 750 of the 1000 coins and the level-up pays 500, so the coins end at
		// 750, the same as after the first buy.
		Assert.Equal((1, 2, 750), (Missions.MissionID, PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Coins")));
		// Levelling up clears the finished mission's progress counters.
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("MissionTotalDistance"), PlayerPrefs.GetInt("MissionPlayGames")));
	}

	[Fact]
	public void BuyingEveryGoalTwiceInOneSceneScalesTheTargetsFromTheirBase()
	{
		Launch(Prefs(("Coins", 10000)));
		Driver.Click("Goals");
		// Five missions of three goals, each bought twice, make 30 buys, one every 0.1 s.
		for (int i = 0; i < 30; i++)
		{
			Driver.Wait(0.1f);
			Assert.True(Driver.Click("[Coin] 250"));
		}
		Host.Frame();
		// The distance goal is 600 at stage 2 in the last test and 900 at stage 3 here. That fits
		// 300 times the stage, which is the base scaled once and not scaled again on each rise.
		Assert.Equal((3, 900), (PlayerPrefs.GetInt("MissionStage"), Missions.Missions[0].Goal[1].OneDistance));
	}

	[Fact]
	public void AfterALossTheNextMissionsOneGameGoalsWaitForANewGame()
	{
		StartRun(Prefs(("Mission1Goal0", 1), ("Mission2Goal0", 1), ("Mission3Goal0", 1)));
		// All three goals of mission 0 are saved as met, so the loss levels up into mission 1. The
		// five coins taken in this game do not count for its one-game goal.
		TakeCoins(5);
		LoseAndSkip();
		Driver.Wait(0.1f);
		Assert.Equal((1, 2, 5), (Missions.MissionID, PlayerPrefs.GetInt("Level"), Player.Coins));
		Assert.False(Missions.Missions[1].Goal[0].Unlocked);
	}

	[Fact]
	public void TheLastMissionFinishedOnTheResultsGoalsScreenLevelsUpOnce()
	{
		// Missions 0 to 3 are done, and two goals of mission 4 are met. Buying the third should
		// raise the level and the stage only once, leaving coins at 250 - 250 + 500.
		StartRun(Prefs(("MissionUnlocked0", 1), ("MissionUnlocked1", 1), ("MissionUnlocked2", 1), ("MissionUnlocked3", 1), ("Mission1Goal4", 1), ("Mission2Goal4", 1), ("Coins", 250)));
		LoseAndSkip();
		Driver.Click("Goals");
		Assert.True(Driver.Click("[Coin] 250"));
		Driver.Wait(0.1f);
		Assert.Equal((2, 500, 2), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("MissionStage")));
	}

	[Fact]
	public void AGoalMetInPlaySlidesInItsMessageAndIsSaved()
	{
		StartRun(Prefs(("MissionPlayGames", 1)));
		Endless();
		Assert.Equal("Play a total of 2 games.", Player.MissionMsg.text);
		Assert.True(Heard("sound: GoalSound") && PlayerPrefs.GetInt("Mission1Goal0") == 1);
		Driver.Wait(1);
		// The message settles within 10 of Height - Height / 6.
		Assert.InRange(Player.MissionY, Driver.Height - Driver.Height / 6 - 10, Driver.Height - Driver.Height / 6 + 10);
		Assert.True(Shows("[CheckTexture] Play a total of 2 games."));
	}

	[Fact]
	public void EveryGoalTypeIsMetInPlay()
	{
		// Each entry presets counters close to the goals, or none at all, and then plays what
		// meets the rest.
		var missions = new (Action setup, Action play)[]
		{
			(Prefs(("MissionPlayGames", 1), ("MissionTotalDistance", 900)), () => Driver.Wait(5.5f)),
			(Prefs(("MissionTotalCoins", 15), ("MissionUseHeadStart", 1)), () => TakeCoins(5)),
			(Prefs(("MissionTotalPowerUPs", 2), ("MissionBlankScore", 400)), () => { PickUp(2); Driver.Wait(2); }),
			(Prefs(), () => { PickUp(0); PickUp(1); PickUp(2); }),
			(Prefs(("MissionPlayGames", 4)), () => PickUp(3)),
		};
		for (int m = 0; m < missions.Length; m++)
		{
			int done = m;
			StartRun(() =>
			{
				// Earlier missions are marked done, so mission m is the current one.
				for (int k = 0; k < done; k++) PlayerPrefs.SetInt("MissionUnlocked" + k, 1);
				missions[done].setup();
			});
			Endless();
			missions[m].play();
			Host.Frame();
			Assert.All(Missions.Missions[m].Goal, g => Assert.True(g.Unlocked));
			// The key holds the goal number first and the mission index last, so Mission3Goal m is
			// Goal[2] of mission m.
			Assert.Equal(1, PlayerPrefs.GetInt("Mission3Goal" + m));
		}
	}

	[Fact]
	public void OnceEveryMissionIsDoneTheStageRisesAndTheMissionsStartAgain()
	{
		// With every mission saved as done, the first frame raises the stage to 2 and clears the
		// saved flags.
		Launch(Prefs(("MissionUnlocked0", 1), ("MissionUnlocked1", 1), ("MissionUnlocked2", 1), ("MissionUnlocked3", 1), ("MissionUnlocked4", 1), ("Mission1Goal4", 1)));
		Host.Frame();
		Assert.Equal((2, 0, 0), (PlayerPrefs.GetInt("MissionStage"), PlayerPrefs.GetInt("MissionUnlocked4"), PlayerPrefs.GetInt("Mission1Goal4")));
		Assert.Equal(600, Missions.Missions[0].Goal[1].OneDistance);
		Assert.False(Missions.Missions[4].Unlocked || Missions.Missions[4].Goal[0].Unlocked);
		Assert.Equal(0, Missions.MissionID);
	}
}
