/*
 * Checks the hub's rules straight against the game's static data, without going through the
 * screens. The tests read mission loot lists and draw loot picks. They run one quest hand-over
 * through QuestLog and Inventory, set quest flags by hand to move a character's talk from stage to
 * stage, follow reply buttons through a conversation, and probe how quest-log rows are skipped.
 * QuestLog.quests, Inventory and PlayerPrefs are changed in place, so each test depends on the
 * fresh load its constructor makes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the hub rests on: loot tables, quest hand-over, the stage a character has reached, row skipping.
public class HubRulesTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this load runs again before each Fact and
	/// undoes the previous test's changes.
	/// </summary>
	public HubRulesTests()
	{
		Load("warning scene"); // the game's data, as at start
	}

	[Fact]
	public void EachMissionListsItsLootAndSacksHoldOnlyThat()
	{
		// Loot lists join item names with newlines; forest zone 0 has exactly these five items.
		Assert.Equal("Cedar\nMaple\nMahogany\nRubber Sap\nBrass", MissionDataManager.GetLootListForMission(ScoreKeeper.FOREST_THEME, 0));
		// The forest's zone 4 list ends with the forest bandits' pass, added after a newline.
		Assert.EndsWith("\n" + InventoryDictionary.FOREST_BANDITS_SECRET_PASS, MissionDataManager.GetLootListForMission(ScoreKeeper.FOREST_THEME, 4));
		Assert.EndsWith("\nBrass\n" + InventoryDictionary.CITY_BANDITS_SECRET_PASS, MissionDataManager.GetLootListForMission(ScoreKeeper.CITY_THEME, 4));
		Assert.Equal("Ocean bandit ship part\nOil Drum\nDiamonds\nColtan", MissionDataManager.GetLootListForMission(ScoreKeeper.SEA_THEME, 1));
		// Coltan is loot in sea zone 1 but not in zone 2.
		Assert.DoesNotContain("Coltan", MissionDataManager.GetLootListForMission(ScoreKeeper.SEA_THEME, 2));
		Assert.Equal("Manganese\nOld style battery", MissionDataManager.GetLootListForMission(ScoreKeeper.TUNDRA_THEME, 3));
		// GetLootChoice draws from the mission started here, so this call has to come before the
		// picks.
		MissionDataManager.StartMission(ScoreKeeper.SEA_THEME, 1);
		string[] loot = MissionDataManager.GetLootListForMission(ScoreKeeper.SEA_THEME, 1).Split('\n');
		string[] picks = Enumerable.Range(0, 200).Select(i => MissionDataManager.GetLootChoice()).ToArray();
		Assert.All(picks, pick => Assert.Contains(pick, loot));
		// Every listed item turns up at least once. With four items and 200 draws, an even pick
		// would miss one with a chance of about (3/4)^200.
		Assert.Equal(loot.Length, picks.Distinct().Count());
	}

	[Fact]
	public void CompletingAQuestSwapsTheRequiredItemsForTheRewards()
	{
		new RPGNPCData().getNPCByName("Jared"); // as the RPG scene makes every character
		QuestRecord jared = QuestLog.quests.Single(q => q.title == "Dinner is Served");
		// Adding 12 Server and being left with 2 after completion shows that the hand-over takes
		// 10 Server, gives one ICS Shares and pays no credits.
		Inventory.AddItem("Server", 12);
		QuestLog.startQuest(jared.index);
		QuestLog.completeQuest(jared.index);
		Assert.Same(jared, QuestLog.currentQuest);
		Assert.Equal(2, Inventory.GetQuantityOfItem("Server"));
		Assert.Equal(1, Inventory.GetQuantityOfItem("ICS Shares"));
		Assert.Equal(0, ShopSettings.getInstance().playerMoney);
		// Save stores progress under NPC_<name>_questCompleted_<index> keys; Kusum's first quest,
		// never opened, stays 0.
		QuestLog.Save();
		Assert.Equal(1, PlayerPrefs.GetInt("NPC_Jared_questCompleted_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("NPC_Kusum_questOpened_0"));
	}

	[Fact]
	public void ACharacterTalksAboutTheStageReached()
	{
		RPGNPC hajime = new RPGNPCData().getNPCByName("Hajime");
		hajime.switchToRandomConversationNode();
		Assert.StartsWith("Hi there!", hajime.getCurrentSpeechBubbleText());
		// Marking Hajime's first two quests opened and completed, and opening Luxury Items, puts
		// him at the stage whose lines begin as in stage2.
		foreach (QuestRecord quest in QuestLog.quests.Where(q => q.npcName == "Hajime").Take(2)) quest.opened = quest.completed = true;
		QuestLog.quests.Single(q => q.title == "Luxury Items").opened = true;
		string[] stage2 = { "Mahogany is", "Yup, there's", "If I give you", "Can't wait" };
		// Twenty random picks must each begin with a stage-2 opening.
		for (int i = 0; i < 20; i++)
		{
			hajime.switchToRandomConversationNode();
			Assert.Contains(stage2, s => hajime.getCurrentSpeechBubbleText().StartsWith(s));
		}
		// Holding 5 each of these three items changes his line to the hand-over one, even though
		// the quest is still open.
		foreach (string item in new[] { "Mahogany", "Diamonds", "Brass" }) Inventory.AddItem(item, 5);
		hajime.switchToRandomConversationNode();
		Assert.StartsWith("You brought it all", hajime.getCurrentSpeechBubbleText());
		QuestLog.quests.Single(q => q.title == "Luxury Items").completed = true;
		hajime.switchToRandomConversationNode();
		Assert.StartsWith("You've really helped me out!", hajime.getCurrentSpeechBubbleText());
		hajime.save();
		// Quests 0 and 1 were set earlier without a save, so this index-2 flag comes from Luxury
		// Items.
		Assert.Equal(1, PlayerPrefs.GetInt("NPC_Hajime_questCompleted_2"));
	}

	// follows the reply with that caption to the node it leads to
	static void Reply(RPGNPC npc, string caption)
	{
		// Single throws when no button, or more than one, carries the caption, so each caption
		// must be unique within the current set.
		RPGButton button = npc.getCurrentButtonSet().buttons.Single(b => b.caption == caption);
		// Only buttons with action code 0 are followed; their actionArg is taken as the
		// conversation node to switch to.
		Assert.Equal(0, button.actionCode);
		npc.switchToConversationNode(button.actionArg);
	}

	[Fact]
	public void KusumsLastQuestTalkComesBackToItsOfferAfterEitherAside()
	{
		RPGNPC kusum = new RPGNPCData().getNPCByName("Kusum");
		// With her first four quests opened and completed, Kusum starts on her last quest's talk.
		foreach (QuestRecord quest in QuestLog.quests.Where(q => q.npcName == "Kusum").Take(4)) quest.opened = quest.completed = true;
		kusum.switchToRandomConversationNode();
		Assert.StartsWith("I'm so glad you're here!", kusum.getCurrentSpeechBubbleText());
		// The first aside, two replies long, ends back at the offer text checked next; the second
		// aside, also two replies, leads on to the evidence line.
		Reply(kusum, "Might tell a friend or two.");
		Reply(kusum, "Sorry.");
		Assert.StartsWith("Some of us in the U.C.D.C.", kusum.getCurrentSpeechBubbleText());
		Reply(kusum, "I could have told you that.");
		Reply(kusum, "What are they? A kind of coffee?");
		Assert.StartsWith("We're secretly gathering evidence", kusum.getCurrentSpeechBubbleText());
	}

	[Fact]
	public void QuestRowsWithoutAQuestAreSkipped()
	{
		// With quest 0 open, moving down keeps row 3, moving down from 4 jumps to 7, and moving up
		// from 5 lands on 3.
		QuestLog.quests[0].opened = true;
		Assert.Equal(3, QuestLog.CorrectButtonIndex(3, false));
		Assert.Equal(7, QuestLog.CorrectButtonIndex(4, false)); // down past the last quest: to Done
		Assert.Equal(3, QuestLog.CorrectButtonIndex(5, true));
		// With quest 0 closed, moving up from 3 goes all the way to 0, while moving up from 6
		// stays at 6.
		QuestLog.quests[0].opened = false;
		Assert.Equal(0, QuestLog.CorrectButtonIndex(3, true));
		Assert.Equal(6, QuestLog.CorrectButtonIndex(6, true));
	}
}
