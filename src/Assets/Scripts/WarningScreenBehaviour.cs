/*
 * Shows a warning and disclaimer screen for five seconds, then fades to the "company logo" scene.
 * Its Start sets up saved score, inventory, mission, ad, quest and shared style data, so those
 * systems are ready before later scenes use them.
 */
using UnityEngine;

public class WarningScreenBehaviour : MonoBehaviour
{
	Texture2D texture2D;
	GUIStyle guiStyle;
	Font font;
	bool finished;
	long lastTime;
	long totalTimeElapsed;
	SceneFadeManager fadeManager;

	// Use this for initialization
	void Start()
	{
		finished = false;
		fadeManager = new SceneFadeManager();
		fadeManager.fadeIn(1);
		// Load data, initialize inventory, initialize quest log.
		ScoreKeeper.Load();
		MissionDataManager.Init();
		AdManager.Init();
		Inventory.Init ();
		Inventory.Load ();
		QuestLog.Init ();
		// Each NPC registers its quest records after QuestLog.Init has run.
		RPGNPCBlake.setupQuestRecords();
		RPGNPCDiamond.setupQuestRecords();
		RPGNPCHajime.setupQuestRecords();
		RPGNPCJared.setupQuestRecords();
		RPGNPCKussum.setupQuestRecords();
		RPGNPCMaalik.setupQuestRecords();
		RPGNPCMary.setupQuestRecords();
		// For every configured font size, the same "comic book <size>" resource fills the normal,
		// special and comic font slots at that index. init is called only after all of these slots
		// and the button font are set.
		for (int i=0;i<GlobalStyles.getInstance().fontSizes.Length;i++)
		{
			GlobalStyles.getInstance().fonts[i] = Instantiate(Resources.Load("comic book "+GlobalStyles.getInstance().fontSizes[i].ToString())) as Font;	
			GlobalStyles.getInstance().specialFonts[i] = Instantiate(Resources.Load("comic book "+GlobalStyles.getInstance().fontSizes[i].ToString())) as Font;	
			GlobalStyles.getInstance().comicFonts[i] = Instantiate(Resources.Load("comic book "+GlobalStyles.getInstance().fontSizes[i].ToString())) as Font;	
		}
		GlobalStyles.getInstance().buttonFont = Instantiate(Resources.Load("comic book 2")) as Font;
		GlobalStyles.getInstance().init();
		Texture2D theTexture = new Texture2D(1,1);
		Color c = new Color(0,0,0,0.5f);
		theTexture.SetPixel(0, 0, c);
		theTexture.Apply();
		guiStyle = new GUIStyle();
		guiStyle.normal.textColor = new Color(255,255,255);
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.font = font;
		lastTime = System.DateTime.Now.Ticks;
	}
	
	// Update is called once per frame
	void Update()
	{
		long currentTime = System.DateTime.Now.Ticks;
		long deltaTime = currentTime-lastTime;
		lastTime = currentTime;
		// Ticks accumulate here, and 50,000,000 ticks of 100 ns each is five seconds.
		totalTimeElapsed += deltaTime;
		fadeManager.update(deltaTime);
		// finished keeps fadeOut from being requested again on the frames after the threshold is
		// crossed.
		if (totalTimeElapsed>=50000000 && !finished)
		{
			finished = true;
			fadeManager.fadeOut(1,"company logo");
		}
	}

	void OnGUI()
	{
		GUI.Label(new Rect(0,0,Screen.width,Screen.height),"WARNING:\n"+
		          "THIS GAME CONTAINS\n"+
		          "FLASHING AND FLICKERING\n"+
		          "IMAGES\n\n\n"+
		          "ALL COMPANIES AND INDIVIDUALS PORTRAYED IN THIS GAME\n"+
		          "ARE FICTIONAL. ANY SIMILARITY TO ACTUAL\n"+
		          "PERSONS OR COMPANIES IS PURELY CO-INCIDENTAL."+
		          "",GlobalStyles.getInstance().whiteStyles[GlobalStyles.MEDIUM]);
		// The veil is drawn over the text while a fade is in progress.
		if (fadeManager != null)
			if (fadeManager.veilAlpha > 0)
				GUI.Label(new Rect(0,0,Screen.width,Screen.height),"",fadeManager.veilStyle);
	}
}
