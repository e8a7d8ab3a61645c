/*
 * Works out, from Screen.width and Screen.height, every rectangle and position the game's screens
 * draw at, and maps game coordinates to GUI pixels. getInstance makes one shared instance whose
 * constructor runs updateCalculations once; the rects change only when updateCalculations runs
 * again. updateCalculations sets the outline, border and play-area scale first, then runs the
 * three calculate methods with the border passed as b. All rects are in GUI pixels from the
 * top-left, with b between neighbouring boxes; the worked numbers below use 800 x 600 unless
 * another size is given.
 */
using System;
using UnityEngine;

// Lays out every screen's tabs, buttons and readouts from the screen's size.
// The play area is the game's 400 x 300 field, as large as fits, centred.
public class ScreenFitter
{
	/// <summary>
	/// Made on the first getInstance call, so it is laid out for the screen size at that moment.
	/// </summary>
	private static ScreenFitter instance;

	/// <summary>
	/// The field's size in game units; getGUIX and getGUIY scale it by guiRatio.
	/// </summary>
	public const float GAME_WIDTH = 400f;
	public const float GAME_HEIGHT = 300f;

	/// <summary>
	/// Rounded to whole pixels and never under 1: 4 at 600 pixels high, still 1 at 50.
	/// </summary>
	public float tabOutlineWidth;
	/// <summary>
	/// 2.5% of the height, 15 at 600 pixels high.
	/// </summary>
	public float borderWidth;

	// the play area on screen
	private float guiXOffset;
	private float guiYOffset;
	/// <summary>
	/// GUI pixels per game unit, the smaller of the two fits so the whole field shows.
	/// </summary>
	private float guiRatio;

	// world map: 0 the title tab, then Forest, City and Ocean
	public Rect[] worldMapBasicTabRects = new Rect[4];

	public Rect imageBookPageRect;
	public Rect imageBookPreviousPageButtonRect;
	public Rect imageBookNextPageButtonRect;
	public Rect imageBookDonePageButtonRect;

	// RPG hub: the background, six buttons in two columns of three that slide in from the sides,
	// the character sliding in from the right and the speech bubble dropping in from the top
	public Rect RPGBGRect;
	public float rpgButtonWidth;
	public float rpgButtonHeight;
	/// <summary>
	/// Indices 0 to 2 are the left column from top to bottom, 3 to 5 the right column.
	/// </summary>
	public float[] rpgButtonShowingXs = new float[6];
	public float[] rpgButtonShowingYs = new float[6];
	public float[] rpgButtonHiddenXs = new float[6];
	public float[] rpgButtonHiddenYs = new float[6];
	public float rpgButtonPixelsPerTick;
	public float rpgNPCWidth;
	public float rpgNPCHeight;
	public float rpgNPCShowingX;
	public float rpgNPCHiddenX;
	public float rpgNPCY;
	public float rpgNPCPixelsPerTick;
	public float rpgSpeechBubbleShowingX;
	public float rpgSpeechBubbleShowingY;
	public float rpgSpeechBubbleHiddenY;
	public float rpgSpeechBubbleWidth;
	public float rpgSpeechBubbleHeight;
	public float rpgSpeechBubblePixelsPerTick;
	public float rpgSpeechTextX;
	public float rpgSpeechTextY;
	public float rpgSpeechTextWidth;
	public float rpgSpeechTextHeight;
	public float rpgTipTextX;
	public float rpgTipTextY;
	public float rpgTipTextWidth;
	public float rpgTipTextHeight;
	/// <summary>
	/// In seconds; set once here and not worked out from the screen.
	/// </summary>
	public float rpgScreenFaderTime = 0.5f;
	public float areaCaptionTitleX;
	public float areaCaptionTitleY;
	public float areaCaptionTitleWidth;
	public float areaCaptionTitleHeight;
	public float missionDilemmaTitleX;
	public float missionDilemmaTitleY;
	public float missionDilemmaTitleWidth;
	public float missionDilemmaTitleHeight;

