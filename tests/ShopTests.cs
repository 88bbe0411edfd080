/*
 * Checks the shop menu: browsing characters with the arrows, buying and equipping them, upgrading
 * power-ups, and scrolling the power-up list. Results are read from saved PlayerPrefs, GUI text
 * and the sounds played.
 */
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
	/// <summary>
	/// The menu component, whose Players entries hold each character's object.
	/// </summary>
	static UIManager Menu => Get<UIManager>();

	[Fact]
	public void CharactersAreBrowsedBoughtAndEquippedAndTheEquippedOneRuns()
	{
		Launch(Prefs(("Coins", 6000), ("ReviewGame", 1)));
		Driver.Click("Shop");
		Assert.True(Shows("Bird: the first flyer.") && Shows("Equipped"));
		Driver.Click("[RightArrow]");
		// Moving right shows character 1's text and makes its object the only active one.
		Assert.True(Shows("Jet: longer nitro, cheaper head start.") && Menu.Players[1].Obj.active && !Menu.Players[0].Obj.active);
		Driver.Click("[Coin] 5000");
		// Buying for 5000 out of 6000 both unlocks and equips character 1, leaving 1000.
		Assert.Equal((1, 1, 1000), (PlayerPrefs.GetInt("PlayerUnlocked1"), PlayerPrefs.GetInt("PlayerID"), PlayerPrefs.GetInt("Coins")));
		Assert.True(Heard("sound: UpgradeSound") && Shows("Equipped"));
		Driver.Click("[LeftArrow]");
		Driver.Click("Equip");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerID"));
		Driver.Click("[RightArrow]");
		Driver.Click("Equip");
		Driver.Click("[BackTexture]");
		// After character 0 and then character 1 are equipped, character 1's object stays active
		// after going back, and it is the one that runs.
		Assert.True(Menu.Players[1].Obj.active && !Menu.Players[0].Obj.active);
		TapToPlay();
		Assert.Equal("Jet", Level.Player.name);
		Assert.True(Menu.Players[1].Obj.GetComponent<PlayerMovement>().IsRunning);
	}

	[Fact]
	public void TheArrowsStopAtEitherEndAndABuyWithoutTheCoinsChangesNothing()
	{
		Launch(Prefs(("Coins", 4999)));
		Driver.Click("Shop");
		// At the first character, the left arrow only plays the error sound, as does a second
		// right press at the last one.
		Driver.Click("[LeftArrow]");
		Assert.True(Heard("sound: ErrorSound") && Shows("Bird: the first flyer."));
		Host.Events.Clear();
		Driver.Click("[RightArrow]");
		Driver.Click("[RightArrow]");
		Assert.True(Heard("sound: ErrorSound") && Shows("Jet: longer nitro, cheaper head start."));
		Host.Events.Clear();
		Driver.Click("[Coin] 5000");
		Assert.True(Heard("sound: ErrorSound") && Shows("[Coin] 5000"));
		// 4999 is one short of the 5000 price, so nothing is unlocked, equipped or spent.
		Assert.Equal((0, 0, 4999), (PlayerPrefs.GetInt("PlayerUnlocked1"), PlayerPrefs.GetInt("PlayerID"), PlayerPrefs.GetInt("Coins")));
	}

	[Fact]
	public void AnUpgradeCostsItsLevelTimesThePriceAndAddsASecond()
	{
		Launch(Prefs(("Coins", 3500), ("ShieldLevel", 5)));
		Driver.Click("Shop");
		Driver.Click("Power-UPs");
		// The shield at level 5 shows Full!, and nitro starts at level 1 with 6 seconds.
		Assert.True(Shows("Nitro (1/5): Boost your distance for 6 seconds.") && Shows("Full!"));
		Driver.Click("[Coin] 1000");
		// Each upgrade costs the current level times 1000 and adds a second, so level 1 pays 1000
		// (3500 to 2500) and nitro goes from 6 to 7 seconds.
		Assert.Equal((2, 7, 2500), (PlayerPrefs.GetInt("NitroLevel"), PlayerPrefs.GetInt("NitroTime"), PlayerPrefs.GetInt("Coins")));
		Assert.True(Heard("sound: UpgradeSound"));
		Driver.Click("[Coin] 2000");
		Host.Events.Clear();
		// After the 2000 for level 2 only 500 is left, so the 3000 for level 3 is refused.
		Driver.Click("[Coin] 3000");
		Assert.True(Heard("sound: ErrorSound"));
		Assert.Equal((3, 500), (PlayerPrefs.GetInt("NitroLevel"), PlayerPrefs.GetInt("Coins")));
	}

	[Fact]
	public void ATouchDragScrollsThePowerUPList()
	{
		Launch();
		Driver.Click("Shop");
		Driver.Click("Power-UPs");
		Assert.False(Shows("Head Start:"));
		// A drag of 100 scrolls Head Start into view and the nitro row out of view.
		Driver.Drag(100);
		Host.Frame();
		Assert.True(Shows("Head Start:") && !Shows("Nitro ("));
	}
}
