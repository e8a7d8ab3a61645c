using UnityEngine;

/// <summary>
/// Static state shared across scenes. Load and Save mirror part of it into PlayerPrefs, with keys
/// such as "missionLocked_2_3" for theme 2, mission 3.
/// </summary>
public class ScoreKeeper {
	public static int startingHealth = 1000*10;
	
	public static int score;
	public static int hiScore;
	public static bool TOUCH_SCREEN = false;
	
	// theme
	public const int DESERT_THEME = 0;
	public const int CITY_THEME = 1;
	public const int SEA_THEME = 2;
	public const int FOREST_THEME = 3;
	public const int TUNDRA_THEME = 4;
	public const int TOTAL_THEMES = 5;
	
	public const int MISSIONS_PER_THEME = 5;
	
	// states
	public const int NOT_DONE_LEVEL = 0;
	public const int LEVEL_COMPLETED = 1;
	public const int LEVEL_FAILED = 2;
	
	// money
	public static int moneyEarnedThisGame;
	
	// difficulty level
	public static int difficultyLevel = 0;
	
	// grade of last completed level
	public static int lastLevelGrade = 0;
	
	// once we finish a level, we are set to LEVEL_COMPLETED or LEVEL_FAILED
	public static int levelFinishedState;
	
	// current theme of level
	public static int levelTheme;
	
	// which areas are un- or locked
	public static bool[] areaLocked = new bool[TOTAL_THEMES]{true,true,true,false,true};
	public static bool[,] missionLocked = new bool[TOTAL_THEMES,MISSIONS_PER_THEME];
	public static bool[,] missionScores = new bool[TOTAL_THEMES,MISSIONS_PER_THEME];
	public static int[,] missionGrades = new int[TOTAL_THEMES,MISSIONS_PER_THEME];
	public static int[,] missionHighScores = new int[TOTAL_THEMES,MISSIONS_PER_THEME];
	
	// give nice names to the theme buttons
	public static string[] areaTitles = new string[TOTAL_THEMES]{"Desert Hangar","Downtown","Harbour","City Outskirts","University"};
	public static string[] missionTitles = new string[TOTAL_THEMES]{"Desert","City","Sea","Forest","Tundra"};
	
	// track the last scene we visited for returning
	public static string lastSceneVisited;
	
	// track special scene to reload
	public static int pendingRPGScene = 0;
	
	
	/* Loads what we need to store between scenes.
	 * 
	 */
	public static void Load() {
		// get which scenes are locked
		for (int i=0; i<TOTAL_THEMES; ++i) {
			areaLocked[i] = GetBoolFromPrefsInt("areaLocked_" + i);
			for (int j=0; j<MISSIONS_PER_THEME; ++j) {
				missionLocked[i,j] = GetBoolFromPrefsInt("missionLocked_" + i + "_" + j);
				// The first mission of every theme stays playable, whatever was stored.
				if (j==0) missionLocked[i,j] = false;
				
				// scores
				missionHighScores[i,j] = PlayerPrefs.GetInt("missionHighScores_" + i + "_" + j, 0);
			}
		}
		
		// Runs after the loop, so no stored value can lock the forest area.
		missionLocked[FOREST_THEME,0] = false;
		areaLocked[FOREST_THEME] = false; // forest the 1st mission always  unlocked
	}
	
	/// <summary>
	/// A missing key reads as 1, so anything never saved counts as locked.
	/// </summary>
	static bool GetBoolFromPrefsInt(string key) {
		int iVal = PlayerPrefs.GetInt(key,1);
		return (iVal==0) ? false : true;
	}
	
	static void SetPrefsIntFromBool(string key, bool theVal) {
		PlayerPrefs.SetInt(key, (theVal) ? 1 : 0);
	}
	
	/* Save what we need for later scenes.
	 * 
	 */
	public static void Save(bool newHighScore) {
		// difficultyLevel is the mission index here. It must stay within 0 to MISSIONS_PER_THEME -
		// 1, or the array access throws.
		if (newHighScore) missionHighScores[levelTheme, difficultyLevel] = hiScore;
		
		Save();
	}
	
