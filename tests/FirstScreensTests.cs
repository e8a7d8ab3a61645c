using System.Reflection;
using UnityEngine;
using Xunit;

public class FirstScreensTests : GameTest
{
	[Fact]
	public void CompanyLogoFadesInThenGoesToTheTitle()
	{
		Load("company logo");
		Assert.True(Drawn("CYVARELLogo"));
		Assert.True(Engine.Find<CompanyLogoScreenBehaviour>() != null);
		Assert.Equal(2, GUI.drawn.Count); // the logo under the fading veil
		RunFor(1.1);
		Assert.Single(GUI.drawn);
		// Pushes the screen's private clock far ahead so the next frames leave for the title
		// without waiting out the logo.
		Set(Engine.Find<CompanyLogoScreenBehaviour>(), "totalTimeElapsed", 50000000L);
		RunFor(1.2);
		Assert.Equal("title scene", Engine.sceneName);
	}

	[Fact]
	public void TitleClickPlaysTheSoundAndFadesToTheWorldMap()
	{
		Load("title scene");
		Assert.True(Drawn("title-screen2"));
		// ClickAt takes three frames: button down, release delivering the click, then a redraw.
		ClickAt(100, 100);
		Assert.Equal(new[] { "ButtonClickPlayer" }, AudioSource.played);
		RunFor(0.7);
		Assert.Equal("World Map Scene", Engine.sceneName);
	}

	[Fact]
	public void TitleSelectKeyStartsTheFadeOnce()
	{
		Load("title scene");
		Key(KeyCode.Space);
		Key(KeyCode.Space);
		Assert.Single(AudioSource.played);
		// Any key press sets the flag; a mouse press in a frame with no key press clears it.
		Assert.True(MenuInputManager.physicalControlsActive);
		ClickAt(10, 10);
		Assert.False(MenuInputManager.physicalControlsActive);
	}

	[Fact]
	public void OptionsSceneClickGoesToTheTutorial()
	{
		Load("options scene");
		Assert.True(Drawn("INFINITE CITY"));
		Assert.True(Drawn("(C) 2012 BLUE HARBOR STUDIOS"));
		Assert.True(Drawn("CLICK HERE TO START"));
		Click("CLICK HERE TO START");
		RunFor(0.7);
		Assert.Equal("tutorial", Engine.sceneName);
	}

	[Fact]
	public void TutorialShowsTheKeysAndTakesTheShopsStartingHealth()
	{
		// Set before loading so the tutorial reads the upgrade when it starts.
		PlayerPrefs.SetInt("Health Upgrade 1 active", 1);
		Load("tutorial");
		Assert.True(Drawn("USE THE ARROW KEYS TO MOVE"));
		Assert.Equal(15, ScoreKeeper.startingHealth);
	}

	[Fact]
	public void CreditsGoBackToTheOptionsScene()
	{
		// "credits" is not in Game.SCENES, so the test registers it before loading.
		Engine.RegisterScene("credits", typeof(CreditsScreenBehaviour));
		Load("credits");
		Assert.True(Drawn("CLICK HERE TO GO BACK"));
		Assert.False(Drawn("PRESS O TO GO BACK"));
		Key(KeyCode.Space);
		RunFor(0.7);
		Assert.Equal("options scene", Engine.sceneName);
	}

	[Fact]
	public void GameOverSavesTheHiScoreAndAddsTheCredits()
	{
		PlayerPrefs.SetInt("Player Money", 100);
		ScoreKeeper.score = 500;
		ScoreKeeper.hiScore = 200;
		ScoreKeeper.moneyEarnedThisGame = 40;
		Engine.RegisterScene("game over", typeof(GameOverScreenBehaviour));
		Load("game over");
		Assert.True(Drawn("FINAL SCORE: 500"));
		Assert.True(Drawn("NEW PERSONAL HI SCORE!"));
		Assert.Equal(500, PlayerPrefs.GetInt("Hi Score"));
		// The 100 saved plus the 40 earned gives the 140 total, which is also written back.
		Assert.True(Drawn("CREDITS EARNED THIS GAME: 40\nTOTAL CREDITS NOW: 140"));
		Assert.Equal(140, PlayerPrefs.GetInt("Player Money"));
		// LoadLevel only logs an unknown scene, so Engine.exceptions stays empty and the check in
		// Dispose passes.
		Click("SPEND CREDITS");
		RunFor(0.7);
		Assert.Equal("game over", Engine.sceneName); // "shop scene" is not a scene: logged
	}

	[Fact]
	public void GameOverBelowTheHiScoreShowsItAndMainMenuGoesToTheTitle()
	{
		ScoreKeeper.score = 100;
		ScoreKeeper.hiScore = 200;
		Engine.RegisterScene("game over", typeof(GameOverScreenBehaviour));
		Load("game over");
		Assert.True(Drawn("HI SCORE: 200"));
		// Below the hi score nothing is written, and the test's own fresh prefs file makes GetInt
		// return 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Hi Score"));
		Click("MAIN\nMENU");
		RunFor(0.7);
		Assert.Equal("title scene", Engine.sceneName);
	}
}
