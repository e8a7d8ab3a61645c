/*
 * Plays the game through its scenes as a player would: it presses and clicks drawn buttons by
 * caption, then checks GUI.drawn, PlayerPrefs and the static game state. EnterHub follows the
 * usual way into the hub, loading the warning scene before the rpg scene so that saved data is
 * read first. Many tests seed PlayerPrefs before loading, and the load then reads those keys as a
 * saved game. The quest test calls Restart between its steps to show that quest flags, money and
 * inventory survive a fresh load.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The RPG hub: start-up, the area menu, talking, quests, the quest log and inventory, the shop and missions.
public class HubTests : GameTest
{
	// loads the saved game as the warning screen does, then enters the hub of that theme
	void EnterHub(int theme = ScoreKeeper.FOREST_THEME)
	{
		// The warning scene comes first so saves are read; levelTheme is set between the two loads
		// so the rpg scene opens that area.
		Load("warning scene");
		ScoreKeeper.levelTheme = theme;
		Load("rpg scene");
	}

	/// <summary>
	/// A large elapsed count lets a timed screen move on at its next update, without the test
	/// waiting in real time.
	/// </summary>
	static void SkipWait(MonoBehaviour screen)
	{
		Set(screen, "totalTimeElapsed", 50000000L);
	}

	/// <summary>
	/// The speech bubble's text is the last Label drawn; Last throws if no Label was drawn this
	/// frame.
	/// </summary>
	static string Speech() { return GUI.drawn.Last(r => r.kind == "Label").text; }

	[Fact]
	public void StartLoadsTheSavedGameAndLeadsToTheHub()
	{
		// Seeds a one-item inventory using the TotalItems, ItemIDAt_i and ItemQtyAt_i keys that
		// the warning scene loads.
		PlayerPrefs.SetInt("Inventory_TotalItems", 1);
		PlayerPrefs.SetString("Inventory_ItemIDAt_0", "Cedar");
		PlayerPrefs.SetInt("Inventory_ItemQtyAt_0", 3);
		PlayerPrefs.SetInt("NPC_Maalik_questOpened_0", 1);
		Load("warning scene");
		Assert.True(Drawn("THIS GAME CONTAINS"));
		Assert.Equal(3, Inventory.GetQuantityOfItem("Cedar"));
		Assert.True(QuestLog.quests.Single(q => q.title == "Studying Hard").opened);
		Assert.NotNull(GlobalStyles.getInstance().comicFonts[GlobalStyles.MEDIUM]);
		Assert.NotNull(GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
		// Button backgrounds are drawn at 0.8 alpha.
		Assert.Equal(0.8f, GlobalStyles.getInstance().buttonStyle.normal.background.GetPixel(0, 0).a);
		SkipWait(Engine.Find<WarningScreenBehaviour>());
		WaitFor(() => Engine.sceneName == "company logo");
		SkipWait(Engine.Find<CompanyLogoScreenBehaviour>());
		WaitFor(() => Engine.sceneName == "title scene");
		// A click at 400, 200 is what moves the title screen on to the world map.
		ClickAt(400, 200);
		WaitFor(() => Engine.sceneName == "World Map Scene");
		// One frame runs so the map has drawn before Forest is clicked.
		Engine.Frame();
		Click("Forest");
		WaitFor(() => Engine.sceneName == "rpg scene");
		Settle();
		Assert.True(Drawn("City Outskirts"));
		Assert.True(Drawn("Village_colour"));
	}

	[Fact]
	public void AreaMenuSlidesInAndKeysMoveTheSelection()
	{
		EnterHub();
		// The area menu draws exactly these six buttons, in this order.
		string[] captions = { "Fly Mission", "Shop", "Talk", "Quests/Inventory", "Leave", "Options" };
		Assert.Equal(captions, GUI.drawn.Where(r => r.kind == "Button").Select(r => r.text));
		Assert.True(GUI.drawn.First(r => r.text == "Fly Mission").rect.x < 0); // still off screen
		Settle();
		Assert.True(Drawn("City Outskirts"));
		Assert.DoesNotContain(GUI.drawn, r => r.text == "BlueTab");
		Key(KeyCode.DownArrow); // from no selection to the first button
		// After the two Downs and a Right, BlueTab is drawn immediately before Leave, which marks
		// Leave as selected; Space then takes it back to the world map.
		Key(KeyCode.DownArrow);
		Key(KeyCode.RightArrow);
		int blue = GUI.drawn.FindIndex(r => r.text == "BlueTab");
		Assert.Equal("Leave", GUI.drawn[blue + 1].text);
		Key(KeyCode.Space);
		WaitFor(() => Engine.sceneName == "World Map Scene");
	}

	[Fact]
	public void OptionsGoesToTheOptionsScene()
	{
		EnterHub();
		Press("Options");
		WaitFor(() => Engine.sceneName == "options scene");
		// Going to options records the hub as the last scene visited.
		Assert.Equal("rpg scene", ScoreKeeper.lastSceneVisited);
	}

	[Fact]
	public void TalkingFollowsTheConversationAndLeavesToTheList()
	{
		EnterHub();
		Press("Talk");
		Settle();
		// In the forest, only Hajime and Maalik can be talked to.
		Assert.Equal(new[] { "Talk to Hajime", "Talk to Maalik", "Leave" }, GUI.drawn.Where(r => r.kind == "Button").Select(r => r.text));
		Press("Talk to Maalik");
		// WaitFor is needed because the text appears a letter at a time.
		WaitFor(() => Speech().StartsWith("Hi, I'm"));
		Assert.True(Drawn("SpeechBubble"));
		Assert.True(Drawn("Maalik"));
		Assert.True(Speech().Length < 40); // it types out letter by letter
		WaitFor(() => Speech().EndsWith("one of the tech startups."));
		// Each reply is pressed only after the line before it has finished, working through
		// Maalik's branch to his quest offer.
		Press("Downtown is overrated.");
		WaitFor(() => Speech().StartsWith("You think so?"));
		Press("Well, I tried\nto warn you.");
		WaitFor(() => Speech().StartsWith("Well, anyway"));
		Press("I see.");
		WaitFor(() => Speech().StartsWith("Can you see if you can find one"));
		Press("No");
		Settle();
		Assert.Equal(new[] { "Talk to Hajime", "Talk to Maalik", "Leave" }, GUI.drawn.Where(r => r.kind == "Button").Select(r => r.text));
		// Answering No to the offer returns to the list and leaves Studying Hard unopened.
		Assert.False(QuestLog.quests.Single(q => q.title == "Studying Hard").opened);
	}

	[Fact]
	public void CityAndWaterfrontHaveTheirPeople()
	{
		// FullVersionUnlocked is set before the city and waterfront hubs are entered.
		PlayerPrefs.SetInt("FullVersionUnlocked", 1);
		EnterHub(ScoreKeeper.CITY_THEME);
		Press("Talk");
		Settle();
		Assert.Equal(new[] { "Talk to Diamond", "Talk to Kusum", "Talk to Jared", "Leave" }, GUI.drawn.Where(r => r.kind == "Button").Select(r => r.text));
		// EnterHub reloads the warning scene, so the waterfront starts from the same saved state
		// as the city did.
		EnterHub(ScoreKeeper.SEA_THEME);
		Press("Talk");
		Settle();
		Assert.Equal(new[] { "Talk to Mary", "Talk to Blake", "Leave" }, GUI.drawn.Where(r => r.kind == "Button").Select(r => r.text));
		Press("Talk to Blake");
		Settle();
		Assert.True(Drawn("Blake"));
		Press("See you around.");
		Press("Leave");
		Settle();
		// Ending Blake's talk and pressing Leave comes back to the Harbour view.
		Assert.True(Drawn("Harbour"));
	}

	[Fact]
	public void AJobShowsTheWorkPaysAndGoesBackToTheList()
	{
		EnterHub();
		Press("Talk");
		Press("Talk to Hajime");
		Settle();
		RPGSceneManager hub = Engine.Find<RPGSceneManager>();
		// The current NPC is reached through the manager's scenes array and currentScene index.
		RPGNPC hajime = ((RPGScene[])Get(hub, "scenes"))[(int)Get(hub, "currentScene")].getCurrentNPC();
		hajime.jobReward = 300; // no character offers a job yet: Hajime's first reply takes one
		hajime.jobActivityString = "Chopping wood...";
		// Action code 15 makes this reply start a job.
		hajime.getCurrentButtonSet().buttons[0].actionCode = 15;
		// The job's two phase times are both set to the same value.
		Set(hub, "jobPhase0Time", 3000000f);
		Set(hub, "jobPhase1Time", 3000000f);
		Press("Just passing through.");
		WaitFor(() => Drawn("Chopping wood..."));
		WaitFor(() => Drawn("Got 300 credits!"));
		// The pay goes straight into the saved Player Money: 0 plus the reward of 300.
		Assert.Equal(300, PlayerPrefs.GetInt("Player Money"));
		Settle();
		Assert.Equal(new[] { "Talk to Hajime", "Talk to Maalik", "Leave" }, GUI.drawn.Where(r => r.kind == "Button").Select(r => r.text));
	}

	[Fact]
	public void AQuestStartsCompletesAndStaysDoneAfterARestart()
	{
		EnterHub();
		Press("Talk");
		Press("Talk to Hajime");
		// This reply path leads to Hajime's quest offer, which Yes accepts.
		Press("Just passing through.");
		Press("That's correct.");
		Press("I see.");
		Press("Yes");
		WaitFor(() => Drawn("You Started a New Quest!"));
		Assert.True(Drawn("\"Getting Wood\""));
		Assert.True(Drawn("Bring 5 Cedar to Hajime in the Forest area."));
		Assert.True(Drawn("Grab the loot sacks"));
		Assert.Contains("QuestStartPlayer", AudioSource.played);
		Click("OK");
		Settle();
		Assert.False(Drawn("You Started a New Quest!"));
		// The opened flag is saved as soon as the quest starts, which is what lets it survive the
		// Restart below.
		Assert.Equal(1, PlayerPrefs.GetInt("NPC_Hajime_questOpened_0"));

		Restart();
		PlayerPrefs.SetInt("Player Money", 100);
		EnterHub();
		Assert.True(QuestLog.quests.Single(q => q.title == "Getting Wood").opened);
		// 7 Cedar is more than the 5 the quest asks for.
		Inventory.AddItem("Cedar", 7);
		Press("Talk");
		Press("Talk to Hajime");
		WaitFor(() => Speech().StartsWith("You brought the cedar wood!"));
		Press("No problem.");
		WaitFor(() => Drawn("Quest Complete!"));
		Assert.True(Drawn("Rewards: 500 credits"));
		// The 5 Cedar are taken and 2 remain; money goes from 100 to 600 with the 500 reward.
		Assert.Equal(2, Inventory.GetQuantityOfItem("Cedar"));
		Assert.Equal(600, ShopSettings.getInstance().playerMoney);
		Click("OK");

		Restart();
		EnterHub();
		// After another restart, the completed flag, the money and the Cedar count are all loaded
		// back, and Hajime uses his after-quest line.
		Assert.True(QuestLog.quests.Single(q => q.title == "Getting Wood").completed);
		Assert.Equal(600, ShopSettings.getInstance().playerMoney);
		Assert.Equal(2, Inventory.GetQuantityOfItem("Cedar"));
		Press("Talk");
		Press("Talk to Hajime");
		WaitFor(() => Speech().StartsWith("Seeing you blast those bandits"));
	}

	[Fact]
	public void QuestLogAndInventoryTabsThenDone()
	{
		// Getting Wood is open, and Studying Hard is both open and completed; Luxury Items was
		// never opened, so it gets no entry.
		PlayerPrefs.SetInt("NPC_Hajime_questOpened_0", 1);
		PlayerPrefs.SetInt("NPC_Maalik_questOpened_0", 1);
		PlayerPrefs.SetInt("NPC_Maalik_questCompleted_0", 1);
		EnterHub();
		foreach (string item in new[] { "Cedar", "Maple", "Brass", "Old Key" }) Inventory.AddItem(item, 2);
		Press("Quests/Inventory");
		Settle();
		// An entry shows the quoted title, the task and its status, one per line.
		Assert.True(Drawn("\"Getting Wood\"\nBring 5 Cedar to Hajime in the Forest area.\nNOT COMPLETE"));
		Assert.True(Drawn("\"Studying Hard\""));
		Assert.True(Drawn("COMPLETE"));
		Assert.False(Drawn("Luxury Items"));
		Click("Inventory");
		Assert.True(Drawn("Cedar x 2"));
		Assert.True(Drawn("Brass x 2"));
		Assert.False(Drawn("Old Key"));
		// The four items need two pages, and Old Key only shows after turning the page.
		Assert.True(Drawn("Page 1 of 2"));
		Click("InventoryNextBtn");
		Assert.True(Drawn("Old Key x 2"));
		Click("Done");
		Settle();
		Assert.True(Drawn("Quests/Inventory"));
		Assert.True(Drawn("City Outskirts"));
	}

	[Fact]
	public void ShopBuysTogglesAndRefusesWithoutCredits()
	{
		// 2000 credits covers one 1500 upgrade but not the 3000 Cash Upgrade 1.
		PlayerPrefs.SetInt("Player Money", 2000);
		EnterHub();
		Press("Shop");
		Settle();
		Assert.True(Drawn("Weapons Upgrade 1\n1500 CREDITS"));
		Assert.True(Drawn("Health Upgrade 1\n1500 CREDITS"));
		Assert.True(Drawn("Cash Upgrade 1\n3000 CREDITS"));
		Assert.True(Drawn("Credits: 2000"));
		Assert.True(Drawn("Like us on Facebook"));
		Click("Cash Upgrade 1");
		Assert.True(Drawn("SORRY, YOU DON'T HAVE\nENOUGH MONEY FOR THIS"));
		Click("OK");
		Click("Health Upgrade 1");
		// NO closes the confirmation and leaves the credits untouched.
		Assert.True(Drawn("DO YOU WANT TO PURCHASE\nHealth Upgrade 1\nFOR 1500 CREDITS?"));
		Click("NO");
		Assert.True(Drawn("Credits: 2000"));
		Click("Health Upgrade 1");
		Click("YES");
		Assert.True(Drawn("Health Upgrade 1\nON"));
		// After buying, the button shows the upgrade's on/off state instead of a price: 2000 -
		// 1500 = 500 credits are left.
		Assert.True(Drawn("Credits: 500"));
		Click("InventoryNextBtn");
		// On page 2, Health Upgrade 2 has a price because Health Upgrade 1 was bought, while
		// Weapons Upgrade 2 is still locked.
		Assert.True(Drawn("Weapons Upgrade 2\nLOCKED"));
		Assert.True(Drawn("Health Upgrade 2\n3000 CREDITS"));
		Click("InventoryPreviousBtn");
		Click("Health Upgrade 1");
		// Clicking an upgrade that is already owned only turns it off; nothing more is charged.
		Assert.True(Drawn("Health Upgrade 1\nOFF"));
		Click("Done");
		Assert.Equal(500, PlayerPrefs.GetInt("Player Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("Health Upgrade 1 purchased"));
		Assert.Equal(0, PlayerPrefs.GetInt("Health Upgrade 2 locked"));
		Settle();
		Assert.True(Drawn("Shop"));
	}

	[Fact]
	public void SellingTakesTheItemsForTheirValue()
	{
		// Starting at 10 credits, selling two Maple at 100 each leaves 210.
		PlayerPrefs.SetInt("Player Money", 10);
		EnterHub();
		Inventory.AddItem("Maple", 3);
		Inventory.AddItem("Old Key", 1);
		Press("Shop");
		Settle();
		Click("Sell Items");
		Click("Maple x 3");
		Assert.True(Drawn("Sell how many Maple?"));
		Assert.True(Drawn("1 for 100"));
		// The quantity stays at 1 at the low end and at 3, the amount held, at the high end.
		Click("InventoryPreviousBtn");
		Assert.True(Drawn("1 for 100"));
		Click("InventoryNextBtn");
		Click("InventoryNextBtn");
		Click("InventoryNextBtn");
		Assert.True(Drawn("3 for 300"));
		Click("Don't Sell");
		Assert.True(Drawn("Maple x 3"));
		Click("Maple x 3");
		Click("InventoryNextBtn");
		Click("Sell");
		// Selling two of three Maple leaves one in inventory slot 0, and the sale is saved at
		// once.
		Assert.True(Drawn("Maple x 1"));
		Assert.True(Drawn("Credits: 210"));
		Assert.Equal(1, PlayerPrefs.GetInt("Inventory_ItemQtyAt_0"));
		Click("Old Key");
		Assert.True(Drawn("This item cannot be sold."));
		Click("OK");
		Assert.True(Drawn("Old Key x 1"));
		// Three Downs put the selection on Old Key, so Space opens the same refusal that the click
		// gave.
		Key(KeyCode.DownArrow);
		Key(KeyCode.DownArrow);
		Key(KeyCode.DownArrow);
		Key(KeyCode.Space);
		Frames(1); // draws what the key changed
		Assert.True(Drawn("This item cannot be sold."));
		Key(KeyCode.Space); // OK by the keys too
		Frames(1);
		Assert.False(Drawn("This item cannot be sold."));
		Assert.True(Drawn("Old Key x 1"));
	}

	[Fact]
	public void FlyMissionShowsZonesTheDilemmaAndStartsTheMission()
	{
		// Key index 3 is the forest here. This unlocks forest zone 2 with a high score of 4200 and
		// grade 5, which is drawn as Gold Medal.
		PlayerPrefs.SetInt("missionLocked_3_1", 0);
		PlayerPrefs.SetInt("missionHighScores_3_1", 4200);
		ScoreKeeper.setGradeForLevel(3, 1, 5);
		PlayerPrefs.SetInt("Health Upgrade 1 active", 1);
		Load("warning scene");
		// The starting health is reset after the warning scene loads, so the 15 checked later must
		// come from pressing Yes with Health Upgrade 1 active.
		ScoreKeeper.startingHealth = 0;
		ScoreKeeper.levelTheme = ScoreKeeper.FOREST_THEME;
		Load("rpg scene");
		Press("Fly Mission");
		Settle();
		Assert.Equal(new[] { "Zone 1\nHI: 0", "Zone 2\nHI: 4200", "Back" }, GUI.drawn.Where(r => r.kind == "Button").Select(r => r.text));
		Assert.True(Drawn("Gold Medal"));
		Press("Back");
		Press("Fly Mission");
		Press("Zone 2\nHI: 4200");
		// Answering No to the first zone pick goes back to the zone list, so Zone 2 has to be
		// picked again.
		Press("No");
		Press("Zone 2\nHI: 4200");
		Settle();
		Assert.True(Drawn("Forest Zone 2\n\nEnemy Strength: Low\nYour Top Score For This Mission: 4200\n\nLoot Found Here:\nCedar\nMaple\nMahogany\nRubber Sap\nBrass\n"));
		Press("Yes");
		// Zone 2 gives difficultyLevel 1, because zones are counted from zero.
		Assert.Equal(1, ScoreKeeper.difficultyLevel);
		WaitFor(() => ScoreKeeper.startingHealth == 15);
		// The mission loads the test scene when that scene exists, and comes back to the rpg scene
		// otherwise.
		WaitFor(() => Engine.sceneName == (Engine.HasScene("test scene") ? "test scene" : "rpg scene"));
	}
}
