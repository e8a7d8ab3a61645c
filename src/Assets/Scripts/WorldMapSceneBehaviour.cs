/*
 * Shows a world map menu with a title tab and up to three area tabs (Forest, City, Ocean). Each
 * area tab has a row of five medals for that area's levels, and choosing a tab starts a fade to
 * "rpg scene". Start loads textures, builds the navigation records and sets the area locks from a
 * saved preference. Update moves the selection and advances the fade, and OnGUI draws the tabs and
 * reacts to clicks or select presses. selectedButton is shared by the records, the tab rectangles
 * and the select checks.
 */
using UnityEngine;

public class WorldMapSceneBehaviour : MonoBehaviour
{
	Texture2D backgroundTexture; //no border version
	Texture2D padlockTexture;
	
	Texture2D tabTextureBlack; //no border version
	Texture2D tabTextureWhite;
	Texture2D tabTextureBlue;

    Texture2D noMedalTexture;
    Texture2D eMedalTexture;
    Texture2D dMedalTexture;
    Texture2D cMedalTexture;
    Texture2D bMedalTexture;
    Texture2D aMedalTexture;
	
	/// <summary>
	/// Index of the highlighted tab, used for both menuButtons and the tab rectangles: 1 is Forest,
	/// 2 City and 3 Ocean.
	/// </summary>
	int selectedButton = 0;
	
	SceneFadeManager fadeManager = null;
	
	GameObject clickSoundPlayer;
	
	long lastTime = 0;
	long totalTimeElapsed = 0;
	
	/// <summary>
	/// Set by the first tab activation, so later clicks or select presses are ignored while the
	/// fade out runs.
	/// </summary>
	bool startedFadeOut = false;
	
	MenuButtonRecord[] menuButtons;
	
	void Start ()
	{
        noMedalTexture = Instantiate( Resources.Load( "Medals/Blank Medal" ) ) as Texture2D;
        eMedalTexture = Instantiate( Resources.Load( "Medals/Green Medal" ) ) as Texture2D;
		eMedalTexture = Instantiate( Resources.Load( "Medals/Green Medal" ) ) as Texture2D;
		dMedalTexture = Instantiate( Resources.Load( "Medals/Blue Medal" ) ) as Texture2D;
		cMedalTexture = Instantiate( Resources.Load( "Medals/Bronze Medal" ) ) as Texture2D;
		bMedalTexture = Instantiate( Resources.Load( "Medals/Silver Medal" ) ) as Texture2D;
		aMedalTexture = Instantiate( Resources.Load( "Medals/Gold Medal" ) ) as Texture2D;
		
		tabTextureBlack = Instantiate( Resources.Load( "RPGAssets/BlackTab" ) ) as Texture2D;
		tabTextureWhite = Instantiate( Resources.Load( "RPGAssets/WhiteTab" ) ) as Texture2D;
		tabTextureBlue = Instantiate( Resources.Load( "RPGAssets/BlueTab" ) ) as Texture2D;
		
		clickSoundPlayer = Instantiate( Resources.Load( "ClickSoundPlayer" ) ) as GameObject;
		

        menuButtons = new MenuButtonRecord[ 4 ];

        menuButtons[ 0 ] = new MenuButtonRecord( 0, 1, 1, 1, 1, tabTextureBlue, tabTextureWhite, tabTextureWhite, null );
        menuButtons[ 1 ] = new MenuButtonRecord( 1, 3, 2, 1, 1, tabTextureBlue, tabTextureWhite, tabTextureWhite, null );
        menuButtons[ 2 ] = new MenuButtonRecord( 2, 1, 3, 1, 1, tabTextureBlue, tabTextureWhite, tabTextureWhite, null );
        menuButtons[ 3 ] = new MenuButtonRecord( 3, 2, 1, 1, 1, tabTextureBlue, tabTextureWhite, tabTextureWhite, null );

		// When this flag is set, selection starts on index 1 (the Forest tab) instead of 0 (the
		// title tab).
		if( MenuInputManager.physicalControlsActive )
		{
			selectedButton = 1;//select forest
		}

        // Tab index i above 1 is hidden when areaLocked[i - 1] is set, so areaLocked[1] hides City
        // and areaLocked[2] hides Ocean. Both branches assign, so the locks match the preference
        // whenever this scene starts.
        if( PlayerPrefs.GetInt( "FullVersionUnlocked",0 ) == 1 )
        {
            ScoreKeeper.areaLocked[ 1 ] = false;
            ScoreKeeper.areaLocked[ 2 ] = false;
        }
        else
        {
            ScoreKeeper.areaLocked[ 1 ] = true;
            ScoreKeeper.areaLocked[ 2 ] = true;
        }
		
		fadeManager = new SceneFadeManager();
		
		fadeManager.fadeIn( 0.5f );
		// Taking the time after Start's setup makes the first Update measure from here.
		lastTime = System.DateTime.Now.Ticks;
	}
	
