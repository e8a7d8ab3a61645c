/*
 * Builds the forest furniture maker NPC, which has a chain of three delivery quests. The first two
 * ask for Cedar and then Maple for 500 credits each. The third is a mixed materials order paid
 * only with an Old Key item. setupQuestRecords fills the static quest list, restores each quest's
 * flags from PlayerPrefs and registers it with QuestLog. GetData then wraps those shared records
 * in a new RPGNPC with scripted dialogue blocks and random chat groups. GetData does not build the
 * records itself, so setupQuestRecords has to run first.
 */
using UnityEngine;
using System.Collections.Generic;

// Hajime - In the Forest

public class RPGNPCHajime : RPGNPCDataBase
{
	/// <summary>
	/// Positions 0, 1 and 2 serve twice: as save-key suffixes in loadQuests, and as the quests
	/// GetData attaches, in that order.
	/// </summary>
	protected static List<QuestRecord> questRecords;

	public RPGNPCHajime ()
	{

	}

	/// <summary>
	/// loadQuests builds every save key from this name, so it must be assigned before loadQuests
	/// and kept unchanged between sessions.
	/// </summary>
	protected static string name= string.Empty;
	
	protected static void loadQuests()
	{
		for(int ctr=0;ctr<questRecords.Count;ctr++)
		{
			// For the second quest the key is "NPC_Hajime_questOpened_1". If the key does not
			// exist, the default makes the quest read as not opened.
			questRecords[ctr].opened=TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_"+name+"_questOpened_"+ctr.ToString(),TypeHelper.IntFromBool(false)));
			questRecords[ctr].completed=TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_"+name+"_questCompleted_"+ctr.ToString(),TypeHelper.IntFromBool(false)));
			
			// Every record is registered, whether or not it has been opened yet.
			QuestLog.AddQuest(questRecords[ctr]);
		}
	}

	public static void setupQuestRecords()
	{
		name="Hajime";
		questRecords=new List<QuestRecord>();
		QuestRecord qr= new QuestRecord();
		qr.title="Getting Wood";
		qr.openingDescription="Bring 5 Cedar to Hajime in the Forest area.";
		qr.completedDescription="You supplied the Cedar wood\nand kept Hajime in business!\nWell done!";
		// Each quest owns its own block of node numbers: 0 to 5 for the first, 10 to 15 for the
		// second and 20 to 25 for the third. The button targets in GetData stay inside these
		// blocks.
		qr.openingConversationNode=0;
		qr.completedConversationNode=5;
		qr.creditReward=500;
		qr.AddRequiredItem("Cedar",5);
		questRecords.Add (qr);

		qr= new QuestRecord();
		qr.title="Getting Wood (2)";
		qr.openingDescription="Bring 5 Maple to Hajime in the Forest area.";
		qr.completedDescription="You supplied the Maple wood\nand kept Hajime in business!\nWell done!";
		qr.openingConversationNode=10;
		qr.completedConversationNode=15;
		qr.creditReward=500;
		qr.AddRequiredItem("Maple",5);
		questRecords.Add (qr);

		qr= new QuestRecord();
		qr.title="Luxury Items";
		qr.openingDescription="Bring 5 Maple, 3 diamonds and 4 brass to Hajime in the Forest area.";
		qr.completedDescription="You supplied the materials for Hajime\nto make some classy furniture!\nWell done!";
		qr.openingConversationNode=20;
		qr.completedConversationNode=25;
		// This quest pays no credits. Its only payment is the Old Key reward item added on the
		// next line.
		qr.creditReward=0;
		qr.AddRewardItem("Old Key",1);

		// The dialogue in GetData repeats these amounts as plain text. Changing a count here does
		// not change what the NPC says.
		qr.AddRequiredItem("Mahogany",5);
		qr.AddRequiredItem("Diamonds",3);
		qr.AddRequiredItem("Brass",4);
		questRecords.Add (qr);

		// This runs last, so every record exists before its saved flags are applied.
		loadQuests();
	}

