/*
 * Defines a character with a single quest and its dialogue. setupQuestRecords builds the one
 * QuestRecord, restores its saved flags from PlayerPrefs and registers it with QuestLog. GetData
 * lazily runs that setup and then wraps the shared record in a new RPGNPC with its conversation
 * and chat nodes. The quest asks for one item and pays with another item instead of credits.
 */
using UnityEngine;
using System.Collections.Generic;   // Need this for Lists.

public class RPGNPCMaalik : RPGNPCDataBase
{
	
	protected static string name = string.Empty;
	
	protected static List<QuestRecord> questRecords;
	
	protected static void loadQuests()
	{
		// Save keys join the name set in setup with the list position, so this quest's flags live
		// under NPC_Maalik_questOpened_0 and NPC_Maalik_questCompleted_0. Both read as false when
		// they were never saved.
		for (int a = 0; a < questRecords.Count; a++)
		{
			questRecords[a].opened = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + name + "_questOpened_"+a, TypeHelper.IntFromBool(false)));
			questRecords[a].completed = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + name + "_questCompleted_"+a, TypeHelper.IntFromBool(false)));
	
			QuestLog.AddQuest(questRecords[a]);
		}
	}
	
	
	public static void setupQuestRecords()
	{
		name = "Maalik";
		questRecords = new List<QuestRecord>();
		
		QuestRecord qr = new QuestRecord();
		qr.title = "Studying Hard";
		qr.openingDescription = "Bring a bandit ship part from the Ocean area to Maalik.";
		qr.completedDescription = "You got Maalik the parts\nhe needs to ace his finals!";
		qr.openingConversationNode = 0;
		qr.completedConversationNode = 5;
		qr.creditReward = 0;
		// The reward item's name is the same string, trailing full stop included, that
		// RPGNPCKussum requires for its second quest. The two must stay identical.
		qr.AddRewardItem("Bandit Leader's memory stick.", 1);
		qr.AddRequiredItem("Ocean bandit ship part", 1);
		questRecords.Add(qr);
		
		loadQuests();
	}
	
	
	public static RPGNPC GetData()
	{
		// Setup runs only while questRecords is null, so name holds its value before the RPGNPC
		// constructor reads it, and GetData registers the quest with QuestLog only on its first
		// call.
		if (questRecords == null)
		{
			setupQuestRecords();
		}
		
		RPGNPC me = new RPGNPC(name, "RPGAssets/Maalik");
		me.AddQuest(questRecords[0]);
		
		// Intro conversation.
		ConversationNode node = new ConversationNode();
		node.addStatement("Hi, I'm Maalik. I'm studying for my final exams at the moment. When I'm done I'll be able to get a job downtown at one of the tech startups.");
		node.addButton(0, "Sounds like a plan.", 0, 1);
		node.addButton(1, "Downtown is overrated.", 0, 2);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Yeah! Definitely. High pay, and I get to be one of the cools kids on the scene. Is that what cool people still say? I'm out of touch living out here in the sticks.");
		node.addButton(0, "I don't know.", 0, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("You think so? Well, I'd still like to try it out.");
		node.addButton(0, "Well, I tried\nto warn you.", 0, 3);
		me.addConversationNode(node);
		
		// Mission conversation
		node = new ConversationNode();
		node.addStatement("Well, anyway what would really help me is if I had a salvaged part from a one of the bandit ships to study. Specifically from one of the more exotic craft in the ocean area.");
		node.addButton(0, "I see.", 0, 4);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Can you see if you can find one on your travels? I can't pay you but I do have this memory stick from one of the bandits. Someone downtown might have use for it.");
		// The intro leads through node 1 or node 2 to 3, then 4, which is this offer. Refusing
		// uses code 2 with value 3. Accepting and the completion node below use codes 20 and 21
		// with the quest's index.
		node.addButton(0, "Yes", 20, questRecords[0].index);
		node.addButton(1, "No", 2, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("It's the part I needed! Oh boy, my dissertation is gonna be awesome with the analysis I can do on this!");
		node.addButton(0, "Glad to help.", 21, questRecords[0].index);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Before these bandits were everywhere this was such a great place to live. I wonder who is financing them?");
		node.addButton(0, "Beats me.", 2, 0);
		// Chat groups here are 0 and 1, with group 1 added after the quest's dialogue as the one
		// past the single quest position.
		me.addRandomChatNode(node, 0);
		
		node = new ConversationNode();
		node.addStatement("I'm studying hard for my finals. Hopefully soon I'll have a great job in the city!");
		node.addButton(0, "Good luck!", 2, 0);
		me.addRandomChatNode(node, 1);
		
		// load runs last, after the quest and all nodes are attached.
		me.load ();
		
		return me;
	}
}
