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
}
