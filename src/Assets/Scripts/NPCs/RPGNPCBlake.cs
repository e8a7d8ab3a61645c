/*
 * Builds Blake afresh on each call; the static name is set only on the first call, while
 * questRecords is still null.
 */
using UnityEngine;
using System.Collections.Generic;   // Need this for Lists.

// Blake - at the Waterfront. He has no quest to give.
public class RPGNPCBlake : RPGNPCDataBase
{
	
	protected static string name = string.Empty;
	
	protected static List<QuestRecord> questRecords;
	
	
	public static void setupQuestRecords()
	{
		name = "Blake";
		questRecords = new List<QuestRecord>();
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
		// Blake gets no quest, so switchToRandomConversationNode stays at stage 0 and always picks
		// this one node.
		me.addRandomChatNode(node, 0);
		
		me.load ();
		
		return me;
	}
}