	// quest started or completed
	public float questStatusBoxX;
	public float questStatusBoxY;
	public float questStatusBoxWidth;
	public float questStatusBoxHeight;
	public float questStatusTitleX;
	public float questStatusTitleY;
	public float questStatusTitleWidth;
	public float questStatusTitleHeight;
	public float questStatusBodyX;
	public float questStatusBodyY;
	public float questStatusBodyWidth;
	public float questStatusBodyHeight;
	public float questStatusButtonX;
	public float questStatusButtonY;
	public float questStatusButtonWidth;
	public float questStatusButtonHeight;
	public Rect questStatusSubTitleRect;
	public Rect questStatusLootTipRect;
	public Rect questStatusLootTipImageRect;
	public Rect questStatusLootTipCaptionRect;
	public Rect questCompleteOKRect;
	public Rect questCompleteShareRect;
	public Rect questCompleteShareCaptionRect;
	public Rect questCompleteShareFBIconRect;
	public Rect questCompleteShareTwitterIconRect;

	// quest log, inventory and shop: two tabs on top, three rows between the page buttons, Done, credits and the ad below
	public Rect questTitleButtonRect;
	public Rect inventoryTitleButtonRect;
	/// <summary>
	/// Three item rows, then the page readout at index 3.
	/// </summary>
	public Rect[] inventoryItemButtonRects = new Rect[4];
	public Rect inventoryPreviousPageButtonRect;
	public Rect inventoryNextPageButtonRect;
	public Rect inventoryDoneButtonRect;
	public Rect inventoryCoinsReadoutRect;
	public Rect inventorySaleDilemmaRect;
	public Rect inventorySaleDilemmaTitleRect;
	public Rect inventorySaleDilemmaQuantityRect;
	public Rect inventorySaleDilemmaPreviousRect;
	public Rect inventorySaleDilemmaNextRect;
	public Rect inventorySaleDilemmaYesRect;
	public Rect inventorySaleDilemmaNoRect;
	public Rect inventorySaleDilemmaOKRect;
	public Rect internalAdBox;
	public Rect internalAdBoxImage;
	public Rect internalAdBoxCaption;

	// the action level
	public bool hudIsHorizontal;
	public Rect topHUDRect;
	public Rect leftHUDRect;
	public Rect rightHUDRect;
	public Rect healthBarOuterRect;
	public Rect healthBarInnerRect;
	public Rect scoreReadoutRect;
	public float pauseButtonX;
	public float pauseButtonY;
	public float pauseButtonWidth;
	public float pauseButtonHeight;
	public float pauseButtonLineWidth;
	public float invisiblePauseButtonX;
	public float invisiblePauseButtonY;
	public float invisiblePauseButtonWidth;
	public float invisiblePauseButtonHeight;
	public float risingReadoutX;
	public float risingReadoutY;
	public float risingReadoutShadowX;
	public float risingReadoutShadowY;
	public float risingReadoutWidth;
	public float risingReadoutHeight;

	// the mission's end (and the share options, in the same tabs)
	public Rect missionEndTitleRect;
	public Rect missionEndScoreRect;
	public Rect missionEndCoinsRect;
	public Rect missionEndLootRect;
	public Rect missionEndUnlocksRect;
	public Rect missionEndShareBackRect;
	public Rect missionEndWithUnlocksOKRect;
	public Rect missionEndNoUnlocksOKRect;
	public Rect missionFailedOKRect;
	public Rect missionCompleteScoreCaptionRect;
	public Rect missionCompleteScoreMedalRect;
	public Rect missionCompleteShareButtonRect;
	public Rect missionCompleteShareButtonCaptionRect;
	public Rect missionCompleteFBIconRect;
	public Rect missionCompleteTwitterIconRect;
	public Rect likeOrFollowStatusRect;
	public Rect cancelLikeButtonRect;

	public ScreenFitter()
	{
		updateCalculations();
	}

	/// <summary>
	/// Creates the instance on first use and returns the same one after that.
	/// </summary>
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

		// At 1024 x 600 the ratio is min(2.56, 2) = 2, the field takes 800 x 600 pixels,
		// guiXOffset is (1024 - 800) / 2 = 112 on each side and guiYOffset is 0.
		guiRatio = Math.Min(w / GAME_WIDTH, h / GAME_HEIGHT);
		guiXOffset = (w - GAME_WIDTH * guiRatio) / 2f;
		guiYOffset = (h - GAME_HEIGHT * guiRatio) / 2f;

