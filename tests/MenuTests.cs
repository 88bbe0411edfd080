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
		Assert.Equal(0f, Get<UIManager>().Players[1].Obj.transform.position.z);
	}
}