	public static void Save() {
		for (int i=0; i<TOTAL_THEMES; ++i) {
			SetPrefsIntFromBool("areaLocked_" + i, areaLocked[i]);
			for (int j=0; j<MISSIONS_PER_THEME; ++j) {
				SetPrefsIntFromBool("missionLocked_" + i + "_" + j, missionLocked[i,j]);
				
				// save the mission grade
				PlayerPrefs.SetInt("missionGrade_" + i + "_" + j, missionGrades[i,j]);
				
				// save the mission high score
				PlayerPrefs.SetInt("missionHighScores_" + i + "_" + j, missionHighScores[i,j]);
			}
		}
	}
	
	
	/* Remove any persistant data stored.
	 * 
	 */
	public static void reset() {
		// Wipes every PlayerPrefs key, not only the ones written here. The static arrays keep
		// their values until Load runs again.
		PlayerPrefs.DeleteAll();
	}
	
	/* Given the theme name, level number, and a grade result.
	 * Sets the grade (score) for the level, but only if higher scoring
	 * than any grade already achieved on that level.
	 * 
	 */
	public static void setGradeForLevel(int theTheme, int levelNumber, int newGrade) {
		// Recorded even when the grade is not a new best, so getLastGradeString shows the latest
		// run.
		lastLevelGrade = newGrade;
		
		// These keys go straight to PlayerPrefs, apart from the missionGrade_ keys that Save
		// writes.
		int previousGradeScore = PlayerPrefs.GetInt("Level Grade "+theTheme+"_"+levelNumber,0);
		
		// only update if higher than prevous grade
		if (newGrade > previousGradeScore) {
			PlayerPrefs.SetInt("Level Grade "+theTheme+"_"+levelNumber,newGrade);
		}
	}
	
	/* Returns the grade attained for the supplied
	 * area + level combination.  Returns 0 by
	 * default for a level they have not completed.
	 * 
	 */
	public static int getGradeForLevel(int areaNumber, int levelNumber) {
		return PlayerPrefs.GetInt("Level Grade " + areaNumber + "_" + levelNumber, 0);
	}
	
	
	/* Returns the grade attained in the LAST level completed.
	 * Or an empty string if no grade to speak of.
	 * 
	 */
	public static string getLastGradeString() {
		// Grades run from 1 (E) to 5 (A). Any value outside 0 to 5 gives an empty string.
		switch (lastLevelGrade) {
			case 0:
				return ", No Grade";
			case 1:
				return ", Grade E";
			case 2:
				return ", Grade D";
			case 3:
				return ", Grade C";
			case 4:
				return ", Grade B";
			case 5:
				return ", Grade A";
			default:
				return string.Empty; // no grade entry
		}
	}
	
	/* Also returns the grade attained for the supplied
	 * area + level combination.  Returns "-" by
	 * default for a level they have not completed.
	 * 
	 */
	public static string getStringGradeForLevel(int areaNumber, int levelNumber) {
		int grade = PlayerPrefs.GetInt("Level Grade " + areaNumber + "_" + levelNumber, 0);
		
		switch (grade) {
			case 0:
				return "-";
			case 1:
				return "E";
			case 2:
				return "D";
			case 3:
				return "C";
			case 4:
				return "B";
			case 5:
				return "A";
			default:
				return "-"; // no grade entry
		}
	}
	
	
	/* Given the theme of the level we are on,
	 * return the string name of it.
	 * 
	 */
	public static string getLevelThemeAsString() {
		switch (levelTheme) {
			case FOREST_THEME:
				return "Forest";
			case CITY_THEME:
				return "City";
			case SEA_THEME:
				return "Ocean";
			case TUNDRA_THEME:
				return "Tundra";
			case DESERT_THEME:
				return "Desert";
			default:
				return string.Empty;
		}
	}
}