	void Update ()
	{
		long currentTime = System.DateTime.Now.Ticks;
		// Elapsed DateTime ticks of 100 ns each; at 60 frames per second this is about 166,667
		// ticks.
		long timeDiff = currentTime - lastTime;
		
		lastTime = currentTime;
		
		MenuInputManager.Update();
		
		if( MenuInputManager.upPressed )
		{			
			// Up and down follow the links stored in the current record, so the records alone
			// define the navigation order.
			selectedButton = menuButtons[ selectedButton ].nextButtonOnUp;
		}
		
		if( MenuInputManager.downPressed )
		{
			selectedButton = menuButtons[ selectedButton ].nextButtonOnDown;
		}
		
		// For example, moving to 3 (Ocean) while areaLocked[2] is true snaps the selection back to
		// 1 (Forest).
		if( selectedButton > 1 && ScoreKeeper.areaLocked[ selectedButton - 1 ] )
		{
			selectedButton = 1; //locked areas are not drawn, so only forest can be selected
		}
		
		if( PlatformSettings.FOR_OUYA )
		{
			// On this platform, without the saved unlock, the selection is pinned to Forest
			// regardless of the navigation above.
			if( PlayerPrefs.GetInt( "FullVersionUnlocked", 0 ) == 0 )
			{
				selectedButton = 1; //force the button to just be the middle one.  The others are locked
			}
		}
		
		fadeManager.update( timeDiff );
	}
	
	/// <summary>
	/// Grade 0 maps to the blank medal and grades 1 to 5 run from green to gold, so 3 gives bronze.
	/// Any other grade also falls back to blank.
	/// </summary>
	Texture2D getMedalTextureForLevel( int areaNumber, int levelNumber )
	{
		int grade = ScoreKeeper.getGradeForLevel( areaNumber, levelNumber );
		
		switch( grade )
		{
		case 0:
			return noMedalTexture;
		case 1:
			return eMedalTexture;
		case 2:
			return dMedalTexture;
		case 3:
			return cMedalTexture;
		case 4:
			return bMedalTexture;
		case 5:
			return aMedalTexture;
		}
		return noMedalTexture;
	}
	
