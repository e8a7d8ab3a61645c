/*
 * Defines a character with two item-delivery quests and their dialogue. setupQuestRecords builds
 * both QuestRecord objects in a fixed order, restores their opened and completed flags from
 * PlayerPrefs under keys built from the name and list position, and registers them with QuestLog.
 * GetData runs that setup only while questRecords is null, then wraps the shared records in a new
 * RPGNPC. The dialogue uses conversation nodes numbered from each quest's opening node, buttons
 * that carry either a node number or a quest index, and random chat lines in groups 0 to 2.
 */
using UnityEngine;
using System.Collections.Generic;   // Need this for Lists.

public class RPGNPCMary
{
	
	/// <summary>
	/// Set by setup and built into each save key, for example NPC_Mary_questCompleted_1 for the
	/// second quest, so renaming it leaves earlier saved flags under keys that no longer match.
	/// </summary>
	protected static string name = string.Empty;
	
	protected static List<QuestRecord> questRecords;
	
	/// <summary>
	/// Relies on setupQuestRecords having set name and filled questRecords first. Each quest's two
	/// flags default to false for keys never saved, and each record is handed to QuestLog only
	/// after its flags are restored.
	/// </summary>
	protected static void loadQuests()
	{
		for (int a = 0; a < questRecords.Count; a++)
		{
			questRecords[a].opened = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + name + "_questOpened_"+a, TypeHelper.IntFromBool(false)));
			questRecords[a].completed = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + name + "_questCompleted_"+a, TypeHelper.IntFromBool(false)));
	
			QuestLog.AddQuest(questRecords[a]);
		}
	}
	
	
	public static void setupQuestRecords()
	{
		name = "Mary";
		questRecords = new List<QuestRecord>();
		
		// The first quest uses nodes 0 and 5 and the second uses 10 and 15. The button targets in
		// GetData follow these ranges, and the two AddQuest calls there need the list to keep at
		// least two entries.
		QuestRecord qr = new QuestRecord();
		qr.title = "Oil See You Later";
		qr.openingDescription = "Bring 5 drums of oil to Mary.";
		qr.completedDescription = "Mary got the oil!\nTry your best to resist\nattempts at crude humour!";
		qr.openingConversationNode = 0;
		qr.completedConversationNode = 5;
		qr.creditReward = 1000;
		qr.AddRequiredItem("Oil Drum", 5);
		questRecords.Add(qr);
		
		qr = new QuestRecord();
		qr.title = "Totally Ore-some";
		qr.openingDescription = "Bring 10 Coltan to Mary.";
		qr.completedDescription = "Mary got the Coltan!\nWhat electronic devices will be made with it?\nThis is certainly a Coltan-talising prospect.";
		qr.openingConversationNode = 10;
		qr.completedConversationNode = 15;
		qr.creditReward = 1000;
		qr.AddRequiredItem("Coltan", 10);
		questRecords.Add(qr);
		
		loadQuests();
	}
	
	
	public static RPGNPC GetData()
	{
		if (questRecords == null)
		{
			setupQuestRecords();
		}
		
		RPGNPC me = new RPGNPC(name, "RPGAssets/ActionGirl");
		me.AddQuest(questRecords[0]);
		me.AddQuest(questRecords[1]);
		
		// Intro conversation.
		ConversationNode node = new ConversationNode();
		// The intro goes from 0 to 1. Node 1 reaches 3 directly or through node 2, and node 3
		// leads to the first offer at 4.
		node.addStatement("I'm Mary. I run the docks. Nothing happens around here without going through me.");
		node.addButton(0, "Nice to meet you.", 0, 1);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("All of the businesses who use the docks have been badly affected since the bandits arrived on the scene. They raid incoming cargo ships and have commandeered our offshore oil drilling operations too.");
		node.addButton(0, "That makes me angry.", 0, 3);
		node.addButton(1, "Get to the point.", 0, 2);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Don't take that tone with me! I'll make you sorry you even stepped into this harbour!");
		node.addButton(0, "OK, Sorry.", 0, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement ("Yeah, it makes me angry too! So now we're hiring mercenary pilots to fly out over the sea and take back the stolen goods from the bandits.");
		node.addButton(0, "I could help with that.", 0, 4);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement ("So you're a pilot too eh? OK, let's start with something that isn't too taxing. Bring me 5 drums of oil and we'll pay 1000 credits.");
		// Accepting uses code 20 and the completion node below uses code 21, both with the first
		// quest's index. Refusing uses code 2 with value 3.
		node.addButton(0, "Yes.", 20, questRecords[0].index);
		node.addButton(1, "No.", 2, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Hmmm... not bad. Keep this up and you might start to impress me.");
		node.addButton(0, "Uh-huh.", 21, questRecords[0].index);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("All this piracy on the high seas and now in the air is a disgrace. If people want to make money they should do it in a moral and ethical way like the businesses of this City.");
		// This chat line uses code 0 with target 7, the pairing used elsewhere to move between
		// conversation nodes. The conversation node added straight after it ends with code 2.
		node.addButton(0, "Why, what do they do?", 0, 7);
		me.addRandomChatNode(node, 0);
		
		node = new ConversationNode();
		node.addStatement("Well, for example the Rubberyshoe City Athletic Wear company imports sportswear that is made by exploited workers in unsafe factories overseas. See, that's much more ethical than stealing!");
		node.addButton(0, "Right.", 2, 0);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("You know, I'm not this stern after hours. We should head downtown and have a drink sometime. I'm quite the party animal.");
		node.addButton(0, "Bit busy at the moment.", 2, 0);
		me.addRandomChatNode(node, 0);
		
		node = new ConversationNode();
		node.addStatement("When I retire, I'd like to buy a yacht and have parties here in the harbour!");
		node.addButton(0, "Sounds like a plan.", 2, 0);
		me.addRandomChatNode(node, 0);		
		
		
		node = new ConversationNode();
		// Second quest's dialogue: from 11 it reaches 13 directly or through 12, then 14, where
		// the quest is offered. Unlike the first offer, refusing here uses code 2 with value 13.
		node.addStatement("So we've got some more goods that the bandits are holding us to ransom over. I think you should be able to help us bring them back.");
		node.addButton(0, "I'll see what I can do.", 0, 11);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Have you heard of Coltan? It's an ore that's essential in making modern electronic products.");
		node.addButton(0, "I heard of it.", 0, 13);
		node.addButton(1, "Ore is a bore.", 0, 12);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Knowledge is power in the modern world. If you could grasp that basic fact you might be able to get on in life.");
		node.addButton(0, "OK.", 0, 13);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("We had a shipment of it coming in and the bandits in zone 2 have stormed the ship! They're flying batches of coltan away as we speak in their stupid little flying machines.");
		node.addButton(0, "I could help with that.", 0, 14);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("If you can bring me 10 batches of coltan ore I'll give you 1000 credits.");
		node.addButton(0, "Yes.", 20, questRecords[1].index);
		node.addButton(1, "No.", 2, 13);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("You've retrived the Coltan! excellent work. It's odd really, it's not normally a substance you'd associate with conflict.");
		node.addButton(0, "Uh-huh.", 21, questRecords[1].index);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Coltan is used in hi-tech manufacturing all over the place these days. You probably own at least one device that contains it's by-products.");
		// Another group 1 chat line that uses code 0 with a node target, 17, instead of code 2.
		node.addButton(0, "Interesting", 0, 17);
		me.addRandomChatNode(node, 1);
		
		node = new ConversationNode();
		node.addStatement("I love to be by the water and smell the salty sea-air!");
		node.addButton(0, "Me too!", 2, 0);
		me.addRandomChatNode(node, 1);
		
		node = new ConversationNode();
		node.addStatement("What do you call a man with a Seagull on his head? Cliff!!!!");
		node.addButton(0, "That's so old.", 2, 0);
		me.addRandomChatNode(node, 1);
		
		node = new ConversationNode();
		node.addStatement("I'd love to meet the leader of these bandits. Let me tell you, I'd give him a piece of my mind!");
		node.addButton(0, "I don't doubt it.", 2, 0);
		me.addRandomChatNode(node, 1);
		
		node = new ConversationNode();
		node.addStatement("I work hard every day. If a job's worth doing, it's worth doing well!");
		node.addButton(0, "You said it.", 2, 2);
		// Group 2 follows both quests and holds a single line.
		me.addRandomChatNode(node, 2);
		
		// load runs only after both quests and every node and chat line have been attached.
		me.load ();
		
		return me;
	}
}
