/*
 * Runs the title screen: it fades in over the title image, and a tap anywhere or a menu select
 * press plays a click and fades out to the world map scene. Start also resets the score to 0.
 */
using UnityEngine;
using TouchScript.Gestures;

public class TitleScreenBehaviour : MonoBehaviour
{
	Texture2D texture2D;
	GUIStyle guiStyle;
	GUIStyle bigStyle;
	SceneFadeManager fadeManager;
	GameObject buttonClickPlayer;
	bool startedFadeOut;
	
	
	long lastTime;
	long totalTimeElapsed;
	// Use this for initialization
	void Start()
	{
		fadeManager = new SceneFadeManager();
		fadeManager.fadeIn(0.5f);
		texture2D = Instantiate(Resources.Load("title-screen2")) as Texture2D;
		buttonClickPlayer = Instantiate(Resources.Load("ButtonClickPlayer")) as GameObject;
		ScoreKeeper.score = 0;
	
		lastTime = System.DateTime.Now.Ticks;
	}
	
	// Update is called once per frame
	void Update()
	{
		long currentTime = System.DateTime.Now.Ticks;
		// The fade manager is advanced by the time since the previous frame, measured in DateTime
		// ticks of 100 ns each.
		long deltaTime = currentTime-lastTime;
		lastTime = currentTime;
		MenuInputManager.Update();
		
		fadeManager.update(deltaTime);
	}

	void OnGUI()
	{
		float removeLength = 0f;

		GUI.DrawTexture(new Rect(0,0-removeLength,Screen.width,Screen.height),texture2D,ScaleMode.ScaleToFit,true,0);
		if (OuyaInputDebugger.on)
		{
			OuyaInputDebugger.Update();
			GUI.Label(new Rect(0,Screen.height*(13f/15f)-removeLength,Screen.width,Screen.height*(1f/15f)),OuyaInputDebugger.lastInputString,GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
		}
		if (GUI.Button(new Rect(0,0,Screen.width,Screen.height-removeLength),"",GlobalStyles.getInstance().invisibleButtonStyle)
		    || MenuInputManager.selectPressed)
		{
			// Guard so the click sound and fade-out start only once, even if the tap or select
			// state holds over several GUI calls.
			if (!startedFadeOut)
			{
				startedFadeOut = true;
				buttonClickPlayer.audio.Play();
				fadeManager.fadeOut(0.5f,"World Map Scene");
			}
		}
		

		// Drawn last so the fade veil covers the image and the button while its alpha is above 0.
		if (fadeManager != null)
			if (fadeManager.veilAlpha > 0)
				GUI.Label(new Rect(0,0,Screen.width,Screen.height),"",fadeManager.veilStyle);
	}
}
