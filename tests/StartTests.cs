/*
 * Checks the startup splash and its switch to the main menu.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void SplashFillsTheScreenResetsShowAddAndOpensOnTheMainMenu()
	{
		Driver.Start();
		// ShowAdd is set after Start, so the first frame is seen clearing it while the single
		// full-screen splash shows.
		PlayerPrefs.SetInt("ShowAdd", 1);
		Host.Frame();
		GuiElement splash = Assert.Single(Host.Gui);
		Assert.Equal("[a]", splash.Text);
		Assert.Equal((1280f, 720f), (splash.Rect.width, splash.Rect.height));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAdd"));
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shows("[Logo]") && Shows("Best Score: 0 (1)"));
	}
}
