/*
 * Shows the how-to-play screen with instructions chosen by platform, fades in, and fades out to
 * the "test scene" scene when the screen is tapped. Start also copies the shop's starting health
 * into ScoreKeeper, which builds and loads the shop settings if nothing has used them yet.
 */
using UnityEngine;

public class TutorialScreenBehaviour : MonoBehaviour
{
	Texture2D texture2D;
	GUIStyle guiStyle;
	Font font;
	long lastTime;
	long totalTimeElapsed;
	SceneFadeManager fadeManager;
	GameObject buttonClickPlayer;
	
	// Use this for initialization
	void Start()
	{
		texture2D = Instantiate(Resources.Load("how-to-play-title")) as Texture2D;
		font = Instantiate(Resources.Load("ethnocentric rg")) as Font;
		// A 1x1 black texture at half alpha becomes the background of guiStyle.
		Texture2D theTexture = new Texture2D(1,1);
		Color c = new Color(0,0,0,0.5f);
		theTexture.SetPixel(0, 0, c);
		theTexture.Apply();
		fadeManager = new SceneFadeManager();
		fadeManager.fadeIn(0.5f);
		buttonClickPlayer = Instantiate(Resources.Load("ButtonClickPlayer")) as GameObject;
	
		lastTime = System.DateTime.Now.Ticks;
		guiStyle = new GUIStyle();
		guiStyle.normal.background = theTexture;
		guiStyle.normal.textColor = new Color(255,255,255);
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.font = font;
		ScoreKeeper.startingHealth = ShopSettings.getInstance().startingHealth;
	}
	
	// Update is called once per frame
	void Update()
	{
		long currentTime = System.DateTime.Now.Ticks;
		// The frame time in ticks drives the fade, as on the title screen.
		long deltaTime = currentTime-lastTime;
		lastTime = currentTime;

		fadeManager.update(deltaTime);
	}

	void OnGUI()
	{

		// The tap button stops this many pixels above the bottom edge, so taps on that strip do
		// not start the game.
		float removeLength = 50;
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),texture2D,ScaleMode.ScaleToFit,true,0);
		// Web builds describe keyboard controls, and every other target gets the touch
		// instructions.
		if (PlatformSettings.TARGET==PlatformSettings.WEB)
		{
			GUI.Label(new Rect(0,Screen.height*.25f,Screen.width,Screen.height),
			          "USE THE ARROW KEYS TO MOVE\nTHE SHIP AND LEFT CTRL OR\nSPACE TO FIRE."+
			          "\n\nSEE HOW LONG YOU CAN SURVIVE!\n\nCLICK HERE TO START",
			          GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
		}
		else
		{
			GUI.Label(new Rect(0,Screen.height*.05f,Screen.width,Screen.height),
			          "SWIPE ACROSS THE SCREEN\nTO MOVE THE SHIP\nYOU WILL FIRE.\nBULLETS AUTOMATICALLY.\n"+
			          "\nSEE HOW LONG YOU CAN SURVIVE!\n\nTOUCH SCREEN TO START",
			          GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
		}
		if (GUI.Button(new Rect(0,0,Screen.width,Screen.height-removeLength),"",GlobalStyles.getInstance().invisibleButtonStyle))
		{
			buttonClickPlayer.audio.Play();
			fadeManager.fadeOut(0.5f,"test scene");
		}

		// The veil is drawn after all other controls so the fade covers them.
		if (fadeManager != null)
			if (fadeManager.veilAlpha > 0)
				GUI.Label(new Rect(0,0,Screen.width,Screen.height),"",fadeManager.veilStyle);
	}

}
