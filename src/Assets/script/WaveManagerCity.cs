/*
 * Runs the city progression by replacing the base update. Each difficulty step 0–20, and the boss
 * step 22, creates a specific Wave subclass instead of a generic Wave with a wave type. Difficulty
 * advances and wraps as in WaveManager, and CheckForRepeatWaves runs right after. With
 * ScoreKeeper.difficultyLevel 1–4, the first arrival at 21 is rewound into the table, so the
 * warning, boss and message come only on the second arrival. Steps 21 and 23 stay plain Waves set
 * up as the warning flash and the inter-level message.
 */
using UnityEngine;

public class WaveManagerCity : WaveManager 
{
	public WaveManagerCity()
	{

	}

	public override void update(float timeElapsed)
	{
		bool startWarning = false, startLevelMessage = false;
		
		thisWave.update(timeElapsed);
		if(thisWave.alive == false)
		{
			// Same advance and wrap as the base class. hasRepeated is not reset here, so after a
			// wrap to 0 the next cycle goes straight through 21 to the warning.
			difficulty++;
			if(difficulty > 23)
			{
				Main.instance.masterDifficulty++;
				difficulty = 0;
			}

			// Must run after the increment and before the switch. For example, at level 1,
			// difficulty 20 → 21 is rewound to 15, so the switch builds WaveSideToSide instead of
			// the warning.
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
				// ScoreKeeper.difficultyLevel plus 0, 1 or 2. The four-argument call is virtual,
				// so each subclass's override decides how these values are used.
				// WaveBuzzingCarsMiddle always gets a count of 1, and WaveSwoopIn gets 2, 3 or 6.
				switch(difficulty)
				{
				case 0:
					thisWave = new WaveBasic();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 1:
					thisWave = new WaveCloseAndDrop();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 2:
					thisWave = new WaveBasic();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				case 3:
					thisWave = new WaveCloseAndDrop();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 4:
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 2, ScoreKeeper.difficultyLevel);
					break;
				case 5:
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel);
					break;
				case 6:
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 3, ScoreKeeper.difficultyLevel);
					break;
				case 7:
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel);
					break;
				case 8:
					thisWave = new WaveCloseAndDrop();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				case 9:
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel+1);
					break;
				case 10:
					thisWave = new WaveCloseAndDrop();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 11:
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 12:
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 6, ScoreKeeper.difficultyLevel);
					break;
				case 13:
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel+2);
					break;
				case 14:
					thisWave = new WaveBasic();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+2);
					break;
				case 15:
					thisWave = new WaveSideToSide();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+2);
					break;
				case 16:
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 17:
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				case 18:
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 6, ScoreKeeper.difficultyLevel);
					break;
				case 19:
					thisWave = new WaveCloseAndDrop();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+2);
					break;
				case 20:
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				// Step 22 is reached only after the warning at 21 and builds the city boss with
				// the level plus 1.
				case 22:
					thisWave = new WaveCityBoss();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel+1);
					break;
				default:
					break;
				}
			}

			// Warning and message waves are flagged after construction, so their own update calls
			// defer to Main until it reports them finished.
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
