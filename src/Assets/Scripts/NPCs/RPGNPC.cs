using System;
using System.Collections.Generic;

// A character of the RPG scene: the picture, the conversation (nodes numbered in the order they are added,
// random chats among them) and the quests that steer it.
public class RPGNPC
{
	public string npcName;
	private string textureName;

	// where the picture is drawn
	public float x;
	public float y;

	private List<QuestRecord> quests = new List<QuestRecord>();
	private List<ConversationNode> conversationNodes = new List<ConversationNode>();
	// for each stage (quests completed), the numbers of its random chat nodes
	private List<List<int>> randomChatNodes = new List<List<int>>();
	private int currentConversationNode;
	private static System.Random random = new System.Random();

	// jobs: what the RPG scene reads when a character offers one (none does)
	public int jobCode;
	public int jobReward;
	public string jobActivityString = string.Empty;
	public int jobAvailableNode;
	public int jobUnavailableNode;
	private DateTime lastJobDay = DateTime.MinValue;

	public RPGNPC(string newName, string newTextureName)
	{
		npcName = newName;
		textureName = newTextureName;
		// No nodes exist yet in the constructor, so here reset only places the picture.
		reset();
	}

	public string getTextureName()
	{
		return textureName;
	}

	/// <summary>
	/// Quests are numbered in the order they are added, starting at 0.
	/// </summary>
	public void AddQuest(QuestRecord quest)
	{
		quest.npcName = npcName;
		quest.npcQuestNumber = quests.Count;
		quests.Add(quest);
	}

	public void addConversationNode(ConversationNode node)
	{
		conversationNodes.Add(node);
	}

	/// <summary>
	/// Missing stages are filled with empty lists. The recorded number is the index the node is
	/// about to take: after 6 nodes, this chat becomes node 6.
	/// </summary>
	public void addRandomChatNode(ConversationNode node, int stage)
	{
		while (randomChatNodes.Count <= stage)
		{
			randomChatNodes.Add(new List<int>());
		}
		randomChatNodes[stage].Add(conversationNodes.Count);
		conversationNodes.Add(node);
	}

	/// <summary>
	/// Each visit restarts the node at its first statement.
	/// </summary>
	public void switchToConversationNode(int nodeIndex)
	{
		currentConversationNode = nodeIndex;
		conversationNodes[nodeIndex].currentStatement = 0;
	}

	// The first quest not completed decides: offered, handed in, or a chat for the stage reached.
	public void switchToRandomConversationNode()
	{
		// Stage counts completed quests only up to the first one that is not completed. An opened
		// quest without its items ends the loop at that count, and with every quest done the stage
		// equals the quest count.
		int stage = 0;
		foreach (QuestRecord quest in quests)
		{
			if (quest.completed)
			{
				stage++;
				continue;
			}
			if (!quest.opened)
			{
				switchToConversationNode(quest.openingConversationNode);
				return;
			}
			if (quest.hasRequiredItems())
			{
				switchToConversationNode(quest.completedConversationNode);
				return;
			}
			break;
		}
		// Throws unless a non-empty chat list exists for the stage reached, including the stage
		// after the last quest.
		List<int> chats = randomChatNodes[stage];
		switchToConversationNode(chats[random.Next(chats.Count)]);
	}

	public RPGButtonSet getCurrentButtonSet()
	{
		return conversationNodes[currentConversationNode].buttonSet;
	}

	public string getCurrentSpeechBubbleText()
	{
		ConversationNode node = conversationNodes[currentConversationNode];
		return node.statements[node.currentStatement];
	}

	// off screen to the right, ready to slide in, with every button set hidden
	public void reset()
	{
		x = ScreenFitter.getInstance().rpgNPCHiddenX;
		y = ScreenFitter.getInstance().rpgNPCY;
		foreach (ConversationNode node in conversationNodes)
		{
			node.reset();
		}
	}

	public void load()
	{
		foreach (QuestRecord quest in quests)
		{
			quest.load();
		}
	}

	public void save()
	{
		foreach (QuestRecord quest in quests)
		{
			quest.save();
		}
	}

	public bool isJobAvailable()
	{
		// A job code of 0 means no job. Otherwise there is one job per local calendar day, and the
		// first check passes because lastJobDay starts at MinValue.
		return jobCode != 0 && lastJobDay != DateTime.Today;
	}

	public void registerDoingJobForToday()
	{
		lastJobDay = DateTime.Today;
	}
}
