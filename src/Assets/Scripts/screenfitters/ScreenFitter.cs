using System;
using UnityEngine;

// Lays out every screen's tabs, buttons and readouts from the screen's size.
// The play area is the game's 400 x 300 field, as large as fits, centred.
public class ScreenFitter
{
	private static ScreenFitter instance;

	public const float GAME_WIDTH = 400f;
	public const float GAME_HEIGHT = 300f;

	public float tabOutlineWidth;
	public float borderWidth;

	// the play area on screen
	private float guiXOffset;
	private float guiYOffset;
	private float guiRatio;

	// world map: 0 the title tab, then Forest, City and Ocean
	public Rect[] worldMapBasicTabRects = new Rect[4];

	public Rect imageBookPageRect;
	public Rect imageBookPreviousPageButtonRect;
	public Rect imageBookNextPageButtonRect;
	public Rect imageBookDonePageButtonRect;

	public ScreenFitter()
	{
		updateCalculations();
	}

	public static ScreenFitter getInstance()
	{
		if (instance == null)
		{
			instance = new ScreenFitter();
		}
		return instance;
	}

	public void updateCalculations()
	{
		float w = Screen.width;
		float h = Screen.height;

		tabOutlineWidth = Math.Max(1f, (float)Math.Round(h * 0.006f));
		borderWidth = h * 0.025f;

		guiRatio = Math.Min(w / GAME_WIDTH, h / GAME_HEIGHT);
		guiXOffset = (w - GAME_WIDTH * guiRatio) / 2f;
		guiYOffset = (h - GAME_HEIGHT * guiRatio) / 2f;

		// four tabs down the middle of the screen
		float tabHeight = (h - borderWidth * 5f) / 4f;
		for (int i = 0; i < worldMapBasicTabRects.Length; i++)
		{
			worldMapBasicTabRects[i] = new Rect(w * 0.2f, borderWidth + i * (tabHeight + borderWidth), w * 0.6f, tabHeight);
		}

		// the page above a row of three buttons
		float buttonHeight = h * 0.15f;
		float buttonWidth = (w - borderWidth * 4f) / 3f;
		float buttonY = h - borderWidth - buttonHeight;
		imageBookPageRect = new Rect(borderWidth, borderWidth, w - borderWidth * 2f, buttonY - borderWidth * 2f);
		imageBookPreviousPageButtonRect = new Rect(borderWidth, buttonY, buttonWidth, buttonHeight);
		imageBookDonePageButtonRect = new Rect(borderWidth * 2f + buttonWidth, buttonY, buttonWidth, buttonHeight);
		imageBookNextPageButtonRect = new Rect(borderWidth * 3f + buttonWidth * 2f, buttonY, buttonWidth, buttonHeight);
	}

	// game coordinates (0..400 across, 0..300 up) to GUI pixels
	public float getGUIX(float x)
	{
		return guiXOffset + x * guiRatio;
	}

	public float getGUIY(float y)
	{
		return guiYOffset + (GAME_HEIGHT - y) * guiRatio;
	}
}