		// four tabs down the middle of the screen
		float tabHeight = (h - borderWidth * 5f) / 4f;
		// Four tabs share the height left after five borders: (600 - 75) / 4 = 131.25, so tab i
		// starts at 15 + i * 146.25 and the last ends at 585.
		for (int i = 0; i < worldMapBasicTabRects.Length; i++)
		{
			worldMapBasicTabRects[i] = new Rect(w * 0.2f, borderWidth + i * (tabHeight + borderWidth), w * 0.6f, tabHeight);
		}

		// the page above a row of three buttons
		float buttonHeight = h * 0.15f;
		// Three buttons and four borders across: (800 - 60) / 3 ≈ 246.7 wide, in a row at y 495
		// that ends b above the bottom.
		float buttonWidth = (w - borderWidth * 4f) / 3f;
		float buttonY = h - borderWidth - buttonHeight;
		// The page fills from b down to b above the row: 770 x 465.
		imageBookPageRect = new Rect(borderWidth, borderWidth, w - borderWidth * 2f, buttonY - borderWidth * 2f);
		imageBookPreviousPageButtonRect = new Rect(borderWidth, buttonY, buttonWidth, buttonHeight);
		imageBookDonePageButtonRect = new Rect(borderWidth * 2f + buttonWidth, buttonY, buttonWidth, buttonHeight);
		imageBookNextPageButtonRect = new Rect(borderWidth * 3f + buttonWidth * 2f, buttonY, buttonWidth, buttonHeight);

