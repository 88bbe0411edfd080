/*
 * Checks the scrolling backgrounds in a run and on the menu by reading texture offsets and layer
 * positions after the driver has advanced the game for set times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BackgroundTests : Play
{
	[Fact]
	public void ImageSlideScrollsSidewaysInARunAndDownwardAfterALoss()
	{
		StartRun();
		Material slide = Get<image_slide>().renderer.material;
		Vector2 running = slide.GetTextureOffset("_MainTex");
		Assert.True(running.x > 0 && running.y == 0);
		Driver.Wait(1.5f);
		Assert.True(Player.IsLoosing);
		Vector2 lost = slide.GetTextureOffset("_MainTex");
		Assert.True(lost.x == 0 && lost.y > 0);
	}

	[Fact]
	public void EachLayerGetsANewCopyToTheRightAndMovesWithTheRun()
	{
		StartRun();
		LevelObj[] copies = All<LevelObj>().Where(o => o.Background).OrderBy(o => o.transform.position.x).ToArray();
		Assert.Equal(2, copies.Length);
		float x = copies[1].transform.position.x;
		// The two copies of a layer sit 40 units apart, and the right one is expected to move 0.25
		// units left in 0.5 s.
		Assert.Equal(40f, x - copies[0].transform.position.x, 3);
		Driver.Wait(0.5f);
		Assert.Equal(x - 0.25f, copies[1].transform.position.x, 2);
	}

	[Fact]
	public void MenuBackgroundSwitchesItsScrollAtRandomEveryTwoSeconds()
	{
		Launch();
		Material menu = Get<menu_bg>().renderer.material;
		var axes = Enumerable.Range(0, 20).Select(i =>
		{
			// Twenty samples two seconds apart give the random switch enough draws to show both
			// axes, and the seed set at launch fixes those draws.
			Driver.Wait(2);
			Vector2 o = menu.GetTextureOffset("_MainTex");
			return o.x > 0 ? "x" : "y";
		}).ToList();
		Assert.Contains("x", axes);
		Assert.Contains("y", axes);
	}
}
