/*
 * Checks that ScreenFitter's rectangles stay on screen and apart at several screen sizes, and how
 * it maps game coordinates onto the screen. It also checks MenuButtonRecord's texture choice and
 * RisingReadout's motion and lifetime. Tests that change Screen.width or Screen.height call
 * updateCalculations before reading any values.
 */
using UnityEngine;
using Xunit;

public class LayoutTests : GameTest
{
	static bool Overlap(Rect a, Rect b)
	{
		// The comparisons are strict, so two rectangles that only share an edge (a.xMax 100, b.x
		// 100) do not count as overlapping.
		return a.x < b.xMax && b.x < a.xMax && a.y < b.yMax && b.y < a.yMax;
	}

	static void AssertOnScreenApart(params Rect[] rects)
	{
		// Every rectangle must lie inside the screen and have a positive size, and each pair is
		// tested once, since j starts at i + 1.
		for (int i = 0; i < rects.Length; i++)
		{
			Assert.True(rects[i].x >= 0 && rects[i].y >= 0 && rects[i].xMax <= Screen.width && rects[i].yMax <= Screen.height, "off screen: " + rects[i]);
			Assert.True(rects[i].width > 0 && rects[i].height > 0);
			for (int j = i + 1; j < rects.Length; j++) Assert.False(Overlap(rects[i], rects[j]), rects[i] + " overlaps " + rects[j]);
		}
	}

	[Theory]
	[InlineData(800, 450)]
	[InlineData(1024, 768)]
	[InlineData(480, 800)]
	public void ScreensThatShowTogetherStayOnScreenApart(int width, int height)
	{
		Screen.width = width;
		Screen.height = height;
		ScreenFitter f = ScreenFitter.getInstance();
		f.updateCalculations();
		AssertOnScreenApart(f.worldMapBasicTabRects);
		AssertOnScreenApart(f.imageBookPageRect, f.imageBookPreviousPageButtonRect, f.imageBookDonePageButtonRect, f.imageBookNextPageButtonRect);
	}

	[Fact]
	public void GameCoordinatesMapOntoTheCentredPlayArea()
	{
		ScreenFitter f = ScreenFitter.getInstance();
		// At the starting size, the 400 by 300 game area is scaled by 1.5 to 600 by 450 and
		// centred: x 0 maps to 100, x 400 to 700, and y is flipped, so 0 maps to 450 and 300 to 0.
		Assert.Equal(100f, f.getGUIX(0));
		Assert.Equal(700f, f.getGUIX(400));
		Assert.Equal(450f, f.getGUIY(0));
		Assert.Equal(0f, f.getGUIY(300));
		Screen.width = 400;
		Screen.height = 600;
		// At 400 by 600 the scale is 1, and the 300-high area is centred vertically, so its top
		// sits at (600 - 300) / 2 = 150.
		f.updateCalculations();
		Assert.Equal(0f, f.getGUIX(0));
		Assert.Equal(150f, f.getGUIY(300));
		RisingReadout readout = new RisingReadout();
		readout.init(200, 150, "+100");
		Assert.Equal(200f, readout.getGUIX());
	}

	[Fact]
	public void ButtonTextureFollowsSelectionThenHighlight()
	{
		Texture2D selected = new Texture2D(1, 1), normal = new Texture2D(1, 1), high = new Texture2D(1, 1), low = new Texture2D(1, 1);
		MenuButtonRecord button = new MenuButtonRecord(2, 0, 0, 0, 0, selected, normal, high, low);
		// Button index 2 is not the selection 1, so the plain texture is used.
		Assert.Same(normal, button.GetCurrentTexture(1));
		button.deHighlighted = true;
		Assert.Same(low, button.GetCurrentTexture(1));
		button.highlighted = true;
		// Highlight takes priority over dimming, and being the selection takes priority over both.
		Assert.Same(high, button.GetCurrentTexture(1));
		Assert.Same(selected, button.GetCurrentTexture(2));
		MenuButtonRecord noDim = new MenuButtonRecord(0, 0, 0, 0, 0, selected, normal, high, null);
		noDim.deHighlighted = true;
		// When no dimmed texture is given, a dimmed button falls back to the plain one.
		Assert.Same(normal, noDim.GetCurrentTexture(1));
	}

	[Fact]
	public void RisingReadoutRisesThenDies()
	{
		RisingReadout readout = new RisingReadout();
		readout.init(0, 0, "+100");
		float start = readout.getGUIY();
		readout.update(1000000);
		// The readout's GUI y gets smaller as it rises, and it is still alive after 1,000,000
		// ticks but gone by 7,500,000.
		Assert.True(readout.getGUIY() < start);
		Assert.True(readout.alive);
		readout.update(6500000);
		Assert.False(readout.alive);
	}
}
