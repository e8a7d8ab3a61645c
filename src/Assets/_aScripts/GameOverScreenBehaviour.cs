/*
 * Runs the game-over screen. On start it fades in, loads the backdrop image, fonts and a
 * click-sound object, and adds this game's earned money to the saved shop balance. Each frame,
 * Update measures elapsed wall-clock ticks and feeds them to the fade manager. OnGUI lays out the
 * score text and three buttons; each button plays the click sound and starts a fade-out toward
 * another scene, and the fade veil is drawn last.
 */
using System;
using UnityEngine;

public class GameOverScreenBehaviour : MonoBehaviour
{
	private Texture2D texture2D = null;
	private GUIStyle guiStyle = null;
	private GUIStyle bigStyle = null;
	private Font font = null;
	private Font bigFont = null;
	
	private SceneFadeManager fadeManager;
	
	private GameObject buttonClickPlayer;

	
	private long lastTime;
	private long totalTimeElapsed;
	
	// Use this for initialization
	void Start ()
	{
		// Both Update and OnGUI read this fade manager, and the fade-in starts as soon as it
		// exists.
		fadeManager = new SceneFadeManager();
		fadeManager.fadeIn( .5f );
		
		// One-pixel texture of half-transparent black, used as the background of both label styles
		// built below.
		Texture2D tex = new Texture2D(1,1);
		Color col = new Color(0.0f, 0.0f, 0.0f, .5f);
		tex.SetPixel(0,0,col);
		tex.Apply();
		
		texture2D = ( Instantiate( Resources.Load("game-over") ) as Texture2D );
		
		font = ( Instantiate( Resources.Load("ethnocentric rg") ) as Font );
		bigFont = ( Instantiate( Resources.Load("ethnocentric rg 1") ) as Font ); 
		
		guiStyle = new GUIStyle();
		guiStyle.normal.textColor = new Color(255.0f,255.0f,255.0f);
		guiStyle.normal.background = tex;
		guiStyle.font = font;
		
		bigStyle = new GUIStyle();
		bigStyle.normal.textColor = new Color(255.0f,255.0f,255.0f);
		bigStyle.normal.background = tex;
		
		guiStyle.alignment = TextAnchor.MiddleCenter;
		bigStyle.alignment = TextAnchor.MiddleCenter;
		bigStyle.font = bigFont;
		
		buttonClickPlayer = ( Instantiate( Resources.Load("ButtonClickPlayer") ) as GameObject );
		
		// The money is added each time this screen starts and is saved at once, so the total shown
		// in OnGUI already includes this game.
		ShopSettings.getInstance().playerMoney += ScoreKeeper.moneyEarnedThisGame;
		ShopSettings.getInstance().save();
			
		// Seeds the tick clock so that the first Update delta measures only the time since Start.
		lastTime = DateTime.Now.Ticks;
	}
	
	void Update () {
		// DateTime ticks are 100-nanosecond units, so the value passed to the fade manager is in
		// ticks, not seconds; for example, 1/60 of a second is about 166,667 ticks.
		long current = DateTime.Now.Ticks;
		long deltaTime = current - lastTime;
		lastTime = current;
		
		fadeManager.update( deltaTime );
	}

	void OnGUI () {
		
		float buttonMarginLeft = 50.0f;
		
		// Layout example at 800x480: margin is 12, totalWidth is 776 and totalHeight is 396 (480
		// minus seven margins), so each button is 254.67 wide and 66 tall.
		float margin = Screen.height * .025f;
		
		float marginY = margin;
		
		float totalWidth = Screen.width - margin * 2.0f;
		float totalHeight = Screen.height - margin * 7.0f;

		float buttonWidth = (totalWidth - margin) / 3.0f;
		float buttonHeight = totalHeight / 6.0f;

		// buttonMarginLeft is subtracted from every y position on this screen, which shifts the
		// whole layout 50 pixels up.
		GUI.DrawTexture( new Rect(0.0f, 0.0f - buttonMarginLeft, Screen.width, Screen.height), texture2D, ScaleMode.ScaleToFit, true, 0.0f );
		
		GUI.Label( new Rect(0,Screen.height * .2f - buttonMarginLeft,Screen.width, Screen.height * .3f), 
				"FINAL SCORE: " + ScoreKeeper.score, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM] );
		// A score equal to the stored hi score also counts as new, and the hi score is written to
		// PlayerPrefs on every OnGUI pass while this holds.
		if ( ScoreKeeper.score >= ScoreKeeper.hiScore )
		{
			GUI.Label( new Rect(0,Screen.height * .4f - buttonMarginLeft,Screen.width, Screen.height * .3f), 
					"NEW PERSONAL HI SCORE!", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM] );
			PlayerPrefs.SetInt( "Hi Score", ScoreKeeper.score );
		}
		else
		{
			GUI.Label( new Rect(0,Screen.height * .4f - buttonMarginLeft,Screen.width, Screen.height * .3f), 
					"HI SCORE: " + ScoreKeeper.hiScore.ToString(), GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM] );
		}
		GUI.Label( new Rect(0,Screen.height * .5f - buttonMarginLeft,Screen.width, Screen.height * .3f), 
			"CREDITS EARNED THIS GAME: " + ScoreKeeper.moneyEarnedThisGame
			+ "\nTOTAL CREDITS NOW: " + ShopSettings.getInstance().playerMoney.ToString()
			+ "\nTRY UPGRADING IN THE SHOP!", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM] );
		
		
		
		if( GUI.Button( new Rect(margin ,Screen.height - buttonHeight - margin - buttonMarginLeft, buttonWidth, buttonHeight), 
			"SPEND CREDITS\nIN THE SHOP", GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM] ))
		{
			buttonClickPlayer.audio.Play();
			fadeManager.fadeOut(.5f, "shop scene");
		}

		
		// Button x positions step by (totalWidth + margin) / 3, which is two thirds of a margin
		// more than buttonWidth. At 800 wide this gives x = 12, 274.67 and 537.33 with 8-pixel
		// gaps, and the third button ends at 792, one margin from the right edge.
		if( GUI.Button( new Rect(margin + (totalWidth + margin) / 3.0f ,Screen.height - buttonHeight - margin - buttonMarginLeft, buttonWidth, buttonHeight), 
			"MAIN\nMENU", GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM] ))
		{
				buttonClickPlayer.audio.Play();
			fadeManager.fadeOut( .5f, "title scene");
		}
		
		if( GUI.Button( new Rect(margin + (totalWidth + margin) / 3.0f * 2.0f,Screen.height - buttonHeight - margin- buttonMarginLeft, buttonWidth, buttonHeight), 
			"LEADER\nBOARD", GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM] ))
		{
			buttonClickPlayer.audio.Play();
			fadeManager.fadeOut( .5f, "gree scene" );
		}
		
		// Drawn last so that the veil covers all text and buttons while a fade is partly visible.
		if ( fadeManager != null && fadeManager.veilAlpha > 0.0f )
		{
			GUI.Label( new Rect( 0.0f,0.0f, Screen.width, Screen.height), "", fadeManager.veilStyle );
		}
	
	}
}
