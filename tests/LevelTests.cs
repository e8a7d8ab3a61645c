/*
 * Runs Main in the test scene frame by frame, reaching its private ship, bullet and wave fields
 * through the properties below and steering through Input and Key. Fly loads the warning scene
 * first so that saves and shop upgrades apply, then sets the theme, zone and starting health
 * before the level loads. The tests cover movement and firing, weapon upgrades, waves, kills,
 * power-ups, failure, the boss and completion, grades, pause and the tutorial route, checking
 * drawn text, sounds, shown objects, ScoreKeeper and PlayerPrefs.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The action level: Main flown through frames, the way the hub starts it.
public class LevelTests : GameTest
{
	Main main;

	PlayerShip Player { get { return (PlayerShip)Get(main, "playerShip"); } }
	WaveManager Waves { get { return (WaveManager)Get(main, "waveManager"); } }
	/// <summary>
	/// Empty array slots and dead ships are left out.
	/// </summary>
	EnemyShip[] LiveEnemies { get { return ((EnemyShip[])Get(main, "enemyShips")).Where(s => s != null && s.alive).ToArray(); } }
	int Bullets { get { return ((Bullet[])Get(main, "playerBullets")).Count(b => b != null && b.alive); } }

	// loads the saved game, then flies a mission as the hub's Yes does
	void Fly(int theme = ScoreKeeper.FOREST_THEME, int zone = 0)
	{
		Load("warning scene");
		ScoreKeeper.levelTheme = theme;
		ScoreKeeper.difficultyLevel = zone;
		ScoreKeeper.startingHealth = ShopSettings.getInstance().startingHealth;
		Load("test scene");
		main = Engine.Find<Main>();
	}

	void SkipOpeningDelay()
	{
		// A large timer value lets enemies start on the next frame.
		Set(main, "delayBeforeEnemyStartTimer", 50000000f);
	}

	// a power-up of one kind at the player's ship, as a kill would drop it
	void DropAtPlayer(string kind)
	{
		foreach (string chance in new[] { "bulletPowerUpChance", "bombPowerUpChance", "healthPowerUpChance", "coinPowerUpChance", "lootPowerUpChance" })
		{
			// The kind is matched as a prefix of the chance's name, so "coin" sets
			// coinPowerUpChance to 1 and every other chance to 0.
			Set(main, chance, chance.StartsWith(kind) ? 1f : 0f);
		}
		// false marks a drop from a kill; true, used later, marks an enemy bullet turned into a
		// coin.
		Call(main, "spawnPowerUp", Player.x, Player.y, false);
		Engine.Frame();
	}

	[Fact]
	public void TheShipShowsMovesStaysOnScreenAndFiresByItself()
	{
		// Key index 3 is the forest, so zone 0's high score of 900 appears on the HUD.
		PlayerPrefs.SetInt("missionHighScores_3_0", 900);
		Fly();
		Assert.True(Drawn("SCORE: "));
		Assert.True(Drawn("HI: 900"));
		Assert.Equal(4, GUI.drawn.Count(r => r.kind == "Box" && r.rect.y < ScreenFitter.getInstance().topHUDRect.height)); // the strip and the health bar
		WaitFor(() => Bullets > 0); // no control used yet: it fires by itself
		float startX = Player.x, startY = Player.y;
		// A positive axis 1 moves right and DPad Up moves up; holding axis 2 at 1 with axis 1 at
		// -1 for 1.5 s pins the ship at the 0, 0 corner.
		Input.SetAxis("Joy1 Axis 1", 1);
		RunFor(0.3);
		Assert.True(Player.x > startX);
		Input.SetAxis("Joy1 Axis 1", 0);
		Input.SetButton("Ouya DPad Up", true);
		RunFor(0.3);
		Assert.True(Player.y > startY);
		Input.SetButton("Ouya DPad Up", false);
		Input.SetAxis("Joy1 Axis 2", 1);
		Input.SetAxis("Joy1 Axis 1", -1);
		RunFor(1.5);
		Assert.Equal(0f, Player.x);
		Assert.Equal(0f, Player.y);
		// Using any control turns on mobilePhysicalControlsActive.
		Assert.True(main.mobilePhysicalControlsActive);
		WaitFor(() => Bullets == 0); // a control was used: no Fire1, no fire
		Input.SetButton("Fire1", true);
		WaitFor(() => Bullets > 0);
	}

	[Theory]
	[InlineData(null, 1)]
	[InlineData("Weapons Upgrade 1", 3)]
	[InlineData("Weapons Upgrade 2", 4)]
	public void WeaponsUpgradesGiveTheBulletsTheyPromise(string upgrade, int bulletsPerShot)
	{
		// Each shot fires 1 bullet with no upgrade, 3 with Weapons Upgrade 1 and 4 with Weapons
		// Upgrade 2.
		if (upgrade != null) PlayerPrefs.SetInt(upgrade + " active", 1);
		Fly();
		WaitFor(() => Bullets > 0);
		Assert.Equal(bulletsPerShot, Bullets);
	}

	[Fact]
	public void ForestWavesComeAfterTheDelayAndAKillScoresWithAReadout()
	{
		PlayerPrefs.SetInt("Cash Upgrade 1 active", 1);
		Fly();
		Assert.IsType<WaveManagerForest>(Waves);
		SkipOpeningDelay();
		WaitFor(() => Waves.Difficulty >= 1, 30);
		// A live enemy below y 300 is picked.
		EnemyShip enemy = LiveEnemies.First(s => s.y < 300);
		enemy.takeHit(null);
		Engine.Frame();
		// The hit draws a Box whose x sits 0.05 × Screen.height to the right of the enemy's GUI x.
		Assert.Contains(GUI.drawn, r => r.kind == "Box" && Math.Abs(r.rect.x - enemy.getGUIX() - Screen.height * 0.05f) < 1);
		int score = ScoreKeeper.score;
		// Health 0 kills the enemy on the next frame, adding 100 points, a readout, an explosion
		// and its sound.
		enemy.health = 0;
		Engine.Frame();
		Assert.False(enemy.alive);
		Assert.Equal(score + 100, ScoreKeeper.score);
		Assert.True(Drawn("100"));
		Assert.Contains(Engine.ShownObjects(), o => o.name == "Explosion2D");
		Assert.Contains("Explosion2DSFX", AudioSource.played);
	}

	[Fact]
	public void CityAndOceanFlyTheirOwnWavesAndShips()
	{
		PlayerPrefs.SetInt("FullVersionUnlocked", 1);
		Fly(ScoreKeeper.CITY_THEME);
		Assert.IsType<WaveManagerCity>(Waves);
		// Each theme shows ships or objects of its own.
		Assert.Contains(Engine.ShownObjects(), o => o.name.StartsWith("Building"));
		Fly(ScoreKeeper.SEA_THEME);
		Assert.IsType<WaveManagerOcean>(Waves);
		Assert.Contains(Engine.ShownObjects(), o => o.name == "Sea_Transport" || o.name == "Eyeball" || o.name == "Sea_Big_Wing");
	}

	[Fact]
	public void DesertAndTundraFlyTheCommonEnemyShip()
	{
		foreach (int theme in new[] { ScoreKeeper.DESERT_THEME, ScoreKeeper.TUNDRA_THEME })
		{
			// Fly reloads everything for each theme in turn.
			Fly(theme);
			SkipOpeningDelay();
			WaitFor(() => LiveEnemies.Length > 0);
			Assert.Contains(Engine.ShownObjects(), o => o.name == "Enemy Ship Prefab");
		}
	}

	[Fact]
	public void PowerUpsPayOutWhenPickedUp()
	{
		PlayerPrefs.SetInt("Cash Upgrade 1 active", 1);
		Fly();
		DropAtPlayer("coin");
		// With Cash Upgrade 1 on, a kill's coin gives 500 points and 20 credits; a coin from an
		// enemy bullet adds 100 and 2.
		Assert.Equal(500, ScoreKeeper.score);
		Assert.Equal(20, ScoreKeeper.moneyEarnedThisGame);
		Assert.True(Drawn("500"));
		Call(main, "spawnPowerUp", Player.x, Player.y, true); // an enemy bullet turned coin
		Engine.Frame();
		Assert.Equal(600, ScoreKeeper.score);
		Assert.Equal(22, ScoreKeeper.moneyEarnedThisGame);
		Player.takeHit();
		Assert.Contains("PlayerHitClipPlayer", AudioSource.played);
		// One hit, then a health pickup, brings health back to the start value; a second pickup at
		// full health does not go past it.
		DropAtPlayer("health");
		Assert.Equal(ScoreKeeper.startingHealth, Player.health);
		DropAtPlayer("health");
		Assert.Equal(ScoreKeeper.startingHealth, Player.health);
		Assert.True(Drawn("HEALTH + 1"));
		DropAtPlayer("loot");
		// A loot pickup adds exactly one pending item, taken from forest zone 0's list, and draws
		// its name.
		string loot = Inventory.pendingItems.Single().description;
		Assert.Contains(loot, MissionDataManager.GetLootListForMission(ScoreKeeper.FOREST_THEME, 0).Split('\n'));
		Assert.True(Drawn(loot));
	}

	[Fact]
	public void BulletPowerUpsComeAtTheDifficultyPointsAndRaiseTheWeapon()
	{
		Fly();
		DropAtPlayer("coin");
		// No bullet power-up is dropped here, but a pickup past a difficulty point still raises
		// the weapon level.
		Assert.Equal(0, Player.weaponLevel);
		Set(Waves, "difficulty", 5); // past the first point (4)
		DropAtPlayer("coin");
		Assert.Equal(1, Player.weaponLevel);
		Assert.True(Drawn("WEAPONS\nUPGRADE"));
		DropAtPlayer("coin"); // the next point (8) is not reached
		Assert.Equal(1, Player.weaponLevel);
	}

	[Fact]
	public void EnemyHitsTakeHealthAndAtNoneTheMissionFailsLosingTheLoot()
	{
		PlayerPrefs.SetInt("Player Money", 5);
		Fly();
		Inventory.AddPendingItem("Cedar", 2);
		ScoreKeeper.moneyEarnedThisGame = 7;
		// At 2 health, a rammer that stays on the ship takes one health per frame, so it dies on
		// the second frame.
		Player.health = 2;
		EnemyShip rammer = main.allocateEnemyShip(0);
		rammer.x = Player.x;
		rammer.y = Player.y;
		rammer.moving = false;
		Engine.Frame();
		Assert.Equal(1, Player.health);
		Engine.Frame();
		Assert.False(Player.alive);
		Assert.Equal(ScoreKeeper.LEVEL_FAILED, ScoreKeeper.levelFinishedState);
		// Failing still records grade 1.
		Assert.Equal(1, ScoreKeeper.getGradeForLevel(ScoreKeeper.FOREST_THEME, 0));
		WaitFor(() => Drawn("Mission Failed!"));
		Assert.True(Drawn("You were shot down and lost your loot!"));
		Click("OK");
		// The 7 credits earned are kept (5 + 7 = 12), but the pending Cedar is lost.
		Assert.Equal(12, PlayerPrefs.GetInt("Player Money"));
		Assert.Equal(0, Inventory.GetQuantityOfItem("Cedar"));
		WaitFor(() => Engine.sceneName == "rpg scene");
	}

	[Fact]
	public void BossFollowsTheWarningAndItsDeathCompletesTheMission()
	{
		ScoreKeeper.Load();
		Fly();
		SkipOpeningDelay();
		Set(Waves, "difficulty", 20);
		// Starting at 20 with the wave over, the next frame moves to 21, the warning.
		Set(Get(Waves, "thisWave"), "totalPathSets", 0); // the current wave is over
		Engine.Frame();
		Assert.Equal(21, Waves.Difficulty);
		WaitFor(() => Drawn("WARNING!"));
		Assert.Contains("KlaxonPlayer", AudioSource.played);
		// Setting the flash count to 11 ends the warning, and the boss comes in at 22 with zone
		// 0's 500 health.
		Set(main, "warningFlashesSoFar", 11);
		WaitFor(() => Waves.Difficulty == 22);
		EnemyShip boss = LiveEnemies.Single(s => s.getBossStatus());
		Assert.Equal(500, boss.health);
		Inventory.AddPendingItem("Maple", 1);
		ScoreKeeper.moneyEarnedThisGame = 30;
		boss.health = 0;
		Engine.Frame();
		Assert.True(boss.bossDying);
		// The death timer is set large so the next frame finishes the boss and completes the
		// mission.
		Set(boss, "bossDeathTimer", 50000000f);
		Engine.Frame();
		Assert.Equal(10000, ScoreKeeper.score);
		Assert.Equal(5, ScoreKeeper.getGradeForLevel(ScoreKeeper.FOREST_THEME, 0)); // no hit, no upgrade: A
		// Forest zone 2 is unlocked, scored 10000 and graded 5.
		Assert.False(ScoreKeeper.missionLocked[ScoreKeeper.FOREST_THEME, 1]);
		WaitFor(() => Drawn("Mission Complete!"));
		Assert.True(Drawn("Score: 10000\n(New High Score!)"));
		Assert.True(Drawn("Gold Medal"));
		Assert.True(Drawn("Coins earned: 30"));
		Assert.True(Drawn("Loot:\nMaple: 1"));
		Assert.True(Drawn("You unlocked Forest mission 2!\nYou unlocked the City area!"));
		Assert.True(Drawn("Share!"));
		Click("OK");
		// OK moves the 30 earned credits into the saved money and the pending Maple into inventory
		// slot 0.
		Assert.Equal(30, PlayerPrefs.GetInt("Player Money"));
		Assert.Equal(1, Inventory.GetQuantityOfItem("Maple"));
		Assert.Equal(10000, PlayerPrefs.GetInt("missionHighScores_3_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("missionLocked_3_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Inventory_ItemQtyAt_0"));
		WaitFor(() => Engine.sceneName == "rpg scene");
		Press("Fly Mission");
		Settle();
		// Back in the hub, both zones are listed.
		Assert.True(Drawn("Zone 2\nHI: 0"));
		Assert.True(Drawn("Zone 1\nHI: 10000"));
		Assert.True(Drawn("Gold Medal"));
	}

	[Fact]
	public void GradesFallWithHitsAndUpgrades()
	{
		PlayerPrefs.SetInt("Health Upgrade 1 active", 1);
		Fly();
		// Type 4 is the boss, and it is killed without the player being hit.
		EnemyShip boss = main.allocateEnemyShip(4);
		boss.setBossHitBox();
		boss.x = 200;
		boss.y = 250;
		boss.moving = false;
		boss.health = 0;
		Engine.Frame();
		Set(boss, "bossDeathTimer", 50000000f);
		Engine.Frame();
		Assert.Equal(4, ScoreKeeper.getGradeForLevel(ScoreKeeper.FOREST_THEME, 0)); // an upgrade on, no hit: B
		Assert.Equal(", Grade B", ScoreKeeper.getLastGradeString());
	}

	[Fact]
	public void PauseResumesOrQuitsToTheTitle()
	{
		Fly();
		// Return pauses the game; while it is paused, axis input does not move the ship.
		Key(KeyCode.Return);
		Assert.True(Drawn("RESUME GAME"));
		float x = Player.x;
		Input.SetAxis("Joy1 Axis 1", 1);
		RunFor(0.2);
		Assert.Equal(x, Player.x);
		Click("RESUME GAME");
		Assert.False(Drawn("RESUME GAME"));
		// Fire3 is pressed and released over two frames before QUIT GAME, which returns to the
		// title.
		Input.SetButton("Fire3", true);
		Engine.Frame();
		Input.SetButton("Fire3", false);
		Engine.Frame();
		Click("QUIT GAME");
		Assert.Equal("title scene", Engine.sceneName);
	}

	[Fact]
	public void TheTutorialStartsAMission()
	{
		Load("warning scene");
		ScoreKeeper.levelTheme = ScoreKeeper.FOREST_THEME; // the hub's Options leads here
		Load("options scene");
		// The options scene's start button leads to the tutorial, and the tutorial's leads to the
		// level.
		Click("CLICK HERE TO START");
		WaitFor(() => Engine.sceneName == "tutorial");
		Engine.Frame();
		Click("CLICK HERE TO START");
		WaitFor(() => Engine.sceneName == "test scene");
		Engine.Frame();
		Assert.True(Drawn("SCORE: "));
	}
}
