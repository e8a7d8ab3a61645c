using UnityEngine;
using System.Collections.Generic;   // Need this for Lists.

public class RPGNPCBlake : RPGNPCDataBase
{
	
	protected static string name = string.Empty;
	
	protected static List<QuestRecord> questRecords;
	
	protected static void loadQuests()
	{
		for (int a = 0; a < questRecords.Count; a++)
		{
			questRecords[a].opened = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + name + "_questOpened_"+a, TypeHelper.IntFromBool(false)));
			questRecords[a].completed = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + name + "_questCompleted_"+a, TypeHelper.IntFromBool(false)));
	
			QuestLog.AddQuest(questRecords[a]);
		}
	}
	
	
	// Blake has no quest to give.
	public static void setupQuestRecords()
	{
		name = "Blake";
		questRecords = new List<QuestRecord>();
		
		loadQuests();
	}
	
	
	public static RPGNPC GetData()
	{
		if (questRecords == null)
		{
			setupQuestRecords();
		}
		
		RPGNPC me = new RPGNPC(name, "RPGAssets/Blake");
		
		ConversationNode node = new ConversationNode();
		node.addStatement("Name's Blake. I fix the boats down here, when the bandits leave us any boats to fix.");
		node.addButton(0, "See you around.", 2, 0);
		me.addRandomChatNode(node, 0);
		
		me.load ();
		
		return me;
	}
}
