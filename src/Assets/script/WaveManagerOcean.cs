/*
 * Runs the ocean level as a fixed cycle of 24 slots, numbered 0 to 23 and held in difficulty. Each
 * call advances the current wave. When that wave reports it is no longer alive, the counter moves
 * on and a new wave is built for the new slot. After slot 23 the counter wraps to 0 and
 * Main.instance.masterDifficulty goes up by one. Slots 21 and 23 get a bare Wave set up as a
 * warning or as an inter-level message, which also starts the matching display in Main. Slot 22
 * builds the boss wave. CheckForRepeatWaves runs after the counter moves and before any slot is
 * chosen.
 */
using UnityEngine;

public class WaveManagerOcean : WaveManager
{
	public WaveManagerOcean():base()
	{
	}

	
	/// <summary>
	/// The running wave is ticked first. A replacement is built only when that wave reports alive
	/// as false, so each call chooses at most one new wave.
	/// </summary>
	public override void update(float timeElapsed)
	{
		bool needsWarning = false;
		bool needsInterLevel = false;
		
		thisWave.update(timeElapsed);
		if(thisWave.alive == false)
		{
			// Example: finishing slot 23 gives 24, which is over the limit. masterDifficulty rises
			// by one and the cycle restarts at slot 0, a four-ship WaveBasic.
			difficulty++;
			if(difficulty > 23)
			{
				Main.instance.masterDifficulty ++;
				difficulty = 0;
			}
			
			//check for push to repeat waves
			CheckForRepeatWaves();
			
			// Slots 21 and 23 only create the empty wave here. The flags are acted on after the
			// switch, so the wave's setup and the call into Main happen together.
			if(difficulty == 21)
			{
				needsWarning = true;
				thisWave = new Wave();	//basically a wave that does nothing
			}
			else if(difficulty == 23)
			{
				needsInterLevel = true;
				thisWave = new Wave();	//basically a wave that does nothing
			}
			else
			{
				//custom waves created here
				switch(difficulty)
				{
				// Each call passes the slot, 0, a count, and ScoreKeeper.difficultyLevel plus 0 to
				// 2. For WaveBasic the count is the number of ships, and a last value of 1 or more
				// adds shots. So at difficultyLevel 0, the ships in slot 0 hold fire while those
				// in slot 2 shoot.
				case 0:
					Debug.Log("Ocean Wave 0");
					thisWave = new WaveBasic();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 1:
					Debug.Log("Ocean Wave 1");
					thisWave = new WaveHourglass();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 2:
					Debug.Log("Oceean Wave 2");
					thisWave = new WaveBasic();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel + 1);
					break;
				case 3:
					Debug.Log("Ocean Wave 3");
					thisWave = new WaveCloseAndDrop();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 4:
					Debug.Log("Ocean Wave 4");
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 2, ScoreKeeper.difficultyLevel);
					break;
				case 5:
					Debug.Log("Ocean Wave 5");
					thisWave = new WaveHourglass();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel);
					break;
				case 6:
					Debug.Log("Ocean Wave 6");
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 3, ScoreKeeper.difficultyLevel);
					break;
				case 7:
					Debug.Log("Ocean Wave 7");
					thisWave = new WaveHourglass();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel);
					break;
				case 8:
					Debug.Log("Ocean Wave 8");
					thisWave = new WaveCloseAndDrop();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel + 1);
					break;
				case 9:
					Debug.Log("Ocean Wave 9");
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel + 1);
					break;
				case 10:
					Debug.Log("Ocean Wave 10");
					thisWave = new WaveHourglass();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 11:
					Debug.Log("Ocean Wave 11");
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 12:
					Debug.Log("Ocean Wave 12");
					thisWave = new WaveHourglass();
					thisWave.setupByDifficulty(difficulty, 0, 6, ScoreKeeper.difficultyLevel);
					break;
				case 13:
					Debug.Log("Ocean Wave 13");
					thisWave = new WaveBuzzingCarsMiddle();
					thisWave.setupByDifficulty(difficulty, 0, 1, ScoreKeeper.difficultyLevel + 2);
					break;
				case 14:
					Debug.Log("Ocean Wave 14");
					thisWave = new WaveHourglass();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel + 2);
					break;
				case 15:
					Debug.Log("Ocean Wave 15");
					thisWave = new WaveSideToSide();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel + 2);
					break;
				case 16:
					Debug.Log("Ocean Wave 16");
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel);
					break;
				case 17:
					Debug.Log("Ocean Wave 17");
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel + 1);
					break;
				case 18:
					Debug.Log("Ocean Wave 18");
					thisWave = new WaveSwoopIn();
					thisWave.setupByDifficulty(difficulty, 0, 6, ScoreKeeper.difficultyLevel);
					break;
				case 19:
					Debug.Log("Ocean Wave 19");
					thisWave = new WaveHourglass();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel + 2);
					break;
				case 20:
					Debug.Log("Ocean Wave 20");
					thisWave = new WaveRectSurround();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel + 1);
					break;
				// Slot 22 falls between the warning slot and the message slot and builds the boss
				// wave. It is the one built slot that writes no log line.
				case 22:
					thisWave = new WaveOceanBoss();
					thisWave.setupByDifficulty(difficulty, 0, 4, ScoreKeeper.difficultyLevel + 1);
					break;
				// A slot with no case leaves thisWave pointing at the wave that just finished.
				default:
					break;
				}
			}
			
			
			// The bare Wave from slot 21 is set up as a warning before the flash starts. The next
			// branch does the same for slot 23 with the inter-level message.
			if(needsWarning)
			{
				//make sure the wave is "doing nothing"
				thisWave.setupAsWarning();			
				//start the warning flash
				Main.instance.startWarningFlash();
			}
			else if(needsInterLevel)
			{
				//make sure the wave is "doing nothing"
				thisWave.setupAsInterLevelMessage();			
				//start the inter-level message
				Main.instance.startInterLevelMessage();
			}
			
			
			Main.debugPrint("New wave now setup");
		}
		
		
		
	}

	
}
