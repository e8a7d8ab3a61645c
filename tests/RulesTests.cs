/*
 * Exercises ScoreKeeper's static score, lock and grade state, the ShopSettings upgrades, the
 * SceneFadeManager veil and GlobalStyles font sizes directly through their public members. Results
 * are read back from PlayerPrefs, from fields, or from the scene the engine holds after a frame.
 * Several tests write PlayerPrefs keys before calling Load or creating a new object, so within a
 * test storage must be set before it is read.
 */
using UnityEngine;
using Xunit;

// The rules the first screens rest on: scores, grades, locks, shop upgrades, fades and styles.
public class RulesTests : GameTest
{
	[Fact]
	public void ScoreKeeperLoadsLocksWithTheFirstMissionsAndTheForestOpen()
	{
		// The stored keys map to the entries checked below: missionLocked_1_2 to the third City
		// mission and missionHighScores_3_1 to the second Forest high score.
		PlayerPrefs.SetInt("missionLocked_1_2", 0);
		PlayerPrefs.SetInt("missionHighScores_3_1", 1234);
		ScoreKeeper.Load();
		Assert.False(ScoreKeeper.areaLocked[ScoreKeeper.FOREST_THEME]);
		Assert.True(ScoreKeeper.areaLocked[ScoreKeeper.CITY_THEME]);
		Assert.False(ScoreKeeper.missionLocked[ScoreKeeper.CITY_THEME, 0]);
		Assert.True(ScoreKeeper.missionLocked[ScoreKeeper.CITY_THEME, 1]);
		Assert.False(ScoreKeeper.missionLocked[ScoreKeeper.CITY_THEME, 2]);
		Assert.Equal(1234, ScoreKeeper.missionHighScores[ScoreKeeper.FOREST_THEME, 1]);
	}

	[Fact]
	public void WhatCanBeSoldIsKnownBeforeAnyItemIsValued()
	{
		// No item is valued before these calls, so whether an item can be sold must not depend on
		// any valuation step.
		Assert.False(InventoryDictionary.GetCanSell(InventoryDictionary.OLD_KEY));
		Assert.True(InventoryDictionary.GetCanSell(InventoryDictionary.MAPLE));
	}

	[Fact]
	public void ScoreKeeperSavesANewHighScoreForTheCurrentMission()
	{
		ScoreKeeper.Load();
		ScoreKeeper.levelTheme = ScoreKeeper.SEA_THEME;
		ScoreKeeper.difficultyLevel = 3;
		ScoreKeeper.hiScore = 900;
		ScoreKeeper.missionLocked[ScoreKeeper.SEA_THEME, 4] = false;
		// Save(true) writes the current theme and difficulty's hiScore and the lock flags; the
		// later Save(false) with a lower hiScore of 50 leaves the stored 900 unchanged.
		ScoreKeeper.Save(true);
		Assert.Equal(900, PlayerPrefs.GetInt("missionHighScores_2_3"));
		Assert.Equal(0, PlayerPrefs.GetInt("missionLocked_2_4"));
		ScoreKeeper.hiScore = 50;
		ScoreKeeper.Save(false);
		Assert.Equal(900, PlayerPrefs.GetInt("missionHighScores_2_3"));
	}

	[Fact]
	public void GradesOnlyRiseAndReadAsLetters()
	{
		Assert.Equal("-", ScoreKeeper.getStringGradeForLevel(3, 0));
		ScoreKeeper.setGradeForLevel(3, 0, 4);
		// The lower grade 2 does not replace the kept 4, which reads as B, while the last-grade
		// text reads D, matching the grade most recently passed in.
		ScoreKeeper.setGradeForLevel(3, 0, 2);
		Assert.Equal(4, ScoreKeeper.getGradeForLevel(3, 0));
		Assert.Equal("B", ScoreKeeper.getStringGradeForLevel(3, 0));
		Assert.Equal(", Grade D", ScoreKeeper.getLastGradeString());
		// A lastLevelGrade of 0 reads as No Grade, just as an ungraded level reads as "-".
		ScoreKeeper.lastLevelGrade = 0;
		Assert.Equal(", No Grade", ScoreKeeper.getLastGradeString());
		ScoreKeeper.levelTheme = ScoreKeeper.SEA_THEME;
		Assert.Equal("Ocean", ScoreKeeper.getLevelThemeAsString());
	}