		// These read borderWidth and guiXOffset, so they must run after those are set.
		calculateRPGLayout(w, h, borderWidth);
		calculateLevelLayout(w, h, borderWidth);
		calculateInventoryLayout(w, h, borderWidth);
	}

	private void calculateRPGLayout(float w, float h, float b)
	{
		RPGBGRect = new Rect(0, 0, w, h);

		rpgButtonWidth = w * 0.3f;
		rpgButtonHeight = h * 0.12f;
		// The three rows and their two inner gaps are stacked up from b above the bottom: 600 - 15
		// - 216 - 30 = 339, so rows start at 339, 426 and 513 and the last ends at 585.
		float buttonsTop = h - b - rpgButtonHeight * 3f - b * 2f;
		for (int i = 0; i < 6; i++)
		{
			bool left = i < 3;
			rpgButtonShowingXs[i] = left ? b : w - b - rpgButtonWidth;
			// Hidden one pixel past the edge: -241 on the left, 801 on the right.
			rpgButtonHiddenXs[i] = left ? -rpgButtonWidth - 1f : w + 1f;
			rpgButtonShowingYs[i] = buttonsTop + (i % 3) * (rpgButtonHeight + b);
			// Y stays the same, so buttons slide only sideways, over width + b + 1 on either side
			// (15 - (-241) = 256 and 801 - 545 = 256), the distance the speed below covers in a
			// third of a second.
			rpgButtonHiddenYs[i] = rpgButtonShowingYs[i];
		}
		// a button crosses in a third of a second (10,000,000 ticks a second)
		rpgButtonPixelsPerTick = (rpgButtonWidth + b + 1f) / 3333333f;

		// The character is 85% of the height at a 0.7 aspect, standing on the bottom edge: 357 x
		// 510 at y 90, showing at x 428.
		rpgNPCHeight = h * 0.85f;
		rpgNPCWidth = rpgNPCHeight * 0.7f;
		rpgNPCShowingX = w - b - rpgNPCWidth;
		rpgNPCHiddenX = w + 1f;
		rpgNPCY = h - rpgNPCHeight;
		// Hidden-to-showing distance over a third of a second, as for the buttons: 373 pixels
		// here.
		rpgNPCPixelsPerTick = (rpgNPCHiddenX - rpgNPCShowingX) / 3333333f;

		rpgSpeechBubbleShowingX = b;
		rpgSpeechBubbleShowingY = b;
		// The bubble fills the space left of the character and above the buttons with b on every
		// side: 398 x 309 at (15, 15), hidden at y -310, one pixel above the top.
		rpgSpeechBubbleWidth = rpgNPCShowingX - b * 2f;
		rpgSpeechBubbleHeight = buttonsTop - b * 2f;
		rpgSpeechBubbleHiddenY = -rpgSpeechBubbleHeight - 1f;
		rpgSpeechBubblePixelsPerTick = (rpgSpeechBubbleShowingY - rpgSpeechBubbleHiddenY) / 3333333f;
		// the label is drawn 20 pixels wider and taller than this
		rpgSpeechTextX = rpgSpeechBubbleShowingX + b;
		// The speech text is inset b inside the bubble: at (30, 30), 348 x 259.
		rpgSpeechTextY = rpgSpeechBubbleShowingY + b;
		rpgSpeechTextWidth = rpgSpeechBubbleWidth - b * 2f - 20f;
		rpgSpeechTextHeight = rpgSpeechBubbleHeight - b * 2f - 20f;
		// The tip text uses the whole bubble, with no inset.
		rpgTipTextX = rpgSpeechBubbleShowingX;
		rpgTipTextY = rpgSpeechBubbleShowingY;
		rpgTipTextWidth = rpgSpeechBubbleWidth;
		rpgTipTextHeight = rpgSpeechBubbleHeight;

		areaCaptionTitleX = w * 0.2f;
		areaCaptionTitleY = b;
		areaCaptionTitleWidth = w * 0.6f;
		areaCaptionTitleHeight = h * 0.15f;
		missionDilemmaTitleX = b;
		missionDilemmaTitleY = b;
		missionDilemmaTitleWidth = w - b * 2f;
		// The full width between the borders, as tall as the bubble.
		missionDilemmaTitleHeight = buttonsTop - b * 2f;

		// title, quest name, body, then the loot tip beside OK (started) or Share! beside OK (completed)
		questStatusBoxX = b;
		questStatusBoxY = b;
		questStatusBoxWidth = w - b * 2f;
		questStatusBoxHeight = h - b * 2f;
		// Content sits b inside the box, which is b inside the screen: innerX 30, innerWidth 740.
		float innerX = questStatusBoxX + b;
		float innerWidth = questStatusBoxWidth - b * 2f;
		questStatusTitleX = innerX;
		questStatusTitleY = questStatusBoxY + b;
		questStatusTitleWidth = innerWidth;
		questStatusTitleHeight = h * 0.12f;
		questStatusSubTitleRect = new Rect(innerX, questStatusTitleY + questStatusTitleHeight, innerWidth, h * 0.08f);
		questStatusBodyX = innerX;
		// The body starts under the subtitle, at y 102 + 48 = 150.
		questStatusBodyY = questStatusSubTitleRect.yMax;
		questStatusBodyWidth = innerWidth;
		float bottomRowHeight = h * 0.18f;
		// The bottom row is 18% of the height and ends b above the box's bottom: 108 high at y
		// 462, so the body is 462 - 15 - 150 = 297 high.
		float bottomRowY = questStatusBoxY + questStatusBoxHeight - b - bottomRowHeight;
		questStatusBodyHeight = bottomRowY - b - questStatusBodyY;
		// The loot tip takes 65% of the inner width (481); its square image is inset by b, and the
		// caption runs from b right of the image to b before the tip's edge.
		questStatusLootTipRect = new Rect(innerX, bottomRowY, innerWidth * 0.65f, bottomRowHeight);
		questStatusLootTipImageRect = new Rect(innerX + b, bottomRowY + b, bottomRowHeight - b * 2f, bottomRowHeight - b * 2f);
		questStatusLootTipCaptionRect = new Rect(questStatusLootTipImageRect.xMax + b, bottomRowY, questStatusLootTipRect.xMax - questStatusLootTipImageRect.xMax - b * 2f, bottomRowHeight);
		// The button takes what is left after a gap of b: x 526, 244 wide, ending at the inner
		// right edge 770.
		questStatusButtonX = questStatusLootTipRect.xMax + b;
		questStatusButtonY = bottomRowY;
		questStatusButtonWidth = innerX + innerWidth - questStatusButtonX;
		questStatusButtonHeight = bottomRowHeight;
		// Share! and OK split the inner width around one gap of b: 362.5 each, with OK at 407.5.
		questCompleteShareRect = new Rect(innerX, bottomRowY, (innerWidth - b) / 2f, bottomRowHeight);
		questCompleteOKRect = new Rect(questCompleteShareRect.xMax + b, bottomRowY, (innerWidth - b) / 2f, bottomRowHeight);
		float iconSize = bottomRowHeight - b * 2f;
		questCompleteShareFBIconRect = new Rect(questCompleteShareRect.x + b, bottomRowY + b, iconSize, iconSize);
		// The two icons sit b in from each end of the Share! box, and the caption fills between
		// them, from 123 to 299.5.
		questCompleteShareTwitterIconRect = new Rect(questCompleteShareRect.xMax - b - iconSize, bottomRowY + b, iconSize, iconSize);
		questCompleteShareCaptionRect = new Rect(questCompleteShareFBIconRect.xMax, bottomRowY, questCompleteShareTwitterIconRect.x - questCompleteShareFBIconRect.xMax, bottomRowHeight);

	}

	// the action level: the HUD, the pause button, rising readouts and the mission's end
	private void calculateLevelLayout(float w, float h, float b)
	{
		// a strip across the top on a landscape screen, else a bar down each side
		hudIsHorizontal = w >= h;
		// 4.44% of the height: 26.64 at 600.
		float hudHeight = h * 0.0444f;
		// At least 5% of the width, widened to cover the margin beside the play area: at 1024 x
		// 600, max(112, 51.2) = 112.
		float sideWidth = Math.Max(guiXOffset, w * 0.05f);
		topHUDRect = new Rect(0, 0, w, hudHeight);
		leftHUDRect = new Rect(0, 0, sideWidth, h);
		rightHUDRect = new Rect(w - sideWidth, 0, sideWidth, h);
		if (hudIsHorizontal)
		{
			// A fifth of the width, across the middle 60% of the strip's height.
			healthBarOuterRect = new Rect(b, hudHeight * 0.2f, w * 0.2f, hudHeight * 0.6f);
		}
		else
		{
			// Centred in the right bar, 40% of its width and b from top and bottom: at 600 x 800
			// the bar is 30 wide, so this is 12 x 760 at x 579.
			healthBarOuterRect = new Rect(rightHUDRect.x + sideWidth * 0.3f, b, sideWidth * 0.4f, h - b * 2f);
		}
		// Inset one pixel on every side of the outer rect.
		healthBarInnerRect = new Rect(healthBarOuterRect.x + 1f, healthBarOuterRect.y + 1f, healthBarOuterRect.width - 2f, healthBarOuterRect.height - 2f);
		// drawn turned a quarter round (0, h): lands on the left bar
		scoreReadoutRect = new Rect(-h, h - sideWidth, h, sideWidth);

		// A square 8% of the height, b from the right edge and b below the HUD strip: 48 at (737,
		// 41.64), its lines a seventh of its width.
		pauseButtonHeight = h * 0.08f;
		pauseButtonWidth = pauseButtonHeight;
		pauseButtonLineWidth = pauseButtonWidth / 7f;
		pauseButtonX = w - b - pauseButtonWidth;
		pauseButtonY = hudHeight + b;
		invisiblePauseButtonWidth = pauseButtonWidth * 2f;
		invisiblePauseButtonHeight = pauseButtonHeight * 2f;
		// The touch area is twice the button's size, reaches the right edge and starts half a
		// button higher, so it covers the drawn button: 96 x 96 at (704, 17.64).
		invisiblePauseButtonX = w - invisiblePauseButtonWidth;
		invisiblePauseButtonY = pauseButtonY - pauseButtonHeight / 2f;

		// centred on the point it rises from, the shadow a pixel down and right
		risingReadoutWidth = h * 0.4f;
		risingReadoutHeight = h * 0.1f;
		// These hold half the box's size (120 and 30 at 600 high), the offsets that centre it on
		// the point.
		risingReadoutX = risingReadoutWidth / 2f;
		risingReadoutY = risingReadoutHeight / 2f;
		risingReadoutShadowX = risingReadoutX - 1f;
		risingReadoutShadowY = risingReadoutY - 1f;

		// the title, then two columns of three rows
		float titleHeight = h * 0.15f;
		// Two columns and three borders across, and three rows below the title with three borders:
		// columns 377.5 wide, rows 145 high at y 120, 280 and 440.
		float columnWidth = (w - b * 3f) / 2f;
		float rowsY = b * 2f + titleHeight;
		float rowHeight = (h - rowsY - b * 3f) / 3f;
		float leftX = b;
		float rightX = b * 2f + columnWidth;
		missionEndTitleRect = new Rect(w * 0.2f, b, w * 0.6f, titleHeight);
		missionEndScoreRect = new Rect(leftX, rowsY, columnWidth, rowHeight);
		missionCompleteShareButtonRect = new Rect(rightX, rowsY, columnWidth, rowHeight);
		missionEndCoinsRect = new Rect(leftX, rowsY + rowHeight + b, columnWidth, rowHeight);
		missionEndLootRect = new Rect(rightX, rowsY + rowHeight + b, columnWidth, rowHeight);
		missionEndUnlocksRect = new Rect(leftX, rowsY + (rowHeight + b) * 2f, columnWidth, rowHeight);
		// These share a rect with another field, so changing one moves both: Back sits where the
		// unlocks row was, and a failed mission's OK is the centred OK.
		missionEndShareBackRect = missionEndUnlocksRect;
		missionEndWithUnlocksOKRect = new Rect(rightX, rowsY + (rowHeight + b) * 2f, columnWidth, rowHeight);
		// Centred at half the width: (200, 440, 400, 145).
		missionEndNoUnlocksOKRect = new Rect(w / 4f, rowsY + (rowHeight + b) * 2f, w / 2f, rowHeight);
		missionFailedOKRect = missionEndNoUnlocksOKRect;
		// The medal and both icons are squares b inside the row, 115 here; the score caption runs
		// from the column's left edge to the medal.
		float medalSize = rowHeight - b * 2f;
		missionCompleteScoreMedalRect = new Rect(missionEndScoreRect.xMax - b - medalSize, rowsY + b, medalSize, medalSize);
		missionCompleteScoreCaptionRect = new Rect(leftX, rowsY, missionCompleteScoreMedalRect.x - leftX, rowHeight);
		missionCompleteFBIconRect = new Rect(rightX + b, rowsY + b, medalSize, medalSize);
		missionCompleteTwitterIconRect = new Rect(missionCompleteShareButtonRect.xMax - b - medalSize, rowsY + b, medalSize, medalSize);
		missionCompleteShareButtonCaptionRect = new Rect(missionCompleteFBIconRect.xMax, rowsY, missionCompleteTwitterIconRect.x - missionCompleteFBIconRect.xMax, rowHeight);
		likeOrFollowStatusRect = new Rect(w * 0.1f, h * 0.2f, w * 0.8f, h * 0.35f);
		cancelLikeButtonRect = new Rect(w * 0.3f, h * 0.6f, w * 0.4f, titleHeight);
	}

	private void calculateInventoryLayout(float w, float h, float b)
	{
		// Two tabs and three borders across, 12% of the height: 377.5 x 72.
		float tabWidth = (w - b * 3f) / 2f;
		float tabHeight = h * 0.12f;
		questTitleButtonRect = new Rect(b, b, tabWidth, tabHeight);
		inventoryTitleButtonRect = new Rect(b * 2f + tabWidth, b, tabWidth, tabHeight);

		float sideWidth = w * 0.1f;
		float rowHeight = h * 0.14f;
		float rowsY = b * 2f + tabHeight;
		// Rows sit between the page buttons, each a tenth of the width with b on either side: x
		// 110, 580 wide, at y 102, 201 and 300.
		float rowsX = b * 2f + sideWidth;
		float rowWidth = w - b * 4f - sideWidth * 2f;
		for (int i = 0; i < 3; i++)
		{
			inventoryItemButtonRects[i] = new Rect(rowsX, rowsY + i * (rowHeight + b), rowWidth, rowHeight);
		}
		// the page readout under the rows
		inventoryItemButtonRects[3] = new Rect(rowsX, rowsY + 3 * (rowHeight + b), rowWidth, rowHeight * 0.6f);
		// The page buttons span all three rows and their two gaps: 282 high.
		inventoryPreviousPageButtonRect = new Rect(b, rowsY, sideWidth, rowHeight * 3f + b * 2f);
		inventoryNextPageButtonRect = new Rect(w - b - sideWidth, rowsY, sideWidth, rowHeight * 3f + b * 2f);

		float bottomY = h - b - tabHeight;
		float bottomWidth = w - b * 4f;
		// The bottom row splits the width less four borders 1 : 1 : 2 among Done, the coins
		// readout and the ad: 185, 185 and 370 wide at y 513.
		inventoryDoneButtonRect = new Rect(b, bottomY, bottomWidth * 0.25f, tabHeight);
		inventoryCoinsReadoutRect = new Rect(inventoryDoneButtonRect.xMax + b, bottomY, bottomWidth * 0.25f, tabHeight);
		internalAdBox = new Rect(inventoryCoinsReadoutRect.xMax + b, bottomY, bottomWidth * 0.5f, tabHeight);
		// The ad image is a square b smaller than the row, half a border down, and the caption
		// fills the rest of the box.
		internalAdBoxImage = new Rect(internalAdBox.x + b, bottomY + b / 2f, tabHeight - b, tabHeight - b);
		internalAdBoxCaption = new Rect(internalAdBoxImage.xMax, bottomY, internalAdBox.xMax - internalAdBoxImage.xMax, tabHeight);

		// selling: the question, the quantity between its arrows, then Sell and Don't Sell (or OK)
		Rect box = new Rect(b, rowsY, w - b * 2f, inventoryItemButtonRects[3].yMax - rowsY);
		// The box covers the page buttons, rows and page readout: (15, 102, 770, 347.4).
		inventorySaleDilemmaRect = box;
		inventorySaleDilemmaTitleRect = new Rect(box.x, box.y + b, box.width, rowHeight);
		float quantityY = inventorySaleDilemmaTitleRect.yMax + b;
		inventorySaleDilemmaPreviousRect = new Rect(box.x + b, quantityY, sideWidth, rowHeight);
		inventorySaleDilemmaNextRect = new Rect(box.xMax - b - sideWidth, quantityY, sideWidth, rowHeight);
		// The quantity fills the space between the arrows with b on either side: 550 wide at x
		// 125.
		inventorySaleDilemmaQuantityRect = new Rect(inventorySaleDilemmaPreviousRect.xMax + b, quantityY, inventorySaleDilemmaNextRect.x - inventorySaleDilemmaPreviousRect.xMax - b * 2f, rowHeight);
		// Answers sit b above the box's bottom, at y 350.4; Yes and No split the width around
		// three borders, 362.5 each, and OK is centred at half the box's width.
		float answerY = box.yMax - b - rowHeight;
		float answerWidth = (box.width - b * 3f) / 2f;
		inventorySaleDilemmaYesRect = new Rect(box.x + b, answerY, answerWidth, rowHeight);
		inventorySaleDilemmaNoRect = new Rect(inventorySaleDilemmaYesRect.xMax + b, answerY, answerWidth, rowHeight);
		inventorySaleDilemmaOKRect = new Rect(box.x + box.width / 4f, answerY, box.width / 2f, rowHeight);
	}

	// game coordinates (0..400 across, 0..300 up) to GUI pixels
	public float getGUIX(float x)
	{
		// At 1024 x 600, x 0 maps to 112 and x 400 to 912.
		return guiXOffset + x * guiRatio;
	}

	public float getGUIY(float y)
	{
		// Flips the axis, since GUI y grows downward: y 300 gives guiYOffset, the field's top, and
		// y 0 its bottom; at 800 x 600, y 50 gives 500.
		return guiYOffset + (GAME_HEIGHT - y) * guiRatio;
	}
}
