/*
 * Builds the tech startup NPC. It has one quest: deliver 10 Server items for a single ICS Shares
 * reward item and no credits. GetData calls setupQuestRecords on first use. That call restores the
 * quest's saved opened and completed flags from PlayerPrefs and registers it with QuestLog.
 * GetData then builds a new RPGNPC that holds the scripted offer dialogue and the random chat
 * lines.
 */
using UnityEngine;
using System.Collections.Generic;

// Jared - In ACS

public class RPGNPCJared
{
	/// <summary>
	/// The list is static, so every GetData call shares the same quest record objects and their
	/// flags.
	/// </summary>
	protected static List<QuestRecord> questRecords;

	public RPGNPCJared ()
	{

	}

	/// <summary>
	/// Every PlayerPrefs key in loadQuests includes this name, so it must be assigned before
	/// loadQuests and kept stable between sessions.
	/// </summary>
	protected static string name= string.Empty;

	protected static void loadQuests()
	{
		for(int ctr=0;ctr<questRecords.Count;ctr++)
		{
			// For the only quest the key is "NPC_Jared_questCompleted_0". If no key is saved, the
			// default makes the quest read as not completed.
			questRecords[ctr].opened=TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_"+name+"_questOpened_"+ctr.ToString(),TypeHelper.IntFromBool(false)));
			questRecords[ctr].completed=TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_"+name+"_questCompleted_"+ctr.ToString(),TypeHelper.IntFromBool(false)));
			
			QuestLog.AddQuest(questRecords[ctr]);
		}
	}

	public static void setupQuestRecords()
	{
		name="Jared";
		questRecords=new List<QuestRecord>();
		QuestRecord qr= new QuestRecord();
		qr.title="Dinner is Served";
		qr.openingDescription="Bring 10 stolen servers to Jared.";
		qr.completedDescription="Jared got the servers!\nNow his startup can keep connecting\npeople like never before!";
		qr.openingConversationNode=0;
		qr.completedConversationNode=5;
		// With no credit reward, the quest's only payment is the reward item on the next line.
		qr.creditReward=0;
		qr.AddRewardItem("ICS Shares",1);
		qr.AddRequiredItem("Server",10);
		questRecords.Add (qr);
		
		loadQuests();
	}

	public static RPGNPC GetData()
	{
		// The records are built only when the list is null, so later calls do not read PlayerPrefs
		// or register with QuestLog again.
		if(questRecords==null)
		{
			setupQuestRecords();
		}

		RPGNPC npc=new RPGNPC("Jared","RPGAssets/YoungMan");
		npc.AddQuest(questRecords[0]);

		ConversationNode statement=new ConversationNode();
		statement.addStatement("Hey there! I'm Jared.");
		// The greeting has one answer. Node 1 then branches to 3 either directly or through node
		// 2, which also rejoins at 3.
		statement.addButton(0,"Hello.",0,1);		
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("I just started working at Amazebits City Social. We're an exciting tech startup that lets you connect with your friends and family in new and exciting ways!");
		statement.addButton(0,"Wow!",0,3);		
		statement.addButton(1,"Sounds unoriginal.",0,2);		
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("Well, that's where your wrong. It's very original! No-one's ever done anything like this.");
		statement.addButton(0,"Right, whatever.",0,3);
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("Anyway all this hot social action needs lots of servers at our data centre, and we need more! But our investors won't give us any more venture capital till they see a return.");
		statement.addButton(0,"I feel your pain.",0,4);		
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("But we heard those bandits have loads of stolen servers. If you can get 10 servers from them, that should keep us going till we get more investment. I can pay you in shares in our company!");
		// Accepting passes 20 with the quest's index. The hand-in button two nodes later passes 21
		// with the same index.
		statement.addButton(0,"Deal.",20,questRecords[0].index);		
		statement.addButton(1,"Get lost.",2,3);
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("Wow! Technically I guess we shouldn't handle stolen goods, but our mission to connect people socially is so important that it's totally justified!");
		statement.addButton(0,"If you say so.",21,questRecords[0].index);		
		npc.addConversationNode(statement);
		
		statement=new ConversationNode();
		statement.addStatement("Working for a new internet startup is so awesome! We're doing business but also providing people with free, life-changing services!");
		statement.addButton(0,"Yes.",2,0);	
		npc.addRandomChatNode(statement,0);
		
		statement=new ConversationNode();
		statement.addStatement("There's an open-source dress code in our office. We all share clothing. You can't copyright sartorial elegnace!");
		statement.addButton(0,"Right.",2,0);	
		npc.addRandomChatNode(statement,0);
		
		statement=new ConversationNode();
		statement.addStatement("Charging for services on the internet is not on these days. We're about new business models. But the investors don't understand, we need them to give us venture capital until we work out what those business models are.");
		statement.addButton(0,"I see.",2,0);	
		npc.addRandomChatNode(statement,0);
		
		statement=new ConversationNode();
		statement.addStatement("This is definitely the most fashionable area of the city. But I'm original and have my own style. That's why I'm here!");
		statement.addButton(0,"Right. Got it.",2,0);	
		npc.addRandomChatNode(statement,0);
		
		statement=new ConversationNode();
		statement.addStatement("I love working at the cutting edge and I love this City. What's not to like?");
		statement.addButton(0,"Good for you.",2,0);	
		// Group 1 is one past the only quest position. Group 0 holds the other chat lines.
		npc.addRandomChatNode(statement,1);
		
		// Runs once everything has been attached, just before the NPC is returned.
		npc.load();
		return npc;
	}
}