	//Called every frame to put the scene's buttons on the screen
	void OnGUI ()
	{
        // Recalculates the tab rectangles before any of them is read in this call.
        ScreenFitter.getInstance().updateCalculations();

        bool selectPressed = MenuInputManager.selectPressed;

        int j;
        Rect[] medalRects = new Rect[ 5 ];

        // Example: a tab at x 100 with width 400 and height 80 gives medalSize 40 and
        // innerMedalSize 32. Slot 0 lands at 100 + 400 - 200 = 300 and is moved left by (40 - 32)
        // / 2 = 4 to 296. Slot 4 lands at 456, and every medal's top is 40 below the tab's top.
        float medalSize = ScreenFitter.getInstance().worldMapBasicTabRects[ 1 ].height / 2.0f;

        float innerMedalSize = medalSize * 0.8f;

        for( j=0; j<5; j++ )
        {
			medalRects[ j ] = new Rect( ScreenFitter.getInstance().worldMapBasicTabRects[ 1 ].x + ScreenFitter.getInstance().worldMapBasicTabRects[ 1 ].width - medalSize * 5 + medalSize * j,
                                     ScreenFitter.getInstance().worldMapBasicTabRects[ 1 ].y + ScreenFitter.getInstance().worldMapBasicTabRects[ 1 ].height - medalSize,
                                    innerMedalSize,
                                    innerMedalSize );
			
			medalRects[ j ].x -= ( medalSize - innerMedalSize ) / 2.0f;
        }

        // Each tab is a black outer texture with an inner texture in the rectangle GUIHelper
        // derives from it. Tab 0 is only a title and gets no button.
        GUI.DrawTexture( ScreenFitter.getInstance().worldMapBasicTabRects[ 0 ], tabTextureBlack, ScaleMode.StretchToFill );
        GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter( ScreenFitter.getInstance().worldMapBasicTabRects[ 0 ] ), tabTextureWhite, ScaleMode.StretchToFill );

        GUI.Label( GUIHelper.TextRectFromCaptionRect( ScreenFitter.getInstance().worldMapBasicTabRects[0] ), "Choose An Area", GlobalStyles.getInstance().normalStyles[ GlobalStyles.LARGE ] );
		
