/*
 * Shows a credits screen that fades in over half a second and then draws one full-screen block of
 * credits text. The text is picked each GUI pass from the platform settings. Update measures real
 * time in DateTime ticks and passes each frame's delta to the fade manager, which OnGUI then reads
 * for its veil. It also polls MenuInputManager. A touch or click anywhere, or the menu select
 * input, starts a fade-out to the options scene.
 */
using UnityEngine;

public class CreditsScreenBehaviour : MonoBehaviour {
	
	private Texture2D texture2D;
	
	private GUIStyle guiStyle;
	private Font font;
	
	long lastTime, totalTimeElapsed;
	
	private SceneFadeManager fadeManager;
	
	private void Start ()
	{
		// The fade manager is created and started before anything else, so the veil alpha is
		// already set when the first OnGUI runs.
		fadeManager = new SceneFadeManager();
		fadeManager.fadeIn(0.5f);
		
		texture2D = Instantiate(Resources.Load("credits-title")) as Texture2D;
		
		// A 1x1 texture stretched as a background gives a uniform fill, here black at half
		// opacity.
		Texture2D guiTexture = new Texture2D(1,1);
		
		Color tempColour = new Color (0f, 0f, 0f, 0.5f);
	
		guiTexture.SetPixel (0, 0, tempColour);
		// SetPixel only changes the CPU copy of the texture; Apply uploads it so the pixel
		// actually renders.
		guiTexture.Apply();
		
		guiStyle = new GUIStyle(); 
		guiStyle.normal.background = guiTexture;
		
		guiStyle.normal.textColor = new Color (255,255,255);	
		
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.font = font;
		
		// Seeding lastTime here makes the first Update's delta measure from Start rather than from
		// tick zero.
		lastTime = System.DateTime.Now.Ticks;
	}
	
	private void Update()
	{
		// DateTime ticks are 100-nanosecond units, 10,000,000 per second, so a 60 fps frame gives
		// a delta of about 166,667.
		long nowTime = System.DateTime.Now.Ticks;
		long timeElapsed = nowTime - lastTime;
		lastTime = nowTime;
		
		// Input is polled before OnGUI reads MenuInputManager.selectPressed later in the same
		// frame.
		MenuInputManager.Update();
		
		totalTimeElapsed += timeElapsed;
	
		fadeManager.update(timeElapsed);		
	}
	
	private void OnGUI ()
	{
		//Credits
		if(PlatformSettings.FOR_OUYA)
		{	
			// The flag checked first wins over the TARGET comparison below. Each branch differs
			// only in the credits text and the prompt for going back.
			GUI.Label(new Rect (0,0,Screen.width,Screen.height), "RPG SCENE ART BY ALEX MORGAN" +
				"\nMARKETING BY SAM RIVERS" +
				"\nOTHER GRAPHICS, PROGRAMMING AND MUSIC BY CHRIS FALLOW" + 
				"\n" +
				"\nTESTERS" +
				"\nPAT LANE, ROBIN FIELD, DANA HOLT" +
				"\n" +
				"\nSOUND EFFECTS FROM FREESOUND.ORG" + 
				"\n\nbeeps-5.wav by beepcrafter, cannon.round.wav by boomfield" +
				"\nlaser02.wav by zapwright, Rainforest Morning Chorus.wav" +
				"\nby junglefolk, archi_soundscape_space3.wav by spacehum" +
				"\n20070224.siren.flac by sirenkeeper" +
				"\nambience02.wav by ambiwave" + 
				"\nUSAT BOMB.wav by blastmaker" +
				"\nsystemrestore_signalworks" +
				"\n_tonesmith.wav by tonesmith" +
				"\nlaser.wav by laserbuzz" +
				"\nNYC_street leve02l.wav by cityechoes" +
				"\nIjmuiden harbour.wav by harbourtones" +
				"\nFoundry_3.wav by foundryclang" + 
				"\n\nPRESS O TO GO BACK"
			, GlobalStyles.getInstance().normalStyles[GlobalStyles.SMALL_MEDIUM]);		
		}
		else if(PlatformSettings.TARGET == PlatformSettings.IOS || PlatformSettings.TARGET == PlatformSettings.ANDROID)
		{
			// Touch platforms share the desktop layout below; only the closing prompt differs.
			GUI.Label(new Rect (0,0,Screen.width,Screen.height), "\n\n\nGRAPHICS, PROGRAMMING AND MUSIC" +
				"\nBY CHRIS FALLOW" +
				"\n" +
				"\nSOUND EFFECTS FROM" +
				"\nFREESOUND.ORG" + 
				"\n" +
				"\ncannon.round.wav by boomfield" +
				"\nlaser02.wav by zapwright" +
				"\nRainforest Morning Chorus.wav" +
				"\nby junglefolk" +
				"\narchi_soundscape_space3.wav by spacehum" +
				"\n20070224.siren.flac by sirenkeeper" +
				"\nambience02.wav by ambiwave" + 
				"\nUSAT BOMB.wav by blastmaker" +
				"\nsystemrestore_signalworks" +
				"\n_tonesmith.wav by tonesmith" +
				"\nlaser.wav by laserbuzz" +
				"\nNYC_street leve02l.wav by cityechoes" +
				"\nIjmuiden harbour.wav by harbourtones" +
				"\nFoundry_3.wav by foundryclang" + 
				"\n\nTOUCH SCREEN TO GO BACK"
			, GlobalStyles.getInstance().normalStyles[GlobalStyles.SMALL_MEDIUM]);	
		}
		else
		{
			GUI.Label(new Rect (0,0,Screen.width,Screen.height), "\n\n\nGRAPHICS, PROGRAMMING AND MUSIC" +
				"\nBY CHRIS FALLOW" +
				"\n" +
				"\nSOUND EFFECTS FROM" +
				"\nFREESOUND.ORG" + 
				"\n" +
				"\ncannon.round.wav by boomfield" +
				"\nlaser02.wav by zapwright" +
				"\nRainforest Morning Chorus.wav" +
				"\nby junglefolk" +
				"\narchi_soundscape_space3.wav by spacehum" +
				"\n20070224.siren.flac by sirenkeeper" +
				"\nambience02.wav by ambiwave" + 
				"\nUSAT BOMB.wav by blastmaker" +
				"\nsystemrestore_signalworks" +
				"\n_tonesmith.wav by tonesmith" +
				"\nlaser.wav by laserbuzz" +
				"\nNYC_street leve02l.wav by cityechoes" +
				"\nIjmuiden harbour.wav by harbourtones" +
				"\nFoundry_3.wav by foundryclang" + 
				"\n\nCLICK HERE TO GO BACK"
			, GlobalStyles.getInstance().normalStyles[GlobalStyles.SMALL_MEDIUM]);	
		}
		
		//Invisible button
		if(GUI.Button(new Rect (0,0,Screen.width,Screen.height), string.Empty, GlobalStyles.getInstance().invisibleButtonStyle)
			|| MenuInputManager.selectPressed)
		{
			// The button covers the whole screen with an invisible style, so a tap or click
			// anywhere triggers the half-second fade-out, as does the select input.
			fadeManager.fadeOut(0.5f, "options scene");
		}
		
		// The veil is drawn last so that it covers the credits text and the button while fading.
		if(fadeManager != null && fadeManager.veilAlpha > 0)
		{
			GUI.Label(new Rect (0,0,Screen.width,Screen.height), string.Empty, fadeManager.veilStyle);	
		}
	}
}
