/*
 * Keeps the game's quests in one static list, moves items and credits when one is completed, and
 * draws the opened ones as a paged tab with Unity's immediate-mode GUI. Init must run first, as it
 * makes the list and loads the textures. AddQuest numbers each quest by its position, which is the
 * argument startQuest and completeQuest take, and Save writes the flags of each quest that has an
 * npcName. OnGUI reads the public buttons, currentButton and selectPressed for highlight and
 * selection, besides mouse clicks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Every character's quests, in the order they were added; the Quests tab of the Quests/Inventory screen.
public class QuestLog
{
	public static List<QuestRecord> quests;
	public static QuestRecord currentQuest;

	public static MenuButtonRecord[] buttons;
	public static int currentButton;
	public static bool selectPressed;
	public static InventoryScreenBehaviour inventoryScreen;

	private static int currentPage;
	/// <summary>
	/// Also sets the button layout the other members use: index 2 is the previous-page button, 3 to
	/// 5 are the quest rows, and 6 is the next-page button.
	/// </summary>
	private static int questsPerPage = 3;
	private static Texture2D tabTextureWhite;
	private static Texture2D tabTextureBlack;
	private static Texture2D previousButtonTexture;
	private static Texture2D nextButtonTexture;

	public static void Init()
	{
		quests = new List<QuestRecord>();
		currentQuest = null;
		currentPage = 0;
		tabTextureWhite = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/WhiteTab")) as Texture2D;
		tabTextureBlack = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/BlackTab")) as Texture2D;
		previousButtonTexture = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/InventoryPreviousBtn")) as Texture2D;
		nextButtonTexture = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/InventoryNextBtn")) as Texture2D;
	}

	public static void AddQuest(QuestRecord record)
	{
		// Set before Add, so it equals the quest's position in quests: the first quest gets 0.
		record.index = quests.Count;
		quests.Add(record);
	}

	public static void startQuest(int questIndex)
	{
		quests[questIndex].opened = true;
		currentQuest = quests[questIndex];
	}

	// hands the required items over for the rewards and credits
	public static void completeQuest(int questIndex)
	{
		QuestRecord quest = quests[questIndex];
		// Precondition: the player holds these items, as QuestRecord.hasRequiredItems tests; this
		// loop removes them without testing.
		foreach (InventoryItem item in quest.requiredItems)
		{
			Inventory.RemoveItem(item.description, item.quantity);
		}
		foreach (InventoryItem item in quest.rewardItems)
		{
			Inventory.AddItem(item.description, item.quantity);
		}
		// Credits are saved at once, but the quest's own flags reach PlayerPrefs only through
		// Save.
		ShopSettings.getInstance().playerMoney += quest.creditReward;
		ShopSettings.getInstance().save();
		// opened is left as it is, so a quest completed without startQuest stays off the tab.
		quest.completed = true;
		currentQuest = quest;
	}

	public static void Save()
	{
		foreach (QuestRecord quest in quests)
		{
			if (quest.npcName != null)
			{
				quest.save();
			}
		}
	}

	private static List<QuestRecord> openedQuests()
	{
		return quests.FindAll(quest => quest.opened);
	}

	private static int totalPages
	{
		// For example, 4 opened quests give Ceiling(4 / 3.0) = 2 pages; none gives 0, which OnGUI
		// shows as "Page 1 of 1".
		get { return (int)Math.Ceiling((double)openedQuests().Count / questsPerPage); }
	}

	// as Inventory's: skips the rows of this page that hold no quest
	public static int CorrectButtonIndex(int suggestedIndex, bool goingUp)
	{
		// shown counts the opened quests from this page on. With 4 opened on currentPage 1, shown
		// is 1: going up from 4 steps to 3, and going down from 3 to 4 jumps to 7, past the
		// next-page button.
		int shown = openedQuests().Count - currentPage * questsPerPage;
		while (suggestedIndex >= questsPerPage && suggestedIndex <= questsPerPage * 2 - 1 && suggestedIndex - questsPerPage >= shown)
		{
			if (!goingUp)
			{
				suggestedIndex = questsPerPage * 2 + 1;
			}
			else if (suggestedIndex == questsPerPage)
			{
				suggestedIndex = 0;
			}
			else
			{
				suggestedIndex--;
			}
		}
		return suggestedIndex;
	}

	public static void OnGUI()
	{
		ScreenFitter fitter = ScreenFitter.getInstance();
		List<QuestRecord> opened = openedQuests();

		GUI.DrawTexture(fitter.inventoryPreviousPageButtonRect, tabTextureBlack);
		GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(fitter.inventoryPreviousPageButtonRect), buttons[questsPerPage - 1].GetCurrentTexture(currentButton));
		GUI.DrawTexture(fitter.inventoryPreviousPageButtonRect, previousButtonTexture);
		// Wraps from page 0 to the last page, or stays at 0 when no quest is open.
		if (GUI.Button(fitter.inventoryPreviousPageButtonRect, string.Empty, GUIStyle.none) || (selectPressed && currentButton == questsPerPage - 1))
		{
			currentPage = currentPage > 0 ? currentPage - 1 : Math.Max(totalPages - 1, 0);
		}

		GUI.DrawTexture(fitter.inventoryNextPageButtonRect, tabTextureBlack);
		GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(fitter.inventoryNextPageButtonRect), buttons[questsPerPage * 2].GetCurrentTexture(currentButton));
		GUI.DrawTexture(fitter.inventoryNextPageButtonRect, nextButtonTexture);
		if (GUI.Button(fitter.inventoryNextPageButtonRect, string.Empty, GUIStyle.none) || (selectPressed && currentButton == questsPerPage * 2))
		{
			// Past the last page it goes back to page 0.
			currentPage = currentPage + 1 < totalPages ? currentPage + 1 : 0;
		}

		// The page buttons run first, so a page change already shows in this frame's rows;
		// currentPage 1 with 4 opened draws only i = 3, in row 0.
		for (int i = currentPage * questsPerPage; i < Math.Min(opened.Count, (currentPage + 1) * questsPerPage); i++)
		{
			int row = i - currentPage * questsPerPage;
			GUI.DrawTexture(fitter.inventoryItemButtonRects[row], tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(fitter.inventoryItemButtonRects[row]), buttons[row + questsPerPage].GetCurrentTexture(currentButton));
			GUI.Label(fitter.inventoryItemButtonRects[row], "\"" + opened[i].title + "\"\n" + opened[i].openingDescription + "\n" + (opened[i].completed ? "COMPLETE" : "NOT COMPLETE"), GlobalStyles.getInstance().normalStyles[GlobalStyles.SMALL_MEDIUM]);
		}

		GUI.DrawTexture(fitter.inventoryItemButtonRects[questsPerPage], tabTextureBlack);
		GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(fitter.inventoryItemButtonRects[questsPerPage]), tabTextureWhite);
		GUI.Label(fitter.inventoryItemButtonRects[questsPerPage], "Page " + (currentPage + 1) + " of " + Math.Max(totalPages, 1), GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
	}
}