        GUI.DrawTexture( ScreenFitter.getInstance().worldMapBasicTabRects[1], tabTextureBlack, ScaleMode.StretchToFill );
        GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter( ScreenFitter.getInstance().worldMapBasicTabRects[ 1 ] ), menuButtons[1].GetCurrentTexture( selectedButton ), ScaleMode.StretchToFill );
		
        for( j = 0; j < 5; j++ )
        {
            
            // Forest shows the grades of area 3, City area 1 and Ocean area 2, so area numbers
            // differ from tab indices.
            GUI.DrawTexture( medalRects[ j ], getMedalTextureForLevel( 3, j ), ScaleMode.StretchToFill, true );
        }
		
        GUI.Label( GUIHelper.TextRectFromCaptionRect( ScreenFitter.getInstance().worldMapBasicTabRects[1] ), "Forest", GlobalStyles.getInstance().normalStyles[ GlobalStyles.LARGE ] );

		// An invisible button over the whole tab takes clicks, and a select press counts only when
		// this tab is highlighted.
		if( GUI.Button( ScreenFitter.getInstance().worldMapBasicTabRects[1], "", GlobalStyles.getInstance().invisibleButtonStyle ) || ( selectPressed && selectedButton == 1 ) )
        {
            // OnGUI can run several times per frame, so this guard keeps the sound, theme and fade
            // from being triggered twice.
            if( !startedFadeOut )
            {
				startedFadeOut = true;
				
                clickSoundPlayer.audio.Play();
				
                ScoreKeeper.levelTheme = ScoreKeeper.FOREST_THEME;
				
                fadeManager.fadeOut( 0.5f, "rpg scene" );
            }
        }
				
		// A locked area's tab, medals and button are all skipped, so it can be neither seen nor
		// chosen.
		if( !ScoreKeeper.areaLocked[ 1 ] )
		{
        	GUI.DrawTexture( ScreenFitter.getInstance().worldMapBasicTabRects[2], tabTextureBlack, ScaleMode.StretchToFill );
        	GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter( ScreenFitter.getInstance().worldMapBasicTabRects[2] ), menuButtons[2].GetCurrentTexture( selectedButton ), ScaleMode.StretchToFill );

        	GUI.Label( GUIHelper.TextRectFromCaptionRect( ScreenFitter.getInstance().worldMapBasicTabRects[2] ), "City", GlobalStyles.getInstance().normalStyles[ GlobalStyles.LARGE ] );

	        for( j = 0; j < 5; j++ )
	        {
				// medalRects is reused here, with positions recomputed from the City tab's
				// rectangle using the Forest medal sizes.
				medalRects[ j ] = new Rect( ScreenFitter.getInstance().worldMapBasicTabRects[ 2 ].x + ScreenFitter.getInstance().worldMapBasicTabRects[ 2 ].width - medalSize * 5 + medalSize * j,
	                                     ScreenFitter.getInstance().worldMapBasicTabRects[ 2 ].y + ScreenFitter.getInstance().worldMapBasicTabRects[ 2 ].height - medalSize,
	                                    innerMedalSize,
	                                    innerMedalSize );
			
				medalRects[ j ].x -= ( medalSize - innerMedalSize ) / 2.0f;
				
	            GUI.DrawTexture( medalRects[ j ], getMedalTextureForLevel( 1, j ), ScaleMode.StretchToFill, true );
	        }
	
			if( MenuInputManager.selectPressed )
			{
				Debug.Log( "Select button pressed and current button index = " + selectedButton );
			}
			
			if( GUI.Button( ScreenFitter.getInstance().worldMapBasicTabRects[2], "", GlobalStyles.getInstance().invisibleButtonStyle ) || ( selectPressed && selectedButton == 2 ) )
	        {
	            if( !startedFadeOut )
	            {
					startedFadeOut = true;
					
	                clickSoundPlayer.audio.Play();
					
	                ScoreKeeper.levelTheme = ScoreKeeper.CITY_THEME;
					
	                fadeManager.fadeOut( 0.5f, "rpg scene" );
	            }
	        }
		}
		
		// Gives the same layout and activation as City, for the Ocean tab under areaLocked[2].
		if( !ScoreKeeper.areaLocked[2] )
		{
        	GUI.DrawTexture( ScreenFitter.getInstance().worldMapBasicTabRects[3], tabTextureBlack, ScaleMode.StretchToFill );
        	GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter( ScreenFitter.getInstance().worldMapBasicTabRects[ 3 ] ), menuButtons[3].GetCurrentTexture( selectedButton ), ScaleMode.StretchToFill );

	        GUI.Label( GUIHelper.TextRectFromCaptionRect( ScreenFitter.getInstance().worldMapBasicTabRects[ 3 ] ), "Ocean", GlobalStyles.getInstance().normalStyles[ GlobalStyles.LARGE ] );

	        for( j = 0; j < 5; j++ )
	        {
				medalRects[ j ] = new Rect( ScreenFitter.getInstance().worldMapBasicTabRects[ 3 ].x + ScreenFitter.getInstance().worldMapBasicTabRects[ 3 ].width - medalSize * 5 + medalSize * j,
	                                     ScreenFitter.getInstance().worldMapBasicTabRects[ 3 ].y + ScreenFitter.getInstance().worldMapBasicTabRects[ 3 ].height - medalSize,
	                                    innerMedalSize,
	                                    innerMedalSize );
			
				medalRects[ j ].x -= ( medalSize - innerMedalSize ) / 2.0f;
				
	            GUI.DrawTexture( medalRects[ j ], getMedalTextureForLevel( 2, j ), ScaleMode.StretchToFill, true );
	        }
		
			if( GUI.Button( ScreenFitter.getInstance().worldMapBasicTabRects[3], "", GlobalStyles.getInstance().invisibleButtonStyle ) || ( selectPressed && selectedButton == 3 ) )
	        {
	            if( !startedFadeOut )
	            {
					startedFadeOut = true;
					
	                clickSoundPlayer.audio.Play();
					
	                ScoreKeeper.levelTheme = ScoreKeeper.SEA_THEME;
	                fadeManager.fadeOut( 0.5f, "rpg scene" );
	            }
	        }

		}

        // The veil is drawn last so it covers every tab, and only while its alpha is above zero.
        if( fadeManager != null )
        {
            if( fadeManager.veilAlpha > 0 )
            {
                GUI.Label( new Rect( 0, 0, Screen.width, Screen.height ), string.Empty, fadeManager.veilStyle );
            }
        }
	}
}
