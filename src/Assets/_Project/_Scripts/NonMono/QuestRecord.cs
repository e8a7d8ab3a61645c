using System.Collections.Generic;
using UnityEngine;

public class QuestRecord
{
	public string title = string.Empty;
	public string openingDescription = string.Empty;
	public string completedDescription = string.Empty;
	public int openingConversationNode;
	public int completedConversationNode;
	public int creditReward;
	public bool opened;
	public bool completed;

	// place in the QuestLog
	public int index;

	public List<InventoryItem> rewardItems = new List<InventoryItem>();
	public List<InventoryItem> requiredItems = new List<InventoryItem>();

	// who gives it, and which of theirs it is: the PlayerPrefs keys it is kept under
	public string npcName;
	public int npcQuestNumber;

	public void AddRewardItem(string description, int count)
	{
		rewardItems.Add(new InventoryItem(description, count));
	}

	public void AddRequiredItem(string description, int count)
	{
		requiredItems.Add(new InventoryItem(description, count));
	}

	// the opened and completed flags, under the keys the character classes read
	public void load()
	{
		opened = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + npcName + "_questOpened_" + npcQuestNumber, TypeHelper.IntFromBool(false)));
		completed = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + npcName + "_questCompleted_" + npcQuestNumber, TypeHelper.IntFromBool(false)));
	}

	public void save()
	{
		PlayerPrefs.SetInt("NPC_" + npcName + "_questOpened_" + npcQuestNumber, TypeHelper.IntFromBool(opened));
		PlayerPrefs.SetInt("NPC_" + npcName + "_questCompleted_" + npcQuestNumber, TypeHelper.IntFromBool(completed));
	}

	public bool hasRequiredItems()
	{
		foreach (InventoryItem item in requiredItems)
		{
			if (!Inventory.HasItem(item.description, item.quantity))
			{
				return false;
			}
		}
		return true;
	}
}
