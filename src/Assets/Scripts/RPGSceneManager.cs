/*
 * Runs the town hub screen between missions: it draws a background, an NPC with a typed-out speech
 * bubble and six sliding menu buttons, and carries out whatever a pressed button asks for. A press
 * only stores an action code and starts the buttons sliding out; Update moves every element each
 * frame using wall-clock ticks, and once the buttons are fully off screen onButtonsHidden runs the
 * stored action and usually slides them back in. OnGUI draws whichever layer is active (job
 * progress, the quest panel with its share options, mission details or the button menu) and turns
 * clicks or the select input into presses. Scene, NPC, quest and score data live in RPGScene, the
 * NPC objects, ScoreKeeper, QuestLog and ShopSettings, which this class reads and saves.
 */
using System;
using UnityEngine;

public class RPGSceneManager : MonoBehaviour
{
	/// <summary>
	/// State values shared by the five transition fields below. AWAITING_NEXT_STATE marks an
	/// element that has finished sliding and been snapped to its end point, and NOT_TRANSITIONING
	/// marks buttons that are settled and will accept a press.
	/// </summary>
	private const int TRANSITIONING_IN = 0;

	private const int TRANSITIONING_OUT = 1;

	private const int NOT_TRANSITIONING = 2;

	private const int AWAITING_NEXT_STATE = 3;

	private const int TALKING_TO_NPC = 4;

	private const int CHOOSING_NPC = 5;

	private const int CHOOSING_AREA = 6;

	private int interactionState;

	private float speechBubbleY;

	private float totalTransitionTime;

	private float transitionTimer;

	private Texture2D backgroundTexture;

	private Texture2D npcTexture;

	private Texture2D speechBubbleTexture;

	private Texture2D veilTexture;

	private Texture2D tabTextureWhite;

	private Texture2D tabTextureBlack;

	private Texture2D tabTextureBlue;

	private Texture2D tabTextureRed;

	private Texture2D tabTextureYellow;

	private Texture2D lootTipSack;

	private RPGScene[] scenes;

	private int pendingScene;

	private int currentScene;

	/// <summary>
	/// Gates presses: onButtonPress only acts while this is NOT_TRANSITIONING, so a click during a
	/// slide is ignored rather than queued.
	/// </summary>
	private int buttonTransitionState = NOT_TRANSITIONING;

	private int speechBubbleTransitionState = NOT_TRANSITIONING;

	private int npcTransitionState = NOT_TRANSITIONING;

	private int backgroundTransitionState = NOT_TRANSITIONING;

	private int speechTextTransitionState = NOT_TRANSITIONING;

	private SceneFadeManager fadeManager;

	private float veilAlpha;

	/// <summary>
	/// Action code and argument of the last press, stored until the slide-out finishes and
	/// onButtonsHidden runs them. Both are reset to -1 afterwards, which matches no case, so any
	/// further calls do nothing beyond the shared resets.
	/// </summary>
	private int buttonActionCode;

	private int buttonActionArg;

	private RPGNPCData npcData;

	private string tipText = string.Empty;

	/// <summary>
	/// Measured in DateTime ticks of 100 ns, so 100000 ticks is 10 ms per revealed letter, about
	/// 100 letters per second.
	/// </summary>
	private float timeBetweenSpeechBubbleLetters = 100000f;

	private GUIStyle blackBoxStyle;

	/// <summary>
	/// Tick count from the previous Update, used to compute each frame's elapsed time; every speed
	/// in this class is pixels or progress per tick rather than per second.
	/// </summary>
	private long lastTime;

	/// <summary>
	/// Always a prefix of the current NPC's line; Update appends one character at a time until the
	/// lengths match, and a press resets it to empty so the next line types out from the start.
	/// </summary>
	private string currentSpeechBubbleText;

	private float speechTextTimer;

	private RPGButtonSet areaMenu;

	private RPGButtonSet missionMenu;

	private bool doingJob;

	private int jobCode;

	private int jobPhase;

	private float jobTimer;

	/// <summary>
	/// 50000000 ticks is 5 seconds of job activity before the reward is paid; phase 1 then shows
	/// the reward for 20000000 ticks, which is 2 seconds.
	/// </summary>
	private float jobPhase0Time = 50000000f;

	private float jobPhase1Time = 20000000f;

	private GameObject hangarAmbiencePlayer;

	private GameObject cityAmbiencePlayer;

	private GameObject harbourAmbiencePlayer;

	private GameObject clickSoundPlayer;

	private GameObject questStartPlayer;

	private GameObject questCompletePlayer;

	/// <summary>
	/// Index of the quest whose start or completion panel is showing, or -1 for none. While it is
	/// not -1, OnGUI draws only that panel and returns before the button menu.
	/// </summary>
	private int showingQuestStatus = -1;

	private bool _showingMissionDilemma;

	private bool showingShareOptions;

	/// <summary>
	/// Tracks the share flow: options shown, a post in progress, or its outcome. OnPostComplete
	/// only writes an outcome while a post is in progress.
	/// </summary>
	private ShareStatus shareStatus;

	/// <summary>
	/// The shop and inventory screens are added as components on this object; while either field is
	/// non-null, menu input, the select press and the background drawing here are all skipped.
	/// </summary>
	private ShopBehaviour shop;

	private InventoryScreenBehaviour inventoryScreen;

	/// <summary>
	/// Grade per zone, 0 to 5, read once in Start for the current theme; each value picks one of
	/// the six medal textures, and any other value draws no medal.
	/// </summary>
	private int[] grades = new int[5];

	/// <summary>
	/// Ensures the save and the fade into the action level start at most once for this manager.
	/// </summary>
	private bool startedFadeToActionLevel;

	private Texture2D noMedalTexture;

	private Texture2D eMedalTexture;

	private Texture2D dMedalTexture;

	private Texture2D cMedalTexture;

	private Texture2D bMedalTexture;

	private Texture2D aMedalTexture;

	/// <summary>
	/// Navigation records for button slots 0 to 5 plus slot 6. Update follows them when a direction
	/// is pressed, and OnGUI asks each one for the tab texture to draw given the current selection.
	/// </summary>
	private MenuButtonRecord[] standardButtonControlRecords = new MenuButtonRecord[7];

	/// <summary>
	/// Selected button slot. Slot 6 is used when physical controls are off, so no real button is
	/// highlighted; slot 0 is the start when they are on.
	/// </summary>
	private int currentStandardButton = 6;

	private Texture2D fbIconTexture;

	private Texture2D twitterIconTexture;

