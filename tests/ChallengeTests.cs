/*
 * Checks the daily challenge. It covers items that spawn past the item score and are counted on
 * pickup, the reward paid on the third item according to the reward day, the streak kept or reset
 * from the saved dates, and the challenge tab. SaveDate stores a date in PlayerPrefs as three
 * separate ints for day, month and year.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeTests : Play
{
	static void SaveDate(string key, DateTime day)
	{
		PlayerPrefs.SetInt(key + "Day", day.Day);
		PlayerPrefs.SetInt(key + "Month", day.Month);
		PlayerPrefs.SetInt(key + "Year", day.Year);
	}

	[Fact]
	public void PastItemScoreADailyItemSpawnsAndPickingItUpCountsIt()
	{
		StartRun();
		Endless();
		int itemScore = Level.ItemScore;
		while (Player.Score < itemScore + 300) Host.Frame();
		Assert.Contains(All<LevelObj>(), o => o.DailyItem);
		Put(Level.DailyItem);
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengeItems"));
		Assert.Equal("daily items found: 1/3", Player.MissionMsg.text);
		Assert.True(Heard("sound: GoalSound"));
	}

	[Fact]
	public void TheThirdItemPaysTheDaysRewardOnce()
	{
		// With two items already found, the item put on the player is the third, so the reward for
		// day 2 is paid on this frame.
		StartRun(Prefs(("ChallengeItems", 2), ("ChallengeRewardDay", 2)));
		Put(Level.DailyItem);
		Host.Frame();
		int coins = PlayerPrefs.GetInt("Coins");
		// Only a range is checked because the amount is random. The second read, a second later,
		// shows that it is not paid again.
		Assert.InRange(coins, 500, 999);
		Assert.Equal(0, PlayerPrefs.GetInt("ChallengeON"));
		Assert.Equal(DateTime.Today.AddDays(1).Day, PlayerPrefs.GetInt("ChallengeNextDateDay"));
		Driver.Wait(1);
		Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void DayFiveRewardsAFreeHeadStart()
	{
		StartRun(Prefs(("ChallengeItems", 3), ("ChallengeRewardDay", 5)));
		// On reward day 5 the third item is already counted at the start, so the reward is a free
		// head start and no coins.
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("FreeHeadStart"), PlayerPrefs.GetInt("Coins")));
	}

	[Fact]
	public void TheStreakGoesOnTheDayAfterAFinishedChallengeAndResetsAfterAMissedDay()
	{
		// Saves a challenge that was finished on the given day and is due again on the next day,
		// on day 4 of the streak.
		Action finishedOn(DateTime day) => () =>
		{
			SaveDate("ChallengeDate", day);
			SaveDate("ChallengeNextDate", day.AddDays(1));
			PlayerPrefs.SetInt("ChallengeON", 0);
			PlayerPrefs.SetInt("ChallengeDay", 4);
			PlayerPrefs.SetInt("ChallengeRewardDay", 5);
			PlayerPrefs.SetInt("ChallengeItems", 3);
		};
		Launch(finishedOn(DateTime.Today.AddDays(-1)));
		Assert.Equal((5, 1, 0, 1), (PlayerPrefs.GetInt("ChallengeDay"), PlayerPrefs.GetInt("ChallengeRewardDay"), PlayerPrefs.GetInt("ChallengeItems"), PlayerPrefs.GetInt("ChallengeON")));
		// Finishing two days ago means yesterday was missed, so the streak falls back to day 1. In
		// both cases a new challenge opens with no items.
		Launch(finishedOn(DateTime.Today.AddDays(-2)));
		Assert.Equal((1, 1, 0, 1), (PlayerPrefs.GetInt("ChallengeDay"), PlayerPrefs.GetInt("ChallengeRewardDay"), PlayerPrefs.GetInt("ChallengeItems"), PlayerPrefs.GetInt("ChallengeON")));
	}

	[Fact]
	public void TheChallengeTabShowsTheDayTheItemsTheRewardDaysAndTheTimeLeft()
	{
		Launch(Prefs(("ChallengeItems", 1), ("ChallengeRewardDay", 2)));
		Driver.Click("Goals");
		Driver.Click("Challenge");
		Assert.True(Shows("Day 1: 1/3 - Collect daily items!") && Shows("Challenge ends in: "));
		Assert.Equal(3, Host.Gui.Count(e => e.Text == "[ItemTexture]"));
		// Reward days up to the saved one, 2, are green, and days 3 to 5 are not.
		Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(1, 5).Select(d => Host.Gui.First(e => e.Text == "Day " + d).Color == Color.green));
	}
}
