/*
 * Steps a run through a sequence of waves. Each update advances the current Wave, and once that
 * wave reports dead the manager raises difficulty, picks the next wave type and builds a fresh
 * Wave. Difficulty runs 0–23 and wraps to 0, each wrap raising Main.instance.masterDifficulty.
 * Step 21 is a warning flash and step 23 an inter-level message, both driven through Main.
 * Subclasses override update with their own tables and share CheckForRepeatWaves.
 */
using UnityEngine;

public class WaveManager 
{
	public Wave[] waves;
	protected int totalWaves;
	protected int currentWave;
	protected int difficulty = 0;

	protected int nextWaveType;

	protected Wave thisWave;

	public bool alive;

	protected System.Random random;

	protected bool hasRepeated;

	public WaveManager()
	{
		random = new System.Random();

		waves = new Wave[50];
		totalWaves = 0;
		currentWave = 0;
		
		thisWave = new Wave();
		// nextWaveType is still 0 here, and subclass constructors run after this one. Every
		// manager, subclasses included, therefore starts with a type 0 Wave at difficulty 0.
		thisWave.setupByDifficulty(difficulty, nextWaveType);
	}

	protected void CheckForRepeatWaves()
	{
		// Runs once per manager. The first time difficulty reaches 21, it is rewound according to
		// ScoreKeeper.difficultyLevel (1 → 15, 2 → 10, 3 → 5, 4 → 0); any other level leaves it at
		// 21. hasRepeated is set in every case, so the next arrival at 21 goes on to the warning.
		if(difficulty == 21 && hasRepeated == false)
		{
			switch(ScoreKeeper.difficultyLevel)
			{
			case 1:
				difficulty = 15;
				break;
			case 2:
				difficulty = 10;
				break;
			case 3:
				difficulty = 5;
				break;
			case 4:
				difficulty = 0;
				break;
			default:
				break;
			}
			hasRepeated = true;
		}
	}

	public int Difficulty
	{
		get
		{
			return difficulty;
		}
	}

	public virtual void update(float timeElapsed)
	{
		bool startWarning = false, startLevelMessage = false;

		thisWave.update(timeElapsed);
		if(thisWave.alive == false)
		{
			Main.debugPrint("Wave is now dead");

			difficulty++;
			if(difficulty > 23)
			{
				Main.instance.masterDifficulty++;
				difficulty = 0;
			}

			// Below 5 the type is always 0. 5–9 alternates 0/1, 10–14 cycles 1/2, 15–19 cycles
			// 2/3, and 20 falls through to the random branch. Tracing from 0 at 4: 5 → 1, 6 → 0,
			// …, 9 → 1, 10 → 2, 11 → 1, …, 15 → 3, 16 → 2.
			if(difficulty < 5)
			{
				nextWaveType = 0;
			}
			else if(difficulty < 10)
			{
				nextWaveType++;
				if(nextWaveType > 1)
				{
					nextWaveType = 0;
				}
			}
			else if(difficulty < 15)
			{
				nextWaveType++;
				if(nextWaveType > 2)
				{
					nextWaveType = 1;
				}
			}
			else if(difficulty < 20)
			{
				nextWaveType++;
				if(nextWaveType > 3)
				{
					nextWaveType = 2;
				}
			}
			else if(difficulty == 21)
			{
				startWarning = true;
			}
			else if(difficulty == 22)
			{
				nextWaveType = 4;
			}
			else if(difficulty == 23)
			{
				startLevelMessage = true;
			}
			else
			{
				nextWaveType = random.Next(4);
			}
			// A new Wave is built for every step. Warning and message steps get no path sets, so
			// they last exactly as long as Main's flash or message.
			thisWave = new Wave();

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
			else
			{
				thisWave.setupByDifficulty(difficulty, nextWaveType);
			}

			Main.debugPrint("New wave now setup");
		}
	}

	#region Retro Mode Stuff

	public void setup(int type)
	{
	}
	#endregion
}
