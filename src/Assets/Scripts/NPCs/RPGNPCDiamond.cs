/*
 * Builds the bar landlady NPC. She has one fetch quest: 5 Mountain Spirit Liquor for 500 credits.
 * GetData calls setupQuestRecords the first time it runs. That call fills a static quest list,
 * restores each quest's opened and completed flags from PlayerPrefs and registers the quest with
 * QuestLog. GetData then wraps those shared records in a new RPGNPC along with scripted dialogue
 * and random chat lines.
 */
using UnityEngine;
using System.Collections.Generic;

// Diamond - In Diamond's Bar

public class RPGNPCDiamond
{
	/// <summary>
	/// Only setupQuestRecords fills this list. GetData reads position 0, so the list must hold at
	/// least one record.
	/// </summary>
	protected static List<QuestRecord> questRecords;

	public RPGNPCDiamond ()
	{

	}

	/// <summary>
	/// loadQuests builds every PlayerPrefs key from this name, so it has to be set before
	/// loadQuests runs. It must also stay unchanged between sessions, or saved progress will not be
	/// found.
	/// </summary>
	protected static string name= string.Empty;

	protected static void loadQuests()
	{
		for(int ctr=0;ctr<questRecords.Count;ctr++)
		{
			// The key ends in the list position, for example "NPC_Diamond_questOpened_0".
			// Reordering the records would attach saved flags to the wrong quest.
			questRecords[ctr].opened=TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_"+name+"_questOpened_"+ctr.ToString(),TypeHelper.IntFromBool(false)));
			questRecords[ctr].completed=TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_"+name+"_questCompleted_"+ctr.ToString(),TypeHelper.IntFromBool(false)));
			
			QuestLog.AddQuest(questRecords[ctr]);
		}
	}

	/// <summary>
	/// Each call replaces the static list with fresh records and then loads saved flags into them.
	/// </summary>
	public static void setupQuestRecords()
	{
		name="Diamond";
		questRecords=new List<QuestRecord>();
		QuestRecord qr= new QuestRecord();
		qr.title="Liquor-ish";
		qr.openingDescription="Bring 5 bottles of Mountain Spirit Liquor to Diamond.";
		qr.completedDescription="Diamond got the Liquor!\nNow she can ply her dubious trade\na little longer.";
		// These node numbers use the same numbering as the button targets in GetData, which for
		// this NPC run from 0 to 5.
		qr.openingConversationNode=0;
		qr.completedConversationNode=5;
		qr.creditReward=500;
		qr.AddRequiredItem("Mountain Spirit Liquor",5);
		questRecords.Add (qr);
		
		loadQuests();
	}

	public static RPGNPC GetData()
	{
		// The records are built and restored only when the list is still null. Later calls reuse
		// the same objects and do not read PlayerPrefs again.
		if(questRecords==null)
		{
			setupQuestRecords();
		}

		RPGNPC npc=new RPGNPC("Diamond","RPGAssets/Uptowngirl");

		npc.AddQuest(questRecords[0]);


		ConversationNode statement=new ConversationNode();
		statement.addStatement("Hi, I'm Diamond, Landlady of Diamond's Bar, the hottest bar in the city!");
		// When the third argument is 0, the fourth is a node number. Both answers lead on, one
		// through a detour node, and both paths rejoin at node 3.
		statement.addButton(0,"Sounds hot.",0,1);		
		statement.addButton(1,"You would say that.",0,2);
		npc.addConversationNode(statement);
		

		statement=new ConversationNode();
		statement.addStatement("I get them all coming through here and know all the gossip. The punters come from miles around because I get the most exotic liquor from across the world.");
		statement.addButton(0,"Liquor, huh?",0,3);
		npc.addConversationNode(statement);

		statement=new ConversationNode();
		statement.addStatement("Don't get cheeky with me mate! Unless you want to make like Shakespeare and be barred (bard).");
		statement.addButton(0,"Right, whatever.",0,3);
		npc.addConversationNode(statement);
		
		
		statement=new ConversationNode();
		statement.addStatement("Anyway I'm a bit stuck at the moment. Some of my punters come specifically for my special Mountain Spirit. It's a strong and unusual spirit that's not strictly legal.");
		statement.addButton(0,"Not strictly legal?.",0,4);
		npc.addConversationNode(statement);

		
		statement=new ConversationNode();
		statement.addStatement("No. I had a contact in the bandits who got it for me, but he went to jail. I reckon if you're always shooting them down you might come across some though. Can you get some for me?");
		// This node is the only place the quest is accepted. The 20 button carries the record's
		// index instead of a node number, and the 21 button on the next node carries the same
		// index.
		statement.addButton(0,"Sure.",20,questRecords[0].index);	
		statement.addButton(1,"No way.",2,3);
		npc.addConversationNode(statement);

		statement=new ConversationNode();
		statement.addStatement("Awesome! They all want Mountain Spirit when they come in here, especially the high-ups at the I.C.D.C.");
		statement.addButton(0,"Interesting.",21,questRecords[0].index);	
		npc.addConversationNode(statement);

		statement=new ConversationNode();
		statement.addStatement("If you want Mountain Spirit when you come in here, just ask for a legal drink but say you want the \"Special\" version.");
		statement.addButton(0,"Got it.",2,0);	
		// The second argument groups the random chat lines. Group 0 matches the position of the
		// only quest record, and group 1 is one past it.
		npc.addRandomChatNode(statement,0);

		statement=new ConversationNode();
		statement.addStatement("Alcohol is technically a depressant, but people tend to drink it when they're depressed. Strange, huh?");
		statement.addButton(0,"Strange indeed.",2,0);	
		npc.addRandomChatNode(statement,0);

		statement=new ConversationNode();
		statement.addStatement("There's a lot of internet startups round here these days. That's not for me though. I only like to sell things I can touch!");
		statement.addButton(0,"I see.",2,0);	
		npc.addRandomChatNode(statement,0);

		
		statement=new ConversationNode();
		statement.addStatement("Sometimes older guys get really attached to bar staff. They find it easier to open up to someone behind a bar than with someone they live with!");
		statement.addButton(0,"Weird.",2,0);	
		npc.addRandomChatNode(statement,0);

		statement=new ConversationNode();
		statement.addStatement("You really helped me out back there. Drop by for one on the house any time!");
		statement.addButton(0,"Thanks.",2,0);	
		npc.addRandomChatNode(statement,1);

		npc.load();

		return npc;
	}
}
