/*
 * Runs the forest progression with the same control flow as WaveManagerCity: advance, wrap past
 * 23, CheckForRepeatWaves, then plain Waves for the warning at 21 and the message at 23. It has
 * its own table of Wave subclasses for steps 0–20 and WaveForestBoss at step 22. The table differs
 * in which patterns appear, such as WaveSideToSide at 1, 3, 15 and 19. It also scales
 * WaveSwoopIn's ship count with ScoreKeeper.difficultyLevel. Steps 0–20 log their number through
 * Unity's Debug.Log.
 */
using UnityEngine;

public class WaveManagerForest : WaveManager
{
	public WaveManagerForest()
	{
	}

	public override void update(float timeElapsed)
	{
		bool startWarning = false, startLevelMessage = false;
		
		thisWave.update(timeElapsed);
		if(thisWave.alive == false)
		{
			// Wraps from 24 to 0 and raises Main.instance.masterDifficulty, exactly as in the base
			// class.
			difficulty++;
			if(difficulty > 23)
			{
				Main.instance.masterDifficulty++;
				difficulty = 0;
			}

			// Must follow the increment. For example, at level 3, reaching 21 rewinds to 5, so
			// play resumes at WaveBuzzingCarsMiddle and steps 5–20 repeat before the warning.
			CheckForRepeatWaves();

			if(difficulty == 21)
			{
				startWarning = true;
				thisWave = new Wave();
			}
			else if(difficulty == 23)
			{
				startLevelMessage = true;
				thisWave = new Wave();
			}
			else
			{
				// Each case passes the step number, wave type 0, a ship count and
				// ScoreKeeper.difficultyLevel plus 0, 1 or 2. The chosen subclass's override of
				// the four-argument setup decides how these values are used.
				switch(difficulty)
				{
				case 0:
					Debug.Log("Forest Wave 0");
					thisWave = new WaveBasic();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 1:
					Debug.Log("Forest Wave 1");
					thisWave = new WaveSideToSide();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 2:
					Debug.Log("Forest Wave 2");
					thisWave = new WaveBasic();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				case 3:
					Debug.Log("Forest Wave 3");
					thisWave = new WaveSideToSide();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 4:
					Debug.Log("Forest Wave 4");
					thisWave = new WaveSwoopIn();
					// The ship count grows with the level. At difficultyLevel 2 this step gets 4
					// ships, and steps 6, 10, 12 and 18 add the level to 3, 4, 6 and 6.
					thisWave.setupByDifficulty(difficulty, 0, 2 + ScoreKeeper.difficultyLevel, ScoreKeeper.difficultyLevel);
					break;
				case 5:
					Debug.Log("Forest Wave 5");
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel);
					break;
				case 6:
					Debug.Log("Forest Wave 6");
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 3 + ScoreKeeper.difficultyLevel, ScoreKeeper.difficultyLevel);
					break;
				case 7:
					Debug.Log("Forest Wave 7");
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel);
					break;
				case 8:
					Debug.Log("Forest Wave 8");
					thisWave = new WaveBasic();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				case 9:
					Debug.Log("Forest Wave 9");
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel+1);
					break;
				case 10:
					Debug.Log("Forest Wave 10");
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 4 + ScoreKeeper.difficultyLevel, ScoreKeeper.difficultyLevel);
					break;
				case 11:
					Debug.Log("Forest Wave 11");
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 12:
					Debug.Log("Forest Wave 12");
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 6 + ScoreKeeper.difficultyLevel, ScoreKeeper.difficultyLevel);
					break;
				case 13:
					Debug.Log("Forest Wave 13");
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel+2);
					break;
				case 14:
					Debug.Log("Forest Wave 14");
					thisWave = new WaveBasic();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+2);
					break;
				case 15:
					Debug.Log("Forest Wave 15");
					thisWave = new WaveSideToSide();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 16:
					Debug.Log("Forest Wave 16");
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 17:
					Debug.Log("Forest Wave 17");
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 18:
					Debug.Log("Forest Wave 18");
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 6 + ScoreKeeper.difficultyLevel, ScoreKeeper.difficultyLevel);
					break;
				case 19:
					Debug.Log("Forest Wave 19");
					thisWave = new WaveSideToSide();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				case 20:
					Debug.Log("Forest Wave 20");
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				case 22:
					// The boss at step 22 follows the warning wave and is the only case that logs
					// nothing.
					thisWave = new WaveForestBoss();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				default:
					break;
				}
			}

			// The flags are applied after the plain Wave is built, and Main's flash or message is
			// started here so that the wave's update has something to wait on.
			if(startWarning == true)
			{
				thisWave.setupAsWarning();
				Main.instance.startWarningFlash();
			}
			else if(startLevelMessage == true)
			{
				thisWave.setupAsInterLevelMessage();
				Main.instance.startInterLevelMessage();
			}

			Main.debugPrint("New wave now setup");
		}
	}
}