	public static RPGNPC GetData()
	{
		// questRecords is indexed directly. If setupQuestRecords has not built the list yet, the
		// list is null and these lookups fail.
		RPGNPC npc=new RPGNPC("Hajime","RPGAssets/Hajime");

		// Quests are attached in list order, which matches the positions used in their save keys.
		npc.AddQuest(questRecords[0]);
		npc.AddQuest(questRecords[1]);
		npc.AddQuest(questRecords[2]);

		ConversationNode statement=new ConversationNode();
		statement.addStatement("Hi there! You look like one of them mercenary pilots I'm always hearing about. What are you doing out here on the edge of the City?");
		// Both answers branch to a detour node, 1 or 2. Each detour rejoins at node 3, which leads
		// to the offer at node 4.
		statement.addButton(0,"Just passing through.",0,1);		
		statement.addButton(1,"I don't know.",0,2);
		npc.addConversationNode(statement);

		statement=new ConversationNode();
		statement.addStatement("Just passing through eh? Well it turns out I got some work for a pilot like you if you're interested. I heard you freelance pilots take jobs shooting down the bandits and getting their loot from 'em.");
		statement.addButton(0,"That's correct.",0,3);	
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("What do you mean you don't know? Are you trying to disrespect me? I was going to offer you some work!");
		statement.addButton(0,"Sorry, work?",0,3);
		npc.addConversationNode(statement);
		
		
		statement=new ConversationNode();
		statement.addStatement("The bandits have seized control of all the logging operations in the forest and jacked all the prices sky high. I can't afford to buy the cedar wood I need any more for my furniture making business.");
		statement.addButton(0,"I see.",0,4);
		npc.addConversationNode(statement);
		
		
		statement=new ConversationNode();
		statement.addStatement("Can you bring me 5 Cedar Wood? That should keep me going for a while. I can pay you 500 credits.");
		// Accepting the Cedar quest passes 20 with the first record's index. Declining passes 2
		// and 3, the same pair every decline button here uses.
		statement.addButton(0,"Yes",20,questRecords[0].index);	
		statement.addButton(1,"No",2,3);
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("You brought the cedar wood! You've really helped me out! Thanks!");
		// The hand-in line passes 21 with the same index as the accept button, so both point at
		// the first quest.
		statement.addButton(0,"No problem.",21,questRecords[0].index);	
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("Well hey there. Any luck getting hold of that Cedar wood?.");
		statement.addButton(0,"I'm working on it.",2,0);	
		npc.addRandomChatNode(statement,0);
		
		statement=new ConversationNode();
		statement.addStatement("Yep, them bandits are a pain alright. This whole part of the country is overrun with them at the moment.");
		statement.addButton(0,"Yeah I noticed.",2,0);	
		npc.addRandomChatNode(statement,0);

		
		statement=new ConversationNode();
		statement.addStatement("Well hey there. Any luck getting hold of that Cedar wood?.");
		statement.addButton(0,"I'm working on it.",2,0);	
		npc.addRandomChatNode(statement,0);
		
		statement=new ConversationNode();
		statement.addStatement("Yep, them bandits are a pain alright. This whole part of the country is overrun with them at the moment.");
		statement.addButton(0,"Yeah I noticed.",2,0);	
		npc.addRandomChatNode(statement,0);
		

		// QUEST MARKER 2 /////////////////


		statement=new ConversationNode();
		statement.addStatement("Seeing you blast those bandits out of the skies and bring us one step closer to justice has made me feel like a young man again!");
		// The second quest's block follows the same pattern: answers go through 11 or 12, rejoin
		// at 13 and reach the offer at 14.
		statement.addButton(0,"Hey, that's great.",0,11);	
		statement.addButton(1,"What?",0,12);	
		npc.addConversationNode(statement);
		statement=new ConversationNode();
		statement.addStatement("Yes! And I've decided to keep business going here against all odds. But I still need your help.");
		statement.addButton(0,"How so?",0,13);	
		npc.addConversationNode(statement);
		statement=new ConversationNode();
		statement.addStatement("You young people are so dismissive! I was just trying to express my gratitude.");
		statement.addButton(0,"Apologies.",0,13);	
		npc.addConversationNode(statement);
		statement=new ConversationNode();
		statement.addStatement("I've got some new pieces getting added to the range, but I need Maple to get them finished.");
		statement.addButton(0,"Sounds familiar.",0,14);	
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("Can you bring me 5 Maple Wood? Then I can get the new range done. I can pay you 500 credits.");
		// The accept button for list position 1. Its hand-in counterpart follows with 21.
		statement.addButton(0,"Yes",20,questRecords[1].index);	
		statement.addButton(1,"No",2,3);
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("You brought the maple wood! You're the best! Thanks!");
		statement.addButton(0,"No problem.",21,questRecords[1].index);	
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("Yes, I just love to work with maple. You could say I'm always willing and maple!");
		statement.addButton(0,"Ha ha ha.",2,0);	
		// Group 1 holds the chat lines for the second quest record, just as group 0 held the first
		// quest's lines.
		npc.addRandomChatNode(statement,1);
		
		statement=new ConversationNode();
		statement.addStatement("How's the latest task going? Maple any closer to being here?.");
		statement.addButton(0,"Patience is a virtue.",2,0);	
		npc.addRandomChatNode(statement,1);
		
		statement=new ConversationNode();
		statement.addStatement("Have you gone into the city yet? Apparently all the cool kids hang out downtown.");
		statement.addButton(0,"Sounds interesting.",2,0);	
		statement.addButton(1,"It's overrated.",2,0);	
		npc.addRandomChatNode(statement,1);
		
		statement=new ConversationNode();
		statement.addStatement("Maple maple maple! Come on my friend, Shoot them bandits and get that maple!");
		statement.addButton(0,"Geez, OK.",2,0);	
		npc.addRandomChatNode(statement,1);

		// QUEST MARKER 3 /////////////////

		statement=new ConversationNode();
		statement.addStatement("OK, this is it! I'm going all out making boutique furtniture items for the City's rich and famous!");
		// The third block repeats the shape again: 21 or 22, rejoining at 23, with the offer at
		// 24.
		statement.addButton(0,"I'm famous.",0,21);	
		statement.addButton(1,"Sounds epic.",0,22);	
		npc.addConversationNode(statement);
		statement=new ConversationNode();
		statement.addStatement("Heh heh heh... well I'm sure you'll be entitled to a little discount of one of my bedpoke drinks cabinets when I get them into production. But again, I'm a bit short of materials.");
		statement.addButton(0,"Really?",0,23);	
		npc.addConversationNode(statement);
		statement=new ConversationNode();
		statement.addStatement("Epic? That's an understatement. Hajime's Handcrafted furniture is going to be the talk of the town.");
		statement.addButton(0,"You said it.",0,23);	
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		// These amounts are plain text. The counts that count are the required items on the third
		// record.
		statement.addStatement("So I need you to blast the bandits once again and bring me 5 Mahogany, 3 diamonds and 4 brass.");
		statement.addButton(0,"That's a lot.",0,24);	
		npc.addConversationNode(statement);

		statement=new ConversationNode();
		statement.addStatement("Yes. But listen, I can't pay you in cash at the moment. Times are tight. But I've got this old key, and I'm sure it'll prove useful to you on your adventures. Will you do it?");
		// The accept button for the third record. Its reward is the Old Key item rather than
		// credits, as this line tells the player.
		statement.addButton(0,"Yes",20,questRecords[2].index);	
		statement.addButton(1,"No",2,3);
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("You brought it all for me! Oh boy, this is going to really put me on the map!");
		statement.addButton(0,"Don't mention it.",21,questRecords[2].index);	
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("Mahogany is sometimes a contraversial wood because in some parts of the world it's over-harvested.");
		statement.addButton(0,"Interesting.",2,0);	
		npc.addRandomChatNode(statement,2);
		
		statement=new ConversationNode();
		statement.addStatement("Yup, there's some rich clientelle in the City. Business is booming for those without morals!");
		statement.addButton(0,"Hey, that's capitalism.",2,0);	
		npc.addRandomChatNode(statement,2);
		
		statement=new ConversationNode();
		statement.addStatement("If I give you that key you might find you can help someone out with it.");
		statement.addButton(0,"Thanks for the tip.",2,0);	
		npc.addRandomChatNode(statement,2);
		
		statement=new ConversationNode();
		statement.addStatement("Can't wait to get going on these brass fittings! I'm really gonna fit them up good!");
		statement.addButton(0,"Er... OK.",2,0);	
		npc.addRandomChatNode(statement,2);
		
		statement=new ConversationNode();
		statement.addStatement("You've really helped me out! I wonder if anyone else in the City needs your help...");
		statement.addButton(0,"I'll find out.",2,0);	
		// Group 3 is one past the last quest position.
		npc.addRandomChatNode(statement,3);


		// Called after every quest and node has been attached, as the last step before the NPC is
		// returned.
		npc.load();
		
		return npc;
	}
}