	[Fact]
	public void ShopUpgradesSetHealthAmmoAndCashAndSurviveALoad()
	{
		ShopSettings shop = ShopSettings.getInstance();
		Assert.Equal(10, shop.startingHealth);
		Assert.Equal(1, shop.startingAmmoPower);
		Assert.Equal(1, shop.moneyMultiplier);
		Assert.False(shop.anyUpgradesActive);
		// Paired with the checks below, health upgrade 2 gives 20 health, weapons upgrade 1 gives
		// ammo power 2 and cash upgrade 3 gives a multiplier of 4, up from 10, 1 and 1.
		shop.shopItemRecords[ShopSettings.HEALTH_UPGRADE_2].active = true;
		shop.shopItemRecords[ShopSettings.WEAPONS_UPGRADE_1].active = true;
		shop.shopItemRecords[ShopSettings.CASH_UPGRADE_3].active = true;
		shop.shopItemRecords[ShopSettings.HEALTH_UPGRADE_2].locked = false;
		shop.playerMoney = 77;
		shop.save();
		// A fresh instance sees the saved records, so the constructor reads from storage.
		ShopSettings loaded = new ShopSettings();
		Assert.Equal(20, loaded.startingHealth);
		Assert.Equal(2, loaded.startingAmmoPower);
		Assert.Equal(4, loaded.moneyMultiplier);
		Assert.True(loaded.anyUpgradesActive);
		Assert.Equal(77, loaded.playerMoney);
		Assert.False(loaded.shopItemRecords[ShopSettings.HEALTH_UPGRADE_2].locked);
		Assert.True(loaded.shopItemRecords[ShopSettings.HEALTH_UPGRADE_3].locked);
		// reset also clears what is stored: instances made afterwards start again at 0 money and
		// 10 health.
		loaded.reset();
		Assert.Equal(0, new ShopSettings().playerMoney);
		Assert.Equal(10, new ShopSettings().startingHealth);
	}

	[Fact]
	public void FadeInClearsTheVeilAndFadeOutLoadsTheNextScene()
	{
		SceneFadeManager fade = new SceneFadeManager();
		fade.fadeIn(1);
		Assert.Equal(1f, fade.veilAlpha);
		// update takes ticks: in a 1 second fade, 5,000,000 ticks take the veil from 1 to 0.5, so
		// 10,000,000 ticks make one second.
		fade.update(5000000);
		Assert.Equal(0.5f, fade.veilAlpha, 3);
		fade.update(5000000);
		Assert.Equal(0f, fade.veilAlpha);
		Load("options scene");
		fade.fadeOut(0.5f, "tutorial");
		fade.update(2500000);
		Assert.Equal(0.5f, fade.veilAlpha, 3);
		// The scene stays while the veil is only half drawn; the named scene loads on the frame
		// after the fade completes.
		Engine.Frame();
		Assert.Equal("options scene", Engine.sceneName);
		fade.update(2500000);
		Engine.Frame();
		Assert.Equal("tutorial", Engine.sceneName);
		// Without a scene name the fade ends at a full veil and no scene is loaded.
		fade.fadeOut(0.5f);
		fade.update(5000000);
		Engine.Frame();
		Assert.Equal("tutorial", Engine.sceneName);
		Assert.Equal(1f, fade.veilAlpha);
	}

	[Fact]
	public void FontSizesFollowTheScreenHeightWithinLimits()
	{
		// At height 900 the medium size is 30; very tall or short screens clamp, large to at most
		// 200 and small to at least 1.
		Screen.height = 900;
		GlobalStyles styles = new GlobalStyles();
		Assert.Equal(30, styles.fontSizes[GlobalStyles.MEDIUM]);
		Screen.height = 9000;
		Assert.Equal(200, new GlobalStyles().fontSizes[GlobalStyles.LARGE]);
		Screen.height = 10;
		Assert.Equal(1, new GlobalStyles().fontSizes[GlobalStyles.SMALL]);
	}
}
