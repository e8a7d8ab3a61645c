/*
 * Defines one character's quest chain and dialogue as static data. setupQuestRecords builds five
 * QuestRecord objects in a fixed order, restores each one's opened and completed flags from
 * PlayerPrefs and registers it with QuestLog. GetData runs that setup lazily, only while
 * questRecords is still null, so every RPGNPC it returns shares the same records, saved flags and
 * single QuestLog registration. Quests are referred to by their list position in save keys, in the
 * hard-coded AddQuest calls and through the indexes carried by dialogue buttons, so the list order
 * is part of the saved data. The dialogue is a set of numbered conversation nodes whose buttons
 * lead to other nodes or carry a quest's index, plus groups of random chat lines, and load is
 * called on the finished RPGNPC before it is returned.
 */
using UnityEngine;
using System.Collections.Generic;   // Need this for Lists.

public class RPGNPCKussum
{
	
	/// <summary>
	/// Set by setupQuestRecords and used both as the RPGNPC's name and inside every save key, so
	/// changing the string makes flags saved under the old name stop matching. It stays empty until
	/// setup has run.
	/// </summary>
	protected static string name = string.Empty;
	
	/// <summary>
	/// Null until setupQuestRecords runs, and GetData uses that null as its only test for whether
	/// setup has happened. Each entry's position in the list is its quest number in save keys and
	/// in GetData's AddQuest calls.
	/// </summary>
	protected static List<QuestRecord> questRecords;
	
	/// <summary>
	/// Needs name and questRecords to be set already, which is why setupQuestRecords calls it as
	/// its last step. Each quest's two flags are read as integers and converted with TypeHelper,
	/// falling back to the integer form of false when a key has never been written, so on a fresh
	/// save every quest starts unopened and uncompleted.
	/// </summary>
	protected static void loadQuests()
	{
		for (int a = 0; a < questRecords.Count; a++)
		{
			// Keys follow NPC_<name>_questOpened_<position>, so with the name set in setup the
			// first quest reads NPC_Kusum_questOpened_0 and the fifth NPC_Kusum_questOpened_4.
			// Inserting a quest ahead of existing ones would shift the positions and pair old
			// saved flags with different quests, while appending at the end keeps them aligned.
			questRecords[a].opened = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + name + "_questOpened_"+a, TypeHelper.IntFromBool(false)));
			questRecords[a].completed = TypeHelper.BoolFromInt(PlayerPrefs.GetInt("NPC_" + name + "_questCompleted_"+a, TypeHelper.IntFromBool(false)));
	