	/// <summary>
	/// Loads every texture and sound player, builds the area and mission menus and the scenes, then
	/// enters the scene for the current level theme. Everything gotoScene uses must already exist,
	/// so that call stays last.
	/// </summary>
	private void Start()
	{
		if (MenuInputManager.physicalControlsActive)
		{
			this.currentStandardButton = 0;
		}
		// Resources.Load returns the shared asset and Instantiate makes a copy, so each field
		// holds its own object rather than the loaded asset itself.
		this.noMedalTexture = (UnityEngine.Object.Instantiate(Resources.Load("Medals/Blank Medal")) as Texture2D);
		this.eMedalTexture = (UnityEngine.Object.Instantiate(Resources.Load("Medals/Green Medal")) as Texture2D);
		this.eMedalTexture = (UnityEngine.Object.Instantiate(Resources.Load("Medals/Green Medal")) as Texture2D);
		this.dMedalTexture = (UnityEngine.Object.Instantiate(Resources.Load("Medals/Blue Medal")) as Texture2D);
		this.cMedalTexture = (UnityEngine.Object.Instantiate(Resources.Load("Medals/Bronze Medal")) as Texture2D);
		this.bMedalTexture = (UnityEngine.Object.Instantiate(Resources.Load("Medals/Silver Medal")) as Texture2D);
		this.aMedalTexture = (UnityEngine.Object.Instantiate(Resources.Load("Medals/Gold Medal")) as Texture2D);
		this.hangarAmbiencePlayer = (UnityEngine.Object.Instantiate(Resources.Load("ForestAmbiencePlayer")) as GameObject);
		this.cityAmbiencePlayer = (UnityEngine.Object.Instantiate(Resources.Load("CityAmbiencePlayer")) as GameObject);
		this.harbourAmbiencePlayer = (UnityEngine.Object.Instantiate(Resources.Load("HarbourAmbiencePlayer")) as GameObject);
		this.clickSoundPlayer = (UnityEngine.Object.Instantiate(Resources.Load("ClickSoundPlayer")) as GameObject);
		this.questStartPlayer = (UnityEngine.Object.Instantiate(Resources.Load("QuestStartPlayer")) as GameObject);
		this.questCompletePlayer = (UnityEngine.Object.Instantiate(Resources.Load("QuestCompletePlayer")) as GameObject);
		// A 1x1 black texture used as the background of blackBoxStyle, which draws the dark box
		// behind the job messages.
		Texture2D blackPixel = new Texture2D(1, 1);
		blackPixel.SetPixel(0, 0, Color.black);
		blackPixel.Apply();
		this.currentSpeechBubbleText = string.Empty;
		this.blackBoxStyle = new GUIStyle();
		this.blackBoxStyle.normal.background = blackPixel;
		this.fadeManager = new SceneFadeManager();
		// Seeding lastTime here keeps the first Update from seeing an elapsed time measured from
		// tick zero.
		this.lastTime = DateTime.Now.Ticks;
		this.tipText = string.Empty;
		// -1 means no scene has been shown yet, so the first gotoScene stops no ambience player.
		this.currentScene = -1;
		this.pendingScene = -1;
		this.speechBubbleTexture = (UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/SpeechBubble")) as Texture2D);
		this.tabTextureWhite = (UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/WhiteTab")) as Texture2D);
		this.tabTextureYellow = (UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/YellowTab")) as Texture2D);
		this.tabTextureBlack = (UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/BlackTab")) as Texture2D);
		this.tabTextureRed = (UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/RedTab")) as Texture2D);
		this.tabTextureBlue = (UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/BlueTab")) as Texture2D);
		this.lootTipSack = (UnityEngine.Object.Instantiate(Resources.Load("GUILootSack")) as Texture2D);
		this.npcData = new RPGNPCData();
		// Six entries, each pairing a caption with the action code that onButtonsHidden handles:
		// 18 opens the mission menu, 13 the shop, 22 the talk menu, 23 the inventory, 17 returns
		// to the world map and 24 opens options.
		this.areaMenu = new RPGButtonSet();
		this.areaMenu.buttons[0].caption = "Fly Mission";
		this.areaMenu.buttons[0].actionCode = 18;
		this.areaMenu.buttons[0].actionArg = 0;
		this.areaMenu.buttons[0].visible = true;
		this.areaMenu.buttons[1].caption = "Shop";
		this.areaMenu.buttons[1].actionCode = 13;
		this.areaMenu.buttons[1].actionArg = 1;
		this.areaMenu.buttons[1].visible = true;
		this.areaMenu.buttons[2].caption = "Talk";
		this.areaMenu.buttons[2].actionCode = 22;
		this.areaMenu.buttons[2].actionArg = 2;
		this.areaMenu.buttons[2].visible = true;
		this.areaMenu.buttons[3].caption = "Quests/Inventory";
		this.areaMenu.buttons[3].actionCode = 23;
		this.areaMenu.buttons[3].actionArg = 3;
		this.areaMenu.buttons[3].visible = true;
		this.areaMenu.buttons[4].caption = "Leave";
		this.areaMenu.buttons[4].actionCode = 17;
		this.areaMenu.buttons[4].actionArg = 3;
		this.areaMenu.buttons[4].visible = true;
		this.areaMenu.buttons[5].caption = "Options";
		this.areaMenu.buttons[5].actionCode = 24;
		this.areaMenu.buttons[5].actionArg = 3;
		this.areaMenu.buttons[5].visible = true;
		this.missionMenu = new RPGButtonSet();
		// One button per zone with the caption "Zone n" plus the high score for the current theme.
		// A zone's button is hidden while ScoreKeeper marks it locked, and its action arg is the
		// zone index that onButtonPress later stores as the difficulty level.
		for (int i = 0; i < 5; i++)
		{
			this.missionMenu.buttons[i].caption = "Zone " + (i + 1) + "\nHI: " + ScoreKeeper.missionHighScores[ScoreKeeper.levelTheme, i];
			this.missionMenu.buttons[i].actionCode = 19;
			this.missionMenu.buttons[i].actionArg = i;
			this.missionMenu.buttons[i].visible = !ScoreKeeper.missionLocked[ScoreKeeper.levelTheme, i];
			this.grades[i] = ScoreKeeper.getGradeForLevel(ScoreKeeper.levelTheme, i);
		}
		// Action code 1 makes onButtonsHidden call leaveArea on the scene.
		this.missionMenu.buttons[5].caption = "Back";
		this.missionMenu.buttons[5].actionCode = 1;
		this.missionMenu.buttons[5].actionArg = 3;
		this.missionMenu.buttons[5].visible = true;
		// The array has ten slots and is indexed by ScoreKeeper.levelTheme through gotoScene;
		// slots 1 to 3 get NPCs and both menus.
		this.scenes = new RPGScene[10];
		this.scenes[0] = new RPGScene("Hangar", "RPGAssets/Hangar");
		this.scenes[1] = new RPGScene("Downtown", "RPGAssets/City Street");
		this.scenes[1].addNPC(this.npcData.getNPCByName("Diamond"));
		this.scenes[1].addNPC(this.npcData.getNPCByName("Kusum"));
		this.scenes[1].addNPC(this.npcData.getNPCByName("Jared"));
		this.scenes[1].setAreaMenu(this.areaMenu);
		this.scenes[1].missionMenu = this.missionMenu;
		this.scenes[2] = new RPGScene("Waterfront", "RPGAssets/Waterfront");
		this.scenes[2].addNPC(this.npcData.getNPCByName("Mary"));
		this.scenes[2].addNPC(this.npcData.getNPCByName("Blake"));
		this.scenes[2].setAreaMenu(this.areaMenu);
		this.scenes[2].missionMenu = this.missionMenu;
		this.scenes[3] = new RPGScene(string.Empty, "RPGAssets/Village_colour");
		this.scenes[3].addNPC(this.npcData.getNPCByName("Hajime"));
		this.scenes[3].addNPC(this.npcData.getNPCByName("Maalik"));
		this.scenes[3].setAreaMenu(this.areaMenu);
		this.scenes[3].missionMenu = this.missionMenu;
		this.scenes[4] = new RPGScene("Waterfront", "RPGAssets/University");
		// The first argument of each record is its own slot. Records 0 to 5 point at other slots
		// among 0 to 5, while record 6 points only at slot 0.
		this.standardButtonControlRecords[6] = new MenuButtonRecord(6, 0, 0, 0, 0, this.tabTextureBlue, this.tabTextureWhite, this.tabTextureYellow, null);
		this.standardButtonControlRecords[0] = new MenuButtonRecord(0, 5, 1, 3, 3, this.tabTextureBlue, this.tabTextureWhite, this.tabTextureYellow, null);
		this.standardButtonControlRecords[1] = new MenuButtonRecord(1, 0, 2, 4, 4, this.tabTextureBlue, this.tabTextureWhite, this.tabTextureYellow, null);
		this.standardButtonControlRecords[2] = new MenuButtonRecord(2, 1, 3, 5, 5, this.tabTextureBlue, this.tabTextureWhite, this.tabTextureYellow, null);
		this.standardButtonControlRecords[3] = new MenuButtonRecord(3, 2, 4, 0, 0, this.tabTextureBlue, this.tabTextureWhite, this.tabTextureYellow, null);
		this.standardButtonControlRecords[4] = new MenuButtonRecord(4, 3, 5, 1, 1, this.tabTextureBlue, this.tabTextureWhite, this.tabTextureYellow, null);
		this.standardButtonControlRecords[5] = new MenuButtonRecord(5, 4, 0, 2, 2, this.tabTextureBlue, this.tabTextureWhite, this.tabTextureYellow, null);
		this.fbIconTexture = (UnityEngine.Object.Instantiate(Resources.Load("Social/Facebook Icon")) as Texture2D);
		this.twitterIconTexture = (UnityEngine.Object.Instantiate(Resources.Load("Social/Twitter Icon")) as Texture2D);
		this.gotoScene(ScoreKeeper.levelTheme);
	}

	/// <summary>
	/// Picks the starting selection after the buttons hide: slot 0 with physical controls, moving
	/// down past invisible buttons, otherwise slot 6 so nothing is highlighted.
	/// </summary>
	private void ResetToDefaultButton()
	{
		if (MenuInputManager.physicalControlsActive)
		{
			this.currentStandardButton = 0;
			int skippedButtons = 0;
			if (this.scenes[this.currentScene] != null)
			{
				// Caps the search at 20 extra moves so a set with no visible button along this
				// path cannot loop forever; the selection is then left on whatever slot it
				// reached.
				while (!this.scenes[this.currentScene].getCurrentButtonSet().buttons[this.currentStandardButton].visible)
				{
					skippedButtons++;
					if (skippedButtons > 20)
					{
						break;
					}
					this.currentStandardButton = this.standardButtonControlRecords[this.currentStandardButton].nextButtonOnDown;
				}
			}
		}
		else
		{
			this.currentStandardButton = 6;
		}
	}

	/// <summary>
	/// Stops the ambience of the scene being left, then shows the new one. The start and stop lists
	/// use the same scene indices, so whichever loop fadeInCurrentScene started is the one stopped
	/// here.
	/// </summary>
	public void gotoScene(int sceneNumber)
	{
		if (this.currentScene == 3)
		{
			this.hangarAmbiencePlayer.audio.Stop();
		}
		else if (this.currentScene == 1)
		{
			this.cityAmbiencePlayer.audio.Stop();
		}
		else if (this.currentScene == 2)
		{
			this.harbourAmbiencePlayer.audio.Stop();
		}
		this.currentScene = sceneNumber;
		this.showCurrentScene();
	}

	/// <summary>
	/// Resets the scene, loads its background, puts the scene into its leaveArea state and starts
	/// every fade and slide-in; the order matters because fadeInCurrentScene reads the NPC chosen
	/// by the reset.
	/// </summary>
	private void showCurrentScene()
	{
		this.setupScene(this.currentScene);
		this.scenes[this.currentScene].leaveArea();
		this.fadeInCurrentScene();
	}

	private void onBGFadeOutComplete()
	{
	}

	private void onBGFadeInComplete()
	{
	}

	/// <summary>
	/// The previous background copy is destroyed before the new one is loaded, so only one
	/// instantiated background exists at a time.
	/// </summary>
	private void setupScene(int sceneNumber)
	{
		this.currentScene = sceneNumber;
		this.scenes[this.currentScene].reset();
		if (this.backgroundTexture != null)
		{
			UnityEngine.Object.Destroy(this.backgroundTexture);
		}
		this.backgroundTexture = (UnityEngine.Object.Instantiate(Resources.Load(this.scenes[this.currentScene].getBGTextureName())) as Texture2D);
	}

	/// <summary>
	/// Does nothing if the scene has no current NPC; otherwise replaces the old NPC texture copy
	/// with a fresh one for the selected NPC.
	/// </summary>
	private void setupCurrentNPC()
	{
		if (this.scenes[this.currentScene].getCurrentNPC() != null)
		{
			if (this.npcTexture != null)
			{
				UnityEngine.Object.Destroy(this.npcTexture);
			}
			this.npcTexture = (UnityEngine.Object.Instantiate(Resources.Load(this.scenes[this.currentScene].getCurrentNPC().getTextureName())) as Texture2D);
		}
	}

	/// <summary>
	/// With an NPC present it loads its texture and starts the NPC and speech bubble sliding in;
	/// without one the tip text is cleared. Buttons and background always start transitioning in.
	/// </summary>
	private void fadeInCurrentScene()
	{
		this.fadeManager.fadeIn(ScreenFitter.getInstance().rpgScreenFaderTime);
		if (this.scenes[this.currentScene].getCurrentNPC() != null)
		{
			this.setupCurrentNPC();
			this.npcTransitionState = TRANSITIONING_IN;
			this.speechBubbleTransitionState = TRANSITIONING_IN;
		}
		else
		{
			this.tipText = string.Empty;
		}
		if (this.currentScene == 3)
		{
			this.hangarAmbiencePlayer.audio.Play();
		}
		else if (this.currentScene == 1)
		{
			this.cityAmbiencePlayer.audio.Play();
		}
		else if (this.currentScene == 2)
		{
			this.harbourAmbiencePlayer.audio.Play();
		}
		this.buttonTransitionState = TRANSITIONING_IN;
		this.backgroundTransitionState = TRANSITIONING_IN;
	}

	private void fadeOutCurrentScene()
	{
		this.currentSpeechBubbleText = string.Empty;
		this.speechTextTransitionState = NOT_TRANSITIONING;
		this.fadeManager.fadeOut(ScreenFitter.getInstance().rpgScreenFaderTime, string.Empty);
		this.backgroundTransitionState = TRANSITIONING_OUT;
	}

	/// <summary>
	/// Snaps all six buttons to their resting positions once the slide-in ends, and starts the
	/// speech text typing out so the NPC's line appears only after the menu has settled.
	/// </summary>
	private void setAllButtonsToShowing()
	{
		for (int i = 0; i < 6; i++)
		{
			this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x = ScreenFitter.getInstance().rpgButtonShowingXs[i];
			this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].y = ScreenFitter.getInstance().rpgButtonShowingYs[i];
			this.speechTextTransitionState = TRANSITIONING_IN;
		}
	}

	/// <summary>
	/// Used when the slide-out ends so every button rests exactly at its hidden position, even when
	/// one overshoots during a large frame.
	/// </summary>
	private void setAllButtonsToHidden()
	{
		for (int i = 0; i < 6; i++)
		{
			this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x = ScreenFitter.getInstance().rpgButtonHiddenXs[i];
			this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].y = ScreenFitter.getInstance().rpgButtonHiddenYs[i];
		}
	}

	/// <summary>
	/// Advances every timed effect by the same elapsed tick count in this order: screen fade, job
	/// timer, menu navigation, button slides, speech bubble, NPC slide, and the letter-by-letter
	/// speech text.
	/// </summary>
	private void Update()
	{
		// DateTime ticks are 100 ns, so a frame at 60 fps gives about 166667 elapsed ticks.
		long ticks = DateTime.Now.Ticks;
		long elapsedTicks = ticks - this.lastTime;
		this.lastTime = ticks;
		bool buttonsHiddenHandled = false;
		if (this.fadeManager != null)
		{
			this.fadeManager.update(elapsedTicks);
		}
		// Job flow: after 5 seconds the NPC's reward is added to the saved money and phase 1
		// begins; after 2 more seconds the conversation closes and the buttons slide back in. The
		// reward is paid once because the phase moves to 1 in the same step.
		if (this.doingJob)
		{
			this.jobTimer += elapsedTicks;
			if (this.jobPhase == 0 && this.jobTimer >= this.jobPhase0Time)
			{
				this.jobPhase = 1;
				this.jobTimer = 0f;
				ShopSettings.getInstance().playerMoney += this.scenes[this.currentScene].getCurrentNPC().jobReward;
				ShopSettings.getInstance().save();
			}
			else if (this.jobPhase == 1 && this.jobTimer >= this.jobPhase1Time)
			{
				this.doingJob = false;
				this.scenes[this.currentScene].leaveConversation();
				this.buttonTransitionState = TRANSITIONING_IN;
			}
		}
		ScreenFitter.getInstance().updateCalculations();
		int skippedButtons = 0;
		// Menu navigation is skipped while the shop or inventory component exists, since those
		// screens own the input then.
		if (this.scenes[this.currentScene] != null && this.shop == null && this.inventoryScreen == null)
		{
			MenuInputManager.Update();
			if (MenuInputManager.upPressed)
			{
				Debug.Log("Up Pressed in Menu");
				// Each direction moves to the neighbour named in the current slot's record and
				// keeps going in that direction past hidden buttons, giving up after 20 extra
				// moves.
				this.currentStandardButton = this.standardButtonControlRecords[this.currentStandardButton].nextButtonOnUp;
				while (!this.scenes[this.currentScene].getCurrentButtonSet().buttons[this.currentStandardButton].visible)
				{
					skippedButtons++;
					if (skippedButtons > 20)
					{
						break;
					}
					this.currentStandardButton = this.standardButtonControlRecords[this.currentStandardButton].nextButtonOnUp;
				}
			}
			else if (MenuInputManager.downPressed)
			{
				Debug.Log("Down Pressed in Menu");
				this.currentStandardButton = this.standardButtonControlRecords[this.currentStandardButton].nextButtonOnDown;
				while (!this.scenes[this.currentScene].getCurrentButtonSet().buttons[this.currentStandardButton].visible)
				{
					skippedButtons++;
					if (skippedButtons > 20)
					{
						break;
					}
					this.currentStandardButton = this.standardButtonControlRecords[this.currentStandardButton].nextButtonOnDown;
				}
			}
			else if (MenuInputManager.leftPressed)
			{
				Inventory.leftPressed = true;
				Debug.Log("Left Pressed in Menu");
				this.currentStandardButton = this.standardButtonControlRecords[this.currentStandardButton].nextButtonOnLeft;
				while (!this.scenes[this.currentScene].getCurrentButtonSet().buttons[this.currentStandardButton].visible)
				{
					skippedButtons++;
					if (skippedButtons > 20)
					{
						break;
					}
					this.currentStandardButton = this.standardButtonControlRecords[this.currentStandardButton].nextButtonOnLeft;
				}
			}
			else if (MenuInputManager.rightPressed)
			{
				Debug.Log("Right Pressed in Menu");
				this.currentStandardButton = this.standardButtonControlRecords[this.currentStandardButton].nextButtonOnRight;
				while (!this.scenes[this.currentScene].getCurrentButtonSet().buttons[this.currentStandardButton].visible)
				{
					skippedButtons++;
					if (skippedButtons > 20)
					{
						break;
					}
					this.currentStandardButton = this.standardButtonControlRecords[this.currentStandardButton].nextButtonOnRight;
				}
			}
		}
		if (this.backgroundTransitionState == TRANSITIONING_IN)
		{
			if (this.fadeManager.veilAlpha == 0f)
			{
				this.onBGFadeInComplete();
			}
		}
		else if (this.backgroundTransitionState == TRANSITIONING_OUT && this.fadeManager.veilAlpha == 1f)
		{
			this.onBGFadeOutComplete();
		}
		// Buttons 0 to 2 slide right to appear and 3 to 5 slide left. As soon as any one reaches
		// its resting x, all six are snapped there and the state becomes NOT_TRANSITIONING, so
		// presses are accepted again.
		if (this.buttonTransitionState == TRANSITIONING_IN)
		{
			for (int i = 0; i < 3; i++)
			{
				this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x += ScreenFitter.getInstance().rpgButtonPixelsPerTick * elapsedTicks;
				if (this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x >= ScreenFitter.getInstance().rpgButtonShowingXs[i])
				{
					this.setAllButtonsToShowing();
					this.buttonTransitionState = NOT_TRANSITIONING;
				}
			}
			for (int i = 3; i < 6; i++)
			{
				this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x -= ScreenFitter.getInstance().rpgButtonPixelsPerTick * elapsedTicks;
				if (this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x <= ScreenFitter.getInstance().rpgButtonShowingXs[i])
				{
					this.setAllButtonsToShowing();
					this.buttonTransitionState = NOT_TRANSITIONING;
				}
			}
		}
		else if (this.buttonTransitionState == TRANSITIONING_OUT)
		{
			for (int i = 0; i < 3; i++)
			{
				this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x -= ScreenFitter.getInstance().rpgButtonPixelsPerTick * elapsedTicks;
				if (this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x <= ScreenFitter.getInstance().rpgButtonHiddenXs[i])
				{
					this.setAllButtonsToHidden();
					// If the stored action does not slide the buttons back in (shop, inventory,
					// quest panel, scene load), this branch repeats each frame; those calls see
					// action code -1 and only reset the selection and tip text.
					if (!buttonsHiddenHandled)
					{
						buttonsHiddenHandled = true;
						this.onButtonsHidden();
					}
				}
			}
			for (int i = 3; i < 6; i++)
			{
				this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x += ScreenFitter.getInstance().rpgButtonPixelsPerTick * elapsedTicks;
				if (this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x >= ScreenFitter.getInstance().rpgButtonHiddenXs[i])
				{
					this.setAllButtonsToHidden();
					if (!buttonsHiddenHandled)
					{
						buttonsHiddenHandled = true;
						this.onButtonsHidden();
					}
				}
			}
		}
		// The bubble moves down by increasing y. On arrival it is snapped, its state becomes
		// AWAITING_NEXT_STATE, and text reveal starts from a zero timer so the first letter waits
		// a full interval.
		if (this.speechBubbleTransitionState == TRANSITIONING_IN)
		{
			this.speechBubbleY += ScreenFitter.getInstance().rpgSpeechBubblePixelsPerTick * elapsedTicks;
			if (this.speechBubbleY >= ScreenFitter.getInstance().rpgSpeechBubbleShowingY)
			{
				this.speechBubbleY = ScreenFitter.getInstance().rpgSpeechBubbleShowingY;
				this.speechBubbleTransitionState = AWAITING_NEXT_STATE;
				this.speechTextTransitionState = TRANSITIONING_IN;
				this.speechTextTimer = 0f;
			}
		}
		else if (this.speechBubbleTransitionState == TRANSITIONING_OUT)
		{
			this.speechBubbleY -= ScreenFitter.getInstance().rpgSpeechBubblePixelsPerTick * elapsedTicks;
			if (this.speechBubbleY <= ScreenFitter.getInstance().rpgSpeechBubbleHiddenY)
			{
				this.speechBubbleY = ScreenFitter.getInstance().rpgSpeechBubbleHiddenY;
				this.speechBubbleTransitionState = AWAITING_NEXT_STATE;
			}
		}
		// The NPC slides in by decreasing x toward its showing position and out by increasing x
		// toward its hidden position, snapping at each end.
		if (this.scenes[this.currentScene].getCurrentNPC() != null)
		{
			if (this.npcTransitionState == TRANSITIONING_IN)
			{
				this.scenes[this.currentScene].getCurrentNPC().x -= ScreenFitter.getInstance().rpgNPCPixelsPerTick * elapsedTicks;
				if (this.scenes[this.currentScene].getCurrentNPC().x <= ScreenFitter.getInstance().rpgNPCShowingX)
				{
					this.scenes[this.currentScene].getCurrentNPC().x = ScreenFitter.getInstance().rpgNPCShowingX;
					this.npcTransitionState = AWAITING_NEXT_STATE;
				}
			}
			else if (this.npcTransitionState == TRANSITIONING_OUT)
			{
				this.scenes[this.currentScene].getCurrentNPC().x += ScreenFitter.getInstance().rpgNPCPixelsPerTick * elapsedTicks;
				if (this.scenes[this.currentScene].getCurrentNPC().x >= ScreenFitter.getInstance().rpgNPCHiddenX)
				{
					this.scenes[this.currentScene].getCurrentNPC().x = ScreenFitter.getInstance().rpgNPCHiddenX;
					this.npcTransitionState = AWAITING_NEXT_STATE;
				}
			}
			if (this.speechTextTransitionState == TRANSITIONING_IN)
			{
				if (this.scenes[this.currentScene].getCurrentNPC().getCurrentSpeechBubbleText() != null)
				{
					if (this.currentSpeechBubbleText.Length < this.scenes[this.currentScene].getCurrentNPC().getCurrentSpeechBubbleText().Length)
					{
						// Elapsed ticks build up in speechTextTimer and each full 100000 ticks
						// adds one letter, with the remainder carried over. Example: with the
						// timer at 0, a 250000 tick frame adds 2 letters and leaves 50000.
						int lettersToAdd = 0;
						this.speechTextTimer += elapsedTicks;
						while (this.speechTextTimer >= this.timeBetweenSpeechBubbleLetters)
						{
							this.speechTextTimer -= this.timeBetweenSpeechBubbleLetters;
							lettersToAdd++;
						}
						for (int i = 0; i < lettersToAdd; i++)
						{
							// Checked on each letter because a long frame can award more letters
							// than remain in the line.
							if (this.currentSpeechBubbleText.Length < this.scenes[this.currentScene].getCurrentNPC().getCurrentSpeechBubbleText().Length)
							{
								this.currentSpeechBubbleText += this.scenes[this.currentScene].getCurrentNPC().getCurrentSpeechBubbleText().Substring(this.currentSpeechBubbleText.Length, 1);
							}
						}
					}
				}
				else
				{
					MonoBehaviour.print("Current Speech Bubble text is null");
				}
			}
		}
	}

	/// <summary>
	/// Outcome of a post. It is ignored unless a post is still in progress, so a result arriving
	/// after Cancel has returned to the options leaves that screen unchanged.
	/// </summary>
	public void OnPostComplete(bool postResult)
	{
		if (this.shareStatus == ShareStatus.shareInProgress)
		{
			this.shareStatus = (postResult ? ShareStatus.shareComplete : ShareStatus.shareFailed);
		}
	}

	/// <summary>
	/// Draws one layer per frame in priority order: the job box, then the quest panel (which
	/// returns early), then the area title, mission details, NPC, buttons, tip and speech text.
	/// Buttons here are activated by a click or by select on the highlighted slot.
	/// </summary>
	private void OnGUI()
	{
		bool selectPressed = false;
		// The select press is ignored while the shop or inventory screen is open so it cannot also
		// trigger a hub button underneath.
		if (this.shop == null && this.inventoryScreen == null)
		{
			selectPressed = MenuInputManager.selectPressed;
		}
		if (this.backgroundTexture != null && this.shop == null && this.inventoryScreen == null)
		{
			GUI.DrawTexture(ScreenFitter.getInstance().RPGBGRect, this.backgroundTexture, ScaleMode.ScaleToFit, true, 0f);
		}
		// The fade veil is drawn right after the background, so it darkens the background while
		// the NPC, buttons and text drawn later stay on top of it.
		if (this.fadeManager != null && this.fadeManager.veilAlpha > 0f)
		{
			GUI.Label(new Rect(0f, 0f, Screen.width, Screen.height), string.Empty, this.fadeManager.veilStyle);
		}
		if (this.doingJob)
		{
			// The box covers the band from 10% of the screen height down to about 56.7%, and the
			// job message is centred in the same rectangle.
			GUI.Box(new Rect(0f, Screen.height * 0.1f, Screen.width, Screen.height * 0.466667f), string.Empty, this.blackBoxStyle);
			if (this.jobPhase == 0)
			{
				GUI.Label(new Rect(0f, Screen.height * 0.1f, Screen.width, Screen.height * 0.466667f), this.scenes[this.currentScene].getCurrentNPC().jobActivityString, GlobalStyles.getInstance().whiteStyles[GlobalStyles.MEDIUM]);
			}
			else
			{
				GUI.Label(new Rect(0f, Screen.height * 0.1f, Screen.width, Screen.height * 0.466667f), "Got " + this.scenes[this.currentScene].getCurrentNPC().jobReward + " credits!", GlobalStyles.getInstance().whiteStyles[GlobalStyles.MEDIUM]);
			}
		}
		else
		{
			// Quest panel flow: the status view offers OK and, when the platform flag checked
			// below is not set, a Share button that switches to the share options, whose Back
			// returns here.
			if (this.showingQuestStatus != -1)
			{
				if (this.showingShareOptions)
				{
					if (this.shareStatus == ShareStatus.showingOptions)
					{
						GUI.DrawTexture(ScreenFitter.getInstance().missionEndTitleRect, this.tabTextureBlack, ScaleMode.StretchToFill, true);
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndTitleRect), this.tabTextureWhite, ScaleMode.StretchToFill, true);
						GUI.DrawTexture(ScreenFitter.getInstance().missionEndScoreRect, this.tabTextureBlack, ScaleMode.StretchToFill, true);
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndScoreRect), this.tabTextureWhite, ScaleMode.StretchToFill, true);
						GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndTitleRect), "Share With:", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
						GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndScoreRect), "Facebook", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
						// Either share button only sets the status to in progress; the outcome
						// arrives through OnPostComplete.
						if (GUI.Button(ScreenFitter.getInstance().missionEndScoreRect, string.Empty, GUIStyle.none))
						{
							Debug.Log("Button to share on Facebook clicked");
							this.shareStatus = ShareStatus.shareInProgress;
						}
						GUI.DrawTexture(ScreenFitter.getInstance().missionEndCoinsRect, this.tabTextureBlack, ScaleMode.StretchToFill, true);
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndCoinsRect), this.tabTextureWhite, ScaleMode.StretchToFill, true);
						GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndCoinsRect), "Twitter", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
						if (GUI.Button(ScreenFitter.getInstance().missionEndCoinsRect, string.Empty, GUIStyle.none))
						{
							Debug.Log("Button to share on Twitter clicked");
							this.shareStatus = ShareStatus.shareInProgress;
						}
						GUI.DrawTexture(ScreenFitter.getInstance().missionEndShareBackRect, this.tabTextureBlack, ScaleMode.StretchToFill, true);
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndShareBackRect), this.tabTextureWhite, ScaleMode.StretchToFill, true);
						GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndShareBackRect), "Back", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
						if (GUI.Button(ScreenFitter.getInstance().missionEndShareBackRect, string.Empty, GUIStyle.none))
						{
							this.showingShareOptions = false;
						}
					}
					else if (this.shareStatus == ShareStatus.shareInProgress || this.shareStatus == ShareStatus.shareComplete || this.shareStatus == ShareStatus.shareFailed)
					{
						GUI.DrawTexture(ScreenFitter.getInstance().cancelLikeButtonRect, this.tabTextureBlack, ScaleMode.StretchToFill, true);
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().cancelLikeButtonRect), this.tabTextureWhite, ScaleMode.StretchToFill, true);
						GUI.DrawTexture(ScreenFitter.getInstance().likeOrFollowStatusRect, this.tabTextureBlack, ScaleMode.StretchToFill, true);
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().likeOrFollowStatusRect), this.tabTextureWhite, ScaleMode.StretchToFill, true);
						if (this.shareStatus == ShareStatus.shareInProgress)
						{
							GUI.Label(ScreenFitter.getInstance().likeOrFollowStatusRect, "Posting,\nPlease wait...", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
							GUI.Label(ScreenFitter.getInstance().cancelLikeButtonRect, "Cancel", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
						}
						else if (this.shareStatus == ShareStatus.shareComplete)
						{
							GUI.Label(ScreenFitter.getInstance().likeOrFollowStatusRect, "Post Complete!", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
							GUI.Label(ScreenFitter.getInstance().cancelLikeButtonRect, "OK", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
						}
						else
						{
							GUI.Label(ScreenFitter.getInstance().likeOrFollowStatusRect, "Sorry, there was a problem.\nPlease try again later.", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
							GUI.Label(ScreenFitter.getInstance().cancelLikeButtonRect, "OK", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
						}
						// The same button reads Cancel while posting and OK afterwards, and in
						// every case returns to the share options.
						if (GUI.Button(ScreenFitter.getInstance().cancelLikeButtonRect, string.Empty, GUIStyle.none))
						{
							this.shareStatus = ShareStatus.showingOptions;
						}
					}
				}
				else
				{
					GUI.DrawTexture(new Rect(ScreenFitter.getInstance().questStatusBoxX, ScreenFitter.getInstance().questStatusBoxY, ScreenFitter.getInstance().questStatusBoxWidth, ScreenFitter.getInstance().questStatusBoxHeight), this.tabTextureBlack, ScaleMode.StretchToFill, true, 0f);
					GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(ScreenFitter.getInstance().questStatusBoxX, ScreenFitter.getInstance().questStatusBoxY, ScreenFitter.getInstance().questStatusBoxWidth, ScreenFitter.getInstance().questStatusBoxHeight)), this.tabTextureWhite, ScaleMode.StretchToFill, true, 0f);
					string title = string.Empty;
					string body = string.Empty;
					Rect okRect = new Rect(0f, 0f, 0f, 0f);
					// A quest that is opened but not completed shows its opening text and a tip
					// about loot sacks; a completed one shows its closing text with a reward list.
					if (QuestLog.currentQuest.opened && !QuestLog.currentQuest.completed)
					{
						title = "You Started a New Quest!";
						body = QuestLog.currentQuest.openingDescription;
						GUI.DrawTexture(ScreenFitter.getInstance().questStatusLootTipRect, this.tabTextureBlack, ScaleMode.StretchToFill, true, 0f);
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().questStatusLootTipRect), this.tabTextureBlue, ScaleMode.StretchToFill, true, 0f);
						GUI.DrawTexture(ScreenFitter.getInstance().questStatusLootTipImageRect, this.lootTipSack, ScaleMode.StretchToFill, true, 0f);
						GUI.Label(ScreenFitter.getInstance().questStatusLootTipCaptionRect, "Grab the loot sacks in the levels to\npick up the items for your quest!", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
						okRect = new Rect(ScreenFitter.getInstance().questStatusButtonX, ScreenFitter.getInstance().questStatusButtonY, ScreenFitter.getInstance().questStatusButtonWidth, ScreenFitter.getInstance().questStatusButtonHeight);
					}
					else if (QuestLog.currentQuest.opened && QuestLog.currentQuest.completed)
					{
						title = "Quest Complete!";
						body = QuestLog.currentQuest.completedDescription;
						body += "\nRewards: ";
						// Rewards are joined with commas, and a comma is placed before an item
						// only when something precedes it. Example: 50 credits and items Gear
						// (quantity 3) and Map give "Rewards: 50 credits, Gear x 3, Map".
						if (QuestLog.currentQuest.creditReward > 0)
						{
							body += QuestLog.currentQuest.creditReward + " credits";
						}
						for (int i = 0; i < QuestLog.currentQuest.rewardItems.Count; i++)
						{
							if (i > 0 || QuestLog.currentQuest.creditReward > 0)
							{
								body += ", ";
							}
							body += QuestLog.currentQuest.rewardItems[i].description;
							if (QuestLog.currentQuest.rewardItems[i].quantity > 1)
							{
								body += " x " + QuestLog.currentQuest.rewardItems[i].quantity;
							}
						}
						okRect = ScreenFitter.getInstance().questCompleteOKRect;
						if (!PlatformSettings.FOR_OUYA)
						{
							GUI.DrawTexture(ScreenFitter.getInstance().questCompleteShareRect, this.tabTextureBlack, ScaleMode.StretchToFill, true, 0f);
							GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().questCompleteShareRect), this.tabTextureWhite, ScaleMode.StretchToFill, true, 0f);
							GUI.Label(ScreenFitter.getInstance().questCompleteShareCaptionRect, "Share!", GlobalStyles.getInstance().normalStyles[GlobalStyles.SPEECH_BUBBLE]);
							GUI.DrawTexture(ScreenFitter.getInstance().questCompleteShareFBIconRect, this.fbIconTexture, ScaleMode.StretchToFill, true);
							GUI.DrawTexture(ScreenFitter.getInstance().questCompleteShareTwitterIconRect, this.twitterIconTexture, ScaleMode.StretchToFill, true);
							if (GUI.Button(ScreenFitter.getInstance().questCompleteShareRect, string.Empty, GUIStyle.none))
							{
								this.showingShareOptions = true;
							}
						}
						else
						{
							// With no Share button on this platform, the OK button is moved right
							// by half its width.
							okRect.x += okRect.width / 2f;
						}
					}
					GUI.Label(ScreenFitter.getInstance().questStatusSubTitleRect, "\"" + QuestLog.currentQuest.title + "\"", GlobalStyles.getInstance().normalStyles[GlobalStyles.SPEECH_BUBBLE]);
					GUI.Label(new Rect(ScreenFitter.getInstance().questStatusTitleX, ScreenFitter.getInstance().questStatusTitleY, ScreenFitter.getInstance().questStatusTitleWidth, ScreenFitter.getInstance().questStatusTitleHeight), title, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
					GUI.Label(new Rect(ScreenFitter.getInstance().questStatusBodyX, ScreenFitter.getInstance().questStatusBodyY, ScreenFitter.getInstance().questStatusBodyWidth, ScreenFitter.getInstance().questStatusBodyHeight), body, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
					GUI.DrawTexture(okRect, this.tabTextureBlack, ScaleMode.StretchToFill, true, 0f);
					if (PlatformSettings.FOR_OUYA)
					{
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(okRect), this.tabTextureBlue, ScaleMode.StretchToFill, true, 0f);
					}
					else
					{
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(okRect), this.tabTextureWhite, ScaleMode.StretchToFill, true, 0f);
					}
					GUI.Label(okRect, "OK", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
					// OK closes the panel, moves the NPC to a random conversation node and slides
					// the buttons back in, which the action that opened the panel did not do.
					if (GUI.Button(okRect, string.Empty, GUIStyle.none) || selectPressed)
					{
						this.clickSoundPlayer.audio.Play();
						this.showingQuestStatus = -1;
						this.scenes[this.currentScene].getCurrentNPC().switchToRandomConversationNode();
						this.buttonTransitionState = TRANSITIONING_IN;
					}
				}
				return;
			}
			// While the scene is in its leaving-area state, its area title for the current theme
			// is shown; on the flagged platform without the unlocked full version, an upgrade
			// prompt is added and start loads the upgrade scene.
			if (this.scenes[this.currentScene].isLeavingArea && this.shop == null && this.inventoryScreen == null)
			{
				GUI.DrawTexture(new Rect(ScreenFitter.getInstance().areaCaptionTitleX, ScreenFitter.getInstance().areaCaptionTitleY, ScreenFitter.getInstance().areaCaptionTitleWidth, ScreenFitter.getInstance().areaCaptionTitleHeight), this.tabTextureBlack, ScaleMode.StretchToFill, true, 0f);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(ScreenFitter.getInstance().areaCaptionTitleX, ScreenFitter.getInstance().areaCaptionTitleY, ScreenFitter.getInstance().areaCaptionTitleWidth, ScreenFitter.getInstance().areaCaptionTitleHeight)), this.tabTextureWhite, ScaleMode.StretchToFill, true, 0f);
				GUI.Label(GUIHelper.TextRectFromCaptionRect(new Rect(ScreenFitter.getInstance().areaCaptionTitleX, ScreenFitter.getInstance().areaCaptionTitleY, ScreenFitter.getInstance().areaCaptionTitleWidth, ScreenFitter.getInstance().areaCaptionTitleHeight)), ScoreKeeper.areaTitles[ScoreKeeper.levelTheme], GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
				if (PlatformSettings.FOR_OUYA && PlayerPrefs.GetInt("FullVersionUnlocked", 0) == 0)
				{
					GUI.DrawTexture(new Rect(ScreenFitter.getInstance().rpgTipTextX, ScreenFitter.getInstance().rpgTipTextY, ScreenFitter.getInstance().rpgTipTextWidth, ScreenFitter.getInstance().rpgTipTextHeight), this.tabTextureBlack, ScaleMode.StretchToFill, false);
					GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(ScreenFitter.getInstance().rpgTipTextX, ScreenFitter.getInstance().rpgTipTextY, ScreenFitter.getInstance().rpgTipTextWidth, ScreenFitter.getInstance().rpgTipTextHeight)), this.tabTextureWhite, ScaleMode.StretchToFill, false);
					GUI.Label(new Rect(ScreenFitter.getInstance().rpgTipTextX, ScreenFitter.getInstance().rpgTipTextY, ScreenFitter.getInstance().rpgTipTextWidth, ScreenFitter.getInstance().rpgTipTextHeight), "Press Y to upgrade\nto the full game\nand unlock the\ncity and ocean\nareas!", GlobalStyles.getInstance().blackStyles[GlobalStyles.MEDIUM]);
					if (MenuInputManager.startPressed)
					{
						Application.LoadLevel("ProductUpgradeScene");
					}
				}
			}
			// Mission details for the zone stored in ScoreKeeper.difficultyLevel, which
			// onButtonPress set from the zone button's argument; the title shows that index plus
			// one.
			if (this._showingMissionDilemma)
			{
				string dilemmaText = ScoreKeeper.missionTitles[ScoreKeeper.levelTheme] + " Zone " + (ScoreKeeper.difficultyLevel + 1) + "\n\n";
				switch (ScoreKeeper.difficultyLevel)
				{
				case 0:
					dilemmaText += "Enemy Strength: Lowest\n";
					break;
				case 1:
					dilemmaText += "Enemy Strength: Low\n";
					break;
				case 2:
					dilemmaText += "Enemy Strength: Medium\n";
					break;
				case 3:
					dilemmaText += "Enemy Strength: High\n";
					break;
				case 4:
					dilemmaText += "Enemy Strength: Highest\n";
					break;
				}
				dilemmaText += "Your Top Score For This Mission: " + ScoreKeeper.missionHighScores[ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel] + "\n\n";
				dilemmaText += "Loot Found Here:\n" + MissionDataManager.GetLootListForMission(ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel) + "\n";
				dilemmaText += "Would You Like To Fly This Mission?";
				GUI.DrawTexture(new Rect(ScreenFitter.getInstance().missionDilemmaTitleX, ScreenFitter.getInstance().missionDilemmaTitleY, ScreenFitter.getInstance().missionDilemmaTitleWidth, ScreenFitter.getInstance().missionDilemmaTitleHeight), this.tabTextureBlack, ScaleMode.StretchToFill, true, 0f);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(ScreenFitter.getInstance().missionDilemmaTitleX, ScreenFitter.getInstance().missionDilemmaTitleY, ScreenFitter.getInstance().missionDilemmaTitleWidth, ScreenFitter.getInstance().missionDilemmaTitleHeight)), this.tabTextureWhite, ScaleMode.StretchToFill, true, 0f);
				GUI.Label(new Rect(ScreenFitter.getInstance().missionDilemmaTitleX, ScreenFitter.getInstance().missionDilemmaTitleY, ScreenFitter.getInstance().missionDilemmaTitleWidth, ScreenFitter.getInstance().missionDilemmaTitleHeight), dilemmaText, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
				// The medal is a square of 10% of the box width in the top-right corner, nudged 2%
				// of the width inward from the right and down from the top.
				Rect medalRect = new Rect(ScreenFitter.getInstance().missionDilemmaTitleX + ScreenFitter.getInstance().missionDilemmaTitleWidth * 0.9f, ScreenFitter.getInstance().missionDilemmaTitleY, ScreenFitter.getInstance().missionDilemmaTitleWidth * 0.1f, ScreenFitter.getInstance().missionDilemmaTitleWidth * 0.1f);
				medalRect.x -= ScreenFitter.getInstance().missionDilemmaTitleWidth * 0.02f;
				medalRect.y += ScreenFitter.getInstance().missionDilemmaTitleWidth * 0.02f;
				switch (this.grades[ScoreKeeper.difficultyLevel])
				{
				case 0:
					GUI.DrawTexture(medalRect, this.noMedalTexture, ScaleMode.StretchToFill, true);
					break;
				case 1:
					GUI.DrawTexture(medalRect, this.eMedalTexture, ScaleMode.StretchToFill, true);
					break;
				case 2:
					GUI.DrawTexture(medalRect, this.dMedalTexture, ScaleMode.StretchToFill, true);
					break;
				case 3:
					GUI.DrawTexture(medalRect, this.cMedalTexture, ScaleMode.StretchToFill, true);
					break;
				case 4:
					GUI.DrawTexture(medalRect, this.bMedalTexture, ScaleMode.StretchToFill, true);
					break;
				case 5:
					GUI.DrawTexture(medalRect, this.aMedalTexture, ScaleMode.StretchToFill, true);
					break;
				}
			}
			if (this.scenes[this.currentScene] != null)
			{
				if (this.scenes[this.currentScene].getCurrentNPC() != null)
				{
					GUI.DrawTexture(new Rect(ScreenFitter.getInstance().rpgSpeechBubbleShowingX, this.speechBubbleY, ScreenFitter.getInstance().rpgSpeechBubbleWidth, ScreenFitter.getInstance().rpgSpeechBubbleHeight), this.speechBubbleTexture, ScaleMode.ScaleToFit, true, 0f);
					if (this.npcTexture == null)
					{
						MonoBehaviour.print("NPC texture is null");
					}
					else if (PlatformSettings.FOR_OUYA)
					{
						// On the flagged platform the NPC, and the speech text below, are drawn
						// 10% of the screen height lower than elsewhere.
						GUI.DrawTexture(new Rect(this.scenes[this.currentScene].getCurrentNPC().x, this.scenes[this.currentScene].getCurrentNPC().y + Screen.height * 0.1f, ScreenFitter.getInstance().rpgNPCWidth, ScreenFitter.getInstance().rpgNPCHeight), this.npcTexture, ScaleMode.ScaleToFit, true, 0f);
					}
					else
					{
						GUI.DrawTexture(new Rect(this.scenes[this.currentScene].getCurrentNPC().x, this.scenes[this.currentScene].getCurrentNPC().y, ScreenFitter.getInstance().rpgNPCWidth, ScreenFitter.getInstance().rpgNPCHeight), this.npcTexture, ScaleMode.ScaleToFit, true, 0f);
					}
				}
				float medalInset = 0.1f;
				for (int i = 0; i < this.scenes[this.currentScene].getCurrentButtonSet().buttons.Length; i++)
				{
					if (this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].visible)
					{
						GUI.DrawTexture(new Rect(this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x, this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].y, ScreenFitter.getInstance().rpgButtonWidth, ScreenFitter.getInstance().rpgButtonHeight), this.tabTextureBlack, ScaleMode.StretchToFill, true, 0f);
						// The inner tab texture comes from record i, given the current selection,
						// which is how the highlighted button is drawn differently.
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x, this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].y, ScreenFitter.getInstance().rpgButtonWidth, ScreenFitter.getInstance().rpgButtonHeight)), this.standardButtonControlRecords[i].GetCurrentTexture(this.currentStandardButton), ScaleMode.StretchToFill, true, 0f);
						if (GUI.Button(new Rect(this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x, this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].y, ScreenFitter.getInstance().rpgButtonWidth, ScreenFitter.getInstance().rpgButtonHeight), this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].caption, GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM]) || (selectPressed && i == this.currentStandardButton))
						{
							this.clickSoundPlayer.audio.Play();
							this.onButtonPress(i);
						}
						// Zone buttons 0 to 4 of the mission menu get a medal; for buttons 0 to 2
						// it sits at the right end of the button and for 3 and 4 at the left end.
						if (this.scenes[this.currentScene].isShowingMissionMenu && i < 5)
						{
							Rect zoneMedalRect;
							if (i < 3)
							{
								zoneMedalRect = new Rect(this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x, this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].y, ScreenFitter.getInstance().rpgButtonWidth, ScreenFitter.getInstance().rpgButtonHeight);
								zoneMedalRect.x += ScreenFitter.getInstance().rpgButtonWidth - ScreenFitter.getInstance().rpgButtonHeight;
							}
							else
							{
								zoneMedalRect = new Rect(this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].x, this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].y, ScreenFitter.getInstance().rpgButtonWidth, ScreenFitter.getInstance().rpgButtonHeight);
							}
							// The medal is a square inset by 10% of the button height on each
							// side. Example: a height of 100 gives an 80 by 80 medal placed 10 in
							// and 10 down.
							zoneMedalRect.x += ScreenFitter.getInstance().rpgButtonHeight * medalInset;
							zoneMedalRect.y += ScreenFitter.getInstance().rpgButtonHeight * medalInset;
							zoneMedalRect.width = ScreenFitter.getInstance().rpgButtonHeight - ScreenFitter.getInstance().rpgButtonHeight * medalInset * 2f;
							zoneMedalRect.height = zoneMedalRect.width;
							switch (this.grades[i])
							{
							case 0:
								GUI.DrawTexture(zoneMedalRect, this.noMedalTexture, ScaleMode.StretchToFill, true);
								break;
							case 1:
								GUI.DrawTexture(zoneMedalRect, this.eMedalTexture, ScaleMode.StretchToFill, true);
								break;
							case 2:
								GUI.DrawTexture(zoneMedalRect, this.dMedalTexture, ScaleMode.StretchToFill, true);
								break;
							case 3:
								GUI.DrawTexture(zoneMedalRect, this.cMedalTexture, ScaleMode.StretchToFill, true);
								break;
							case 4:
								GUI.DrawTexture(zoneMedalRect, this.bMedalTexture, ScaleMode.StretchToFill, true);
								break;
							case 5:
								GUI.DrawTexture(zoneMedalRect, this.aMedalTexture, ScaleMode.StretchToFill, true);
								break;
							}
						}
					}
				}
				if (this.tipText != string.Empty)
				{
					GUI.Box(new Rect(ScreenFitter.getInstance().rpgTipTextX, ScreenFitter.getInstance().rpgTipTextY, ScreenFitter.getInstance().rpgTipTextWidth, ScreenFitter.getInstance().rpgTipTextHeight), string.Empty, GlobalStyles.getInstance().nearWhiteBoxStyle);
					GUI.Label(new Rect(ScreenFitter.getInstance().rpgTipTextX, ScreenFitter.getInstance().rpgTipTextY, ScreenFitter.getInstance().rpgTipTextWidth, ScreenFitter.getInstance().rpgTipTextHeight), this.tipText, GlobalStyles.getInstance().blackStyles[GlobalStyles.MEDIUM]);
				}
				if (PlatformSettings.FOR_OUYA)
				{
					GUI.Label(new Rect(ScreenFitter.getInstance().rpgSpeechTextX, ScreenFitter.getInstance().rpgSpeechTextY + Screen.height * 0.1f, ScreenFitter.getInstance().rpgSpeechTextWidth + 20f, ScreenFitter.getInstance().rpgSpeechTextHeight + 20f), this.currentSpeechBubbleText, GlobalStyles.getInstance().speechBubbleStyles[GlobalStyles.SPEECH_BUBBLE]);
				}
				else
				{
					GUI.Label(new Rect(ScreenFitter.getInstance().rpgSpeechTextX, ScreenFitter.getInstance().rpgSpeechTextY, ScreenFitter.getInstance().rpgSpeechTextWidth + 20f, ScreenFitter.getInstance().rpgSpeechTextHeight + 20f), this.currentSpeechBubbleText, GlobalStyles.getInstance().speechBubbleStyles[GlobalStyles.SPEECH_BUBBLE]);
				}
			}
		}
	}

	private void transitionOutCurrentScene()
	{
	}

	private void transitionInNewScene(int newScene)
	{
	}

	/// <summary>
	/// Runs the action stored at press time once the buttons are off screen. Most cases change the
	/// scene's menu or conversation and then set the buttons sliding in again; the shop, inventory,
	/// quest and scene-loading cases leave them hidden.
	/// </summary>
	private void onButtonsHidden()
	{
		this.ResetToDefaultButton();
		this._showingMissionDilemma = false;
		this.tipText = string.Empty;
		switch (this.buttonActionCode)
		{
		case 0:
			// Code 0 moves the NPC's conversation to the node in the argument; onButtonPress also
			// maps code 16 to this case.
			this.scenes[this.currentScene].getCurrentNPC().switchToConversationNode(this.buttonActionArg);
			this.buttonTransitionState = TRANSITIONING_IN;
			break;
		case 2:
			MonoBehaviour.print("Leaving conversation");
			this.tipText = string.Empty;
			this.scenes[this.currentScene].leaveConversation();
			this.buttonTransitionState = TRANSITIONING_IN;
			break;
		case 10:
			// Code 10 selects the NPC by argument, loads its texture, picks a random conversation
			// node and slides NPC, bubble and buttons in together.
			this.scenes[this.currentScene].selectNPC(this.buttonActionArg);
			this.setupCurrentNPC();
			this.scenes[this.currentScene].getCurrentNPC().switchToRandomConversationNode();
			this.speechBubbleTransitionState = TRANSITIONING_IN;
			this.npcTransitionState = TRANSITIONING_IN;
			this.buttonTransitionState = TRANSITIONING_IN;
			break;
		case 1:
			this.tipText = string.Empty;
			this.scenes[this.currentScene].leaveArea();
			this.buttonTransitionState = TRANSITIONING_IN;
			break;
		case 18:
			this.tipText = string.Empty;
			this.currentStandardButton = 0;
			this.scenes[this.currentScene].showMissionMenu();
			this.buttonTransitionState = TRANSITIONING_IN;
			break;
		case 19:
			this.tipText = string.Empty;
			// Code 19 highlights slot 2 and turns on the mission details, whose zone was already
			// stored as the difficulty level at press time.
			this.currentStandardButton = 2;
			this.scenes[this.currentScene].showMissionDilemma();
			this._showingMissionDilemma = true;
			this.buttonTransitionState = TRANSITIONING_IN;
			break;
		case 17:
			this.Save();
			Application.LoadLevel("World Map Scene");
			break;
		case 24:
			this.Save();
			ScoreKeeper.lastSceneVisited = "rpg scene";
			Application.LoadLevel("options scene");
			break;
		case 12:
		case 22:
			this.scenes[this.currentScene].enterArea();
			this.buttonTransitionState = TRANSITIONING_IN;
			break;
		case 20:
			// Starting a quest shows the quest panel; the buttons return only when its OK is
			// pressed.
			this.startQuest(this.buttonActionArg);
			this.Save();
			QuestLog.Save();
			break;
		case 21:
			this.completeQuest(this.buttonActionArg);
			break;
		case 8:
			this.gotoScene(this.buttonActionArg);
			break;
		case 9:
			// Code 9 resets the level result, copies the saved starting health into ScoreKeeper,
			// saves the scene and fades into the action level over 0.5 seconds.
			if (!this.startedFadeToActionLevel)
			{
				this.startedFadeToActionLevel = true;
				if (PlatformSettings.showingAd)
				{
					PlatformSettings.showingAd = false;
				}
				ScoreKeeper.levelFinishedState = ScoreKeeper.NOT_DONE_LEVEL;
				ScoreKeeper.startingHealth = ShopSettings.getInstance().startingHealth;
				this.Save();
				this.fadeManager.fadeOut(0.5f, "test scene");
			}
			break;
		case 13:
			// The shop is added as a component and given the current background and a reference
			// back to this manager so it can call LeaveShop when it closes.
			base.gameObject.AddComponent<ShopBehaviour>();
			this.shop = base.GetComponent<ShopBehaviour>();
			this.shop.backgroundTexture = this.backgroundTexture;
			this.shop.parent = this;
			break;
		case 23:
			base.gameObject.AddComponent<InventoryScreenBehaviour>();
			this.inventoryScreen = base.GetComponent<InventoryScreenBehaviour>();
			this.inventoryScreen.backgroundTexture = this.backgroundTexture;
			this.inventoryScreen.parent = this;
			break;
		case 15:
			// Code 15 marks the job as done for today on the NPC and starts the two-phase timer
			// that Update advances; buttons stay hidden until the job finishes.
			this.doingJob = true;
			this.scenes[this.currentScene].getCurrentNPC().registerDoingJobForToday();
			this.jobCode = this.scenes[this.currentScene].getCurrentNPC().jobCode;
			this.jobPhase = 0;
			this.jobTimer = 0f;
			break;
		}
		this.buttonActionCode = -1;
		this.buttonActionArg = -1;
	}

	private void Save()
	{
		this.scenes[this.currentScene].save();
	}

	/// <summary>
	/// Plays the start sound, opens the quest in QuestLog and saves it, and sets showingQuestStatus
	/// so OnGUI shows the quest panel.
	/// </summary>
	private void startQuest(int questIndex)
	{
		this.questStartPlayer.audio.Play();
		QuestLog.startQuest(questIndex);
		this.showingQuestStatus = questIndex;
		QuestLog.Save();
	}

	/// <summary>
	/// Same as startQuest for completion, and the inventory is also saved.
	/// </summary>
	private void completeQuest(int questIndex)
	{
		this.questCompletePlayer.audio.Play();
		QuestLog.completeQuest(questIndex);
		this.showingQuestStatus = questIndex;
		QuestLog.Save();
		Inventory.Save();
	}

	/// <summary>
	/// Called by the shop when it closes. Unity's overloaded equality makes the destroyed component
	/// compare equal to null, which re-enables input and background drawing here.
	/// </summary>
	public void LeaveShop()
	{
		UnityEngine.Object.Destroy(this.shop);
		this.buttonTransitionState = TRANSITIONING_IN;
	}

	public void LeaveInventory()
	{
		UnityEngine.Object.Destroy(this.inventoryScreen);
		this.buttonTransitionState = TRANSITIONING_IN;
	}

	/// <summary>
	/// Finds the first button in the current set with action code 2 and, if the buttons are
	/// settled, starts the same slide-out as pressing it. If a slide is running nothing happens; if
	/// no such button exists it loads the world map.
	/// </summary>
	private void handleBackPress()
	{
		for (int i = 0; i < this.scenes[this.currentScene].getCurrentButtonSet().buttons.Length; i++)
		{
			if (this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].actionCode != 2)
			{
				continue;
			}
			if (this.buttonTransitionState == NOT_TRANSITIONING)
			{
				this.buttonActionCode = this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].actionCode;
				this.buttonActionArg = this.scenes[this.currentScene].getCurrentButtonSet().buttons[i].actionArg;
				this.buttonTransitionState = TRANSITIONING_OUT;
				this.speechTextTransitionState = NOT_TRANSITIONING;
				this.currentSpeechBubbleText = string.Empty;
				this.speechBubbleTransitionState = TRANSITIONING_OUT;
				this.npcTransitionState = TRANSITIONING_OUT;
			}
			return;
		}
		Debug.Log("BackPressed");
		Application.LoadLevel("World Map Scene");
	}

	/// <summary>
	/// Presses are ignored during any button slide. Otherwise the action is stored for
	/// onButtonsHidden, the buttons start sliding out and the speech text is cleared; some codes
	/// also start the background, bubble or NPC moving out.
	/// </summary>
	private void onButtonPress(int buttonIndex)
	{
		if (this.buttonTransitionState == NOT_TRANSITIONING)
		{
			ScoreKeeper.levelFinishedState = ScoreKeeper.NOT_DONE_LEVEL;
			this.buttonActionCode = this.scenes[this.currentScene].getCurrentButtonSet().buttons[buttonIndex].actionCode;
			this.buttonActionArg = this.scenes[this.currentScene].getCurrentButtonSet().buttons[buttonIndex].actionArg;
			this.buttonTransitionState = TRANSITIONING_OUT;
			this.speechTextTransitionState = NOT_TRANSITIONING;
			this.currentSpeechBubbleText = string.Empty;
			if (this.buttonActionCode == 19)
			{
				ScoreKeeper.difficultyLevel = this.buttonActionArg;
			}
			if (this.buttonActionCode == 8)
			{
				this.backgroundTransitionState = TRANSITIONING_OUT;
			}
			if (this.buttonActionCode == 2)
			{
				this.speechBubbleTransitionState = TRANSITIONING_OUT;
				this.npcTransitionState = TRANSITIONING_OUT;
			}
			if (this.buttonActionCode == 16)
			{
				if (this.scenes[this.currentScene].getCurrentNPC().isJobAvailable())
				{
					this.buttonActionCode = 0;
					this.buttonActionArg = this.scenes[this.currentScene].getCurrentNPC().jobAvailableNode;
				}
				else
				{
					this.buttonActionCode = 0;
					this.buttonActionArg = this.scenes[this.currentScene].getCurrentNPC().jobUnavailableNode;
				}
			}
			if (this.buttonActionCode == 15)
			{
				this.speechBubbleTransitionState = TRANSITIONING_OUT;
				this.npcTransitionState = TRANSITIONING_OUT;
			}
			// Code 13 hides the background, speech bubble and NPC as well as the buttons before
			// the shop opens.
			if (this.buttonActionCode == 13)
			{
				this.backgroundTransitionState = TRANSITIONING_OUT;
				this.speechBubbleTransitionState = TRANSITIONING_OUT;
				this.npcTransitionState = TRANSITIONING_OUT;
			}
		}
	}
}