			// Registration comes after both flags are restored, so QuestLog is handed records that
			// already carry the saved state.
			QuestLog.AddQuest(questRecords[a]);
		}
	}
	
	
	/// <summary>
	/// Replaces questRecords with a new list on every call, fills it with five quests and then
	/// restores their saved flags. GetData calls it only once. Calling it again from elsewhere
	/// builds fresh QuestRecord objects and passes them to QuestLog.AddQuest a second time. Any
	/// RPGNPC built earlier keeps the old objects.
	/// </summary>
	public static void setupQuestRecords()
	{
		name = "Kusum";
		questRecords = new List<QuestRecord>();
		
		// Each quest's opening and completed conversation nodes are spaced ten apart (0 and 5, 10
		// and 15, up to 40 and 45). The button targets in GetData use numbers in the same ranges,
		// so moving a quest's nodes means updating both places.
		QuestRecord qr = new QuestRecord();
		qr.title = "Com-pwn-ents";
		qr.openingDescription = "Bring 5 ship parts from the City area to Kussum.";
		qr.completedDescription = "Kussum has the parts!\nNow the I.C.D.C\ncan get on the case.";
		qr.openingConversationNode = 0;
		qr.completedConversationNode = 5;
		qr.creditReward = 1000;
		qr.AddRequiredItem("City bandit ship part", 5);
		questRecords.Add(qr);
		
		qr = new QuestRecord();
		qr.title = "Thanks for the memory (stick)";
		qr.openingDescription = "Find the bandit leader's lost memory stick and bring it to Kussum.";
		qr.completedDescription = "You gave the memory stick to Kussum!\nNow the I.C.D.C can use it for their research.\nBecause they're the good guys, right?";
		qr.openingConversationNode = 10;
		qr.completedConversationNode = 15;
		qr.creditReward = 1000;
		// This item name, trailing full stop included, is exactly the string that RPGNPCMaalik
		// passes to AddRewardItem. Keep the two spellings identical when editing either one.
		qr.AddRequiredItem("Bandit Leader's memory stick.", 1);
		questRecords.Add(qr);
		
		qr = new QuestRecord();
		qr.title = "Sharing is Caring";
		qr.openingDescription = "Get Jared's Amazebits City Social shares from him and sell them to Kussum.";
		qr.completedDescription = "Well done! The U.C.D.C. now have control\nover huge amounts of personal data on\nthe City's Citizens! There is\ndefinitely no way they will abuse this power.";
		qr.openingConversationNode = 20;
		qr.completedConversationNode = 25;
		qr.creditReward = 1000;
		qr.AddRequiredItem("ICS Shares", 1);
		questRecords.Add(qr);
		
		qr = new QuestRecord();
		qr.title = "Yo V.I.P.";
		qr.openingDescription = "Get 10 secret passes from the bandits in City Zone 5 and give them to Kusum.";
		qr.completedDescription = "Well done!\nKusum is one step closer to the truth!";
		qr.openingConversationNode = 30;
		qr.completedConversationNode = 35;
		qr.creditReward = 5000;
		qr.AddRequiredItem("High-level Bandit Secret Pass (City Branch)", 10);
		questRecords.Add(qr);
		
		qr = new QuestRecord();
		qr.title = "Private Investigations.";
		qr.openingDescription = "Get 5 secret passes from the bandits in the Ocean, City and Forest areas and give them to Kusum.";
		qr.completedDescription = "Kusum has the passes!\nThere's no going back now.\nWhat will she discover?\nYou'll have to wait till the next game to find out!";
		qr.openingConversationNode = 40;
		qr.completedConversationNode = 45;
		// The last quest pays no credits. Its three AddRequiredItem calls make the record list
		// fifteen items in total, five under each of three names.
		qr.creditReward = 0;
		qr.AddRequiredItem("High-level Bandit Secret Pass (City Branch)", 5);
		qr.AddRequiredItem("High-level Bandit Secret Pass (Ocean Branch)", 5);
		qr.AddRequiredItem("High-level Bandir Secret Pass (Forest Branch)", 5);
		questRecords.Add(qr);
		
		loadQuests();
	}
	
	
	/// <summary>
	/// Builds a new RPGNPC on every call and attaches the same shared QuestRecord objects each
	/// time, running setup first if it has not happened yet. The five AddQuest calls use fixed
	/// positions 0 to 4, so the list built in setupQuestRecords must keep at least five entries or
	/// these List lookups throw.
	/// </summary>
	public static RPGNPC GetData()
	{
		if (questRecords == null)
		{
			setupQuestRecords();
		}
		
		// name is read here, after the null check above has made sure setup has replaced the empty
		// starting value.
		RPGNPC me = new RPGNPC(name, "RPGAssets/Bolly");
		me.AddQuest(questRecords[0]);
		me.AddQuest(questRecords[1]);
		me.AddQuest(questRecords[2]);
		me.AddQuest(questRecords[3]);
		me.AddQuest(questRecords[4]);
		
		
		// Intro conversation.
		ConversationNode node = new ConversationNode();
		// The intro forms a short branch: the two replies lead to node 1 or node 2, both of those
		// lead on to node 3, and node 3 leads to the first quest offer at node 4.
		node.addStatement("Hello, I'm Kussum. How are you?");
		// Each addButton call takes a button slot, its label, a code and a value. In this file,
		// code 0 is paired with another conversation node number, codes 20 and 21 with a quest's
		// index, and code 2 with 0 or 3.
		node.addButton(0, "Great thanks.", 0, 1);
		node.addButton(1, "Meh.", 0, 2);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Pleased to meet you. Have you heard of the Undefeated City Defense Corporation? I work for them.");
		node.addButton(0, "Sounds serious.", 0, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Bored eh? Why's that? Surely you can't be bored of this awesome game? Anyway have you heard of the Undefeated City Defense Corporation?");
		node.addButton(0, "Some defense contractor?", 0, 3);
		me.addConversationNode(node);
		
		
		
		node = new ConversationNode();
		node.addStatement("Well we're working on weapons to help fight off the bandits. But to help in our research we need parts from their ships to help identify weaknesses.");
		node.addButton(0, "Maybe I can help?", 0, 4);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Maybe you can indeed! If you can bring me 5 ship components from the bandit ships in the city area, I'll give you 1000 credits.");
		// Accepting uses code 20 with the first quest's index, and the completion node below uses
		// code 21 with the same index. Every quest offer in this method follows that pairing, and
		// every one refuses with code 2 and value 3.
		node.addButton(0, "Yes", 20, questRecords[0].index);
		node.addButton(1, "No", 2, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Excellent! With these ship parts we'll be rid of those bandits in no time!");
		node.addButton(0, "Nice.", 21, questRecords[0].index);
		me.addConversationNode(node);		
				
		node = new ConversationNode();
		node.addStatement("The skies are teaming with bandits these days, and they control a lot of our industry now. But no-one understands who funded them to get all their weapons.");
		node.addButton(0, "Interesting.", 2, 0);
		// The second argument groups random chat lines. This character uses groups 0 to 5, and
		// each group is added right after the dialogue of the quest at the same list position.
		me.addRandomChatNode(node, 0);
		
		node = new ConversationNode();
		node.addStatement("My boss is really impressed that you're getting us the ship parts!");
		node.addButton(0, "Cool.", 2, 0);
		me.addRandomChatNode(node, 0);
			
		node = new ConversationNode();
		node.addStatement("Undefeated City Defense Corporation are looking to branch out into social networking. We might well just buy up a startup.");
		node.addButton(0, "Good luck with that.", 2, 0);
		me.addRandomChatNode(node, 0);
		
		node = new ConversationNode();
		node.addStatement ("Can you belive how big this city is? It's the size of a small country and the biggest city on the planet.");
		node.addButton(0, "That's mental.", 2, 0);
		me.addRandomChatNode(node, 0);
		
		// Next 2 mission conversation.
		node = new ConversationNode();
		// Second quest's dialogue: the two replies branch to 11 or 12, both reach 13, and 13 leads
		// to the offer at 14, matching that quest's opening node 10 and completion node 15.
		node.addStatement("Hi again. we've really been making progress thanks to those ship parts you brought us.");
		node.addButton(0, "Nice.", 0, 11);
		node.addButton(1, "I don't care.", 0, 12);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("However, we can't work out how some of them work. Our intelligence suggests that a bandit leader lost a memory stick recently with some secret readouts of the parts.");
		node.addButton(0, "Hmmmm.", 0, 13);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("You pilots are so gruff! Well, anyway, we really need to get our hands on a memory stick our spies tell us a bandit leader lost recently.");
		node.addButton(0, "Go on...", 0, 13);
		me.addConversationNode(node);

		node = new ConversationNode();
		node.addStatement("Once we have the memory stick we'll be able to match up the info on there with the salvaged components and really get to work finding weaknesses in their ship designs.");
		node.addButton(0, "Their weakness\nis my bullets.", 0, 14);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Well, anyway, if you can find the bandit leader's memory stick on your travels, we'll give you 1000 credits for it.");
		node.addButton(0, "I'm in", 20, questRecords[1].index);
		node.addButton(1, "No way", 2, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Awesome! You say a student found it? How odd!");
		node.addButton(0, "No problem.", 21, questRecords[1].index);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Have you flown a mission above the city yet? The bandits here have some bizarre looking ships.");
		node.addButton(0, "Yeah.", 2, 0);
		me.addRandomChatNode(node, 1);
		
		node = new ConversationNode();
		node.addStatement("Any joy tracking down that memory stick?");
		node.addButton(0, "I got a few leads.", 2, 0);
		me.addRandomChatNode(node, 1);
		
		node = new ConversationNode();
		node.addStatement("Ever been to Diamond's Bar? It's pretty cool.");
		node.addButton(0, "Not as cool as me.", 2, 0);
		me.addRandomChatNode(node, 1);
		
		node = new ConversationNode();
		node.addStatement("My boss won't shut up about that memory stick! Any closer to finding it?");
		node.addButton(0, "Not long now.", 2, 0);
		me.addRandomChatNode(node, 1);
		
		node = new ConversationNode();
		// Third quest's dialogue: the buttons walk through 21, 22, 23 and 24, matching the opening
		// node 20 and completion node 25 set in setup.
		node.addStatement("Those bandits are continuing to be a real problem. But here at the U.C.D.C. we think we might know a way to cut them down to size.");
		node.addButton(0, "Go on...", 0, 21);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Turns out a lot of these bandits are posting information about themselves on the Amazebits City Social website. But there's also private data they've entered which we can't access... yet!");
		node.addButton(0, "I see.", 0, 22);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("But if we can take over the company we'll have full access to all of their servers. Then we can get all the information we need to route out a good number of these scumbags.");
		node.addButton(0, "Isn't that illegal\nor something?", 0, 23);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Let us worry about that. We nearly have all the shares we need, but some guy called Jared won't sell his shares to us. Something about \"ethical grounds\".");
		node.addButton(0, "What are they?\nA kind of coffee?", 0, 24);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Exactly. So anyway maybe you can persuade him to sell the shares to you instead. Then bring them to us and we'll buy them from you for 1000 credits.");
		node.addButton(0, "Yes", 20, questRecords[2].index);
		node.addButton(1, "No", 2, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("You got hold of the shares! Excellent, now we can gain control of the company and bring some of these scum to justice!");
		node.addButton(0, "Sounds good.", 21, questRecords[2].index);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("The U.C.D.C. is the main supplier of weapons for defense of our City State. A lot of people don't like the arms trade, but someone has to provide the tools we need to defend our values.");
		node.addButton(0, "Right.", 2, 0);
		me.addRandomChatNode(node, 2);
		
		node = new ConversationNode();
		node.addStatement("There's a huge gap between rich and poor in the city. Some people think that's the reason there's so much crime. But the city's successful business figures are an inspiration to me.");
		node.addButton(0, "I see.", 2, 0);
		me.addRandomChatNode(node, 2);
		
		node = new ConversationNode();
		node.addStatement("When I'm not at work I love to play video games. I'd love it if one day someone made a game about me and my adventures!");
		node.addButton(0, "Who would do that?", 2, 0);
		me.addRandomChatNode(node, 2);
		
		node = new ConversationNode();
		node.addStatement("The U.C.D.C. was founded by the merger of two companies, \"Larry's Lethal Implements\" and \"Lisa and Jenny's organic bio weapon reagents\"");
		node.addButton(0, "Interesting.", 2, 0);
		me.addRandomChatNode(node, 2);
		
		// Next 2 missions conversation.
		node = new ConversationNode();
		// Fourth quest's dialogue: the first two buttons lead to 31 and then to 34, the offer for
		// the quest whose nodes are 30 and 35.
		node.addStatement("Thanks to data we obtained from the Amazebits City Social servers, we now know that top-level members of the local branch of the Bandits' gang are usually present in City zone 5.");
		node.addButton(0, "Oh, right.", 0, 31);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("We're looking for mercenary pilots like you to fly in there and bag a few.");
		node.addButton(0, "I see.", 0, 34);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("But if we can take over the company we'll have full access to all of their servers. Then we can get all the information we need to route out a good number of these scumbags.");
		node.addButton(0, "Isn't that illegal or something?", 0, 23);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Let us worry about that. We nearly have all the shares we need, but some guy called Jared won't sell his shares to us. Something about \"ethical grounds\".");
		node.addButton(0, "What are they? A kind of coffee?", 0, 24);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Can you fly into zone 5 and bring down 10 Bandit VIPs? You should be able to grab their VIP passes after you down them. Bring them back to me to prove you got them, and we'll give you 5000 credits.");
		node.addButton(0, "Yes", 20, questRecords[3].index);
		node.addButton(1, "No", 2, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("You get 'em! That was quick! The top brass are impressed!");
		node.addButton(0, "Sure thing.", 21, questRecords[3].index);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		// This is the only random chat line here that uses code 0 with a node target (37) rather
		// than code 2. The conversation node added right after it ends with code 2.
		node.addStatement("The bandit VIPs carry their secret passes to get them into meetings of the inner circle. We're mulling over the idea of stealing passes and going in undercover.");
		node.addButton(0, "Interesting.", 0, 37);
		me.addRandomChatNode(node, 3);
		
		node = new ConversationNode();
		node.addStatement("What am I saying! I shouldn't be telling you all this.");
		node.addButton(0, "I'll keep it close.", 2, 0);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("I'm trying to get work to give me more resources to find out who's funding the bandits, but they're being really evasive about it!");
		node.addButton(0, "Interesting", 2, 0);
		me.addRandomChatNode(node, 3);
		
		node = new ConversationNode();
		node.addStatement("One day I'll be the chief executive of U.C.D.C., then I'll call the shots!");
		node.addButton(0, "Go for it!", 2, 0);
		me.addRandomChatNode(node, 3);
		
		
		// Next 2 missions.
		node = new ConversationNode();
		// Fifth quest's dialogue: the replies branch to 41 or 42, and node 42 returns to 41. Node
		// 41 branches to 43 or 44, so every path ends at 44, where the quest whose nodes are 40
		// and 45 is offered.
		node.addStatement("I'm so glad you're here! I've heard some terrible rumours. Can I confide in you?");
		node.addButton(0, "Of course.", 0, 41);
		node.addButton(1, "Might tell a friend or two.", 0, 42);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Some of us in the U.C.D.C. are starting to suspect that there's a rogue element in the company that's actually supporting the bandits!");
		node.addButton(0, "That's terrible!.", 0, 44);
		node.addButton(1, "I could have told you that.", 0, 43);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Stop messing around, this is important!");
		node.addButton(0, "Sorry.", 0, 41);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Yeah whatever, smarty pants. Listen, I need your help here so take this seriously.");
		node.addButton(0, "What are they? A kind of coffee?", 0, 44);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("We're secretly gathering evidence of the conspiracy. If you can get 5 Bandit VIP passes for each area, I think we might have the evidence to connect them to the company!");
		node.addButton(0, "I'm on it.", 20, questRecords[4].index);
		node.addButton(1, "Get Lost!", 2, 3);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Amazing! You got all the ID cards. It'll take some time to get the rest of the evidence to link these people to the company, but when we do we can clean this place up once and for all! I want you to take this necklace. It's been in my family for years.");
		node.addButton(0, "Wow, thanks!", 21, questRecords[4].index);
		me.addConversationNode(node);
		
		node = new ConversationNode();
		node.addStatement("Sorry I can't pay you for this mission, but you're really helping us. We've got to find out who's corrupting the company!");
		node.addButton(0, "No problem.", 2, 0);
		me.addRandomChatNode(node, 4);
		
		node = new ConversationNode();
		node.addStatement("If anything happens to me, I want you to find my family and give that necklace back to them.");
		node.addButton(0, "I will.", 2, 0);
		me.addRandomChatNode(node, 4);
		
		node = new ConversationNode();
		node.addStatement("It's hard to belive that some of the people I looked up to all these years could be in league with organised crime.");
		node.addButton(0, "Yeah.", 2, 0);
		me.addRandomChatNode(node, 4);
		
		node = new ConversationNode();
		node.addStatement("You've helped me out a lot and I'm really grateful. Hopefully you won't forget me when all this is over!");
		node.addButton(0, "Hey, likewise.", 2, 0);
		me.addRandomChatNode(node, 4);
		
		node = new ConversationNode();
		node.addStatement("My investigation is continuing. No matter how long it takes I'll get to the bottom of this!");
		node.addButton(0, "Keep it up!", 2, 0);
		// Group 5 is one past the last quest position. It is the only group here with a single
		// line.
		me.addRandomChatNode(node, 5);
		
		// load is called only after every quest, conversation node and chat line has been
		// attached, and the RPGNPC is returned right after it.
		me.load ();
		
		return me;
	}
}
