/*
 * Builds and runs one wave of enemies as a list of EnemyPathSet objects, or acts as a pause that
 * waits on Main's warning flash or inter-level message. A caller first configures it with
 * setupByDifficulty, setup, setupAsWarning or setupAsInterLevelMessage, then calls update every
 * frame and reads alive to learn when the wave is over. The setup methods fill pathSets from index
 * 0 and count the entries in totalPathSets, and update walks only that counted prefix. The wave
 * managers create a fresh Wave for each step rather than reusing one.
 */
using UnityEngine;

/// <summary>
/// A wave
/// </summary>
public class Wave
{
	/// <summary>
	/// Fixed store of 50 slots. Only the first totalPathSets entries belong to the current setup;
	/// later slots are empty or hold sets from an earlier setup call.
	/// </summary>
	public EnemyPathSet[] pathSets;
	/// <summary>
	/// Count of filled entries in pathSets. Each setup method resets it to 0 before adding, so a
	/// second setup replaces the sets rather than appending to them.
	/// </summary>
	protected int totalPathSets;

	/// <summary>
	/// Recomputed by every update call. It is true while the pause is still running, or while at
	/// least one path set was alive when that call reached it.
	/// </summary>
	public bool alive;

	/// <summary>
	/// When set, update ignores path sets and defers to Main's warning flash. It is checked before
	/// isInterLevelMessage, so it wins if both flags are set.
	/// </summary>
	protected bool isWarningWave;
	/// <summary>
	/// When set and isWarningWave is not, update defers to Main's inter-level message until Main
	/// reports interLevelMessageFinished.
	/// </summary>
	protected bool isInterLevelMessage;

	/// <summary>
	/// Drives the random x positions in wave type 0 and the choice between mirrored routes in types
	/// 1 and 2.
	/// </summary>
	protected System.Random random;

	/// <summary>
	/// Constructor
	/// </summary>
	public Wave()
	{
		random = new System.Random();

		// The capacity bounds how many path sets one setup may add. Types 0, 1 and 2 add speed
		// sets, type 3 adds two per loop (2 × speed), and type 4 adds one.
		pathSets = new EnemyPathSet[50];
	}

	/// <summary>
	/// Update the wave
	/// </summary>
	/// <param name="timeElapsed"></param>
	public void update(float timeElapsed)
	{
		// alive starts false on each call, and only branches that find work left set it back to
		// true. A wave with no path sets and no pause flag therefore ends on its first update.
		alive = false;
		if(isWarningWave)
		{
			// The flash is advanced here on every frame of a warning wave. The wave stays alive
			// until Main reports warningFinished.
			Main.instance.updateWarningFlash(timeElapsed);
			if(!Main.instance.warningFinished)
			{
				alive = true;
			}
		}
		else if(isInterLevelMessage)
		{
			Main.instance.updateInterLevelMessage(timeElapsed);
			if(!Main.instance.interLevelMessageFinished)
			{
				alive = true;
			}
		}
		else
		{
			// A set's alive flag is tested before that set's own update, so a set that turns dead
			// inside its update still keeps the wave alive for this call. The wave reports dead on
			// the first call in which no set starts out alive.
			for(int t = 0; t < totalPathSets; t++)
			{
				if(pathSets[t].alive)
				{
					pathSets[t].update(timeElapsed);
					alive = true;
				}
			}
		}
	}

	/// <summary>
	/// Setup as a warning flash
	/// </summary>
	public void setupAsWarning()
	{
		// Only raises the flag. It leaves isInterLevelMessage and any path sets as they are, and
		// the managers pair it with Main.instance.startWarningFlash.
		isWarningWave = true;
	}

	/// <summary>
	/// Setup as inter level message
	/// </summary>
	public void setupAsInterLevelMessage()
	{
		isInterLevelMessage = true;
	}

	/// <summary>
	/// Setup by difficulty level
	/// </summary>
	/// <param name="difficultyNumber"></param>
	/// <param name="waveType"></param>
	public virtual void setupByDifficulty(int difficultyNumber, int waveType, int howManyShips, int subDifficulty)
	{
		// Overload for managers that pass a ship count and a sub-difficulty. The base version
		// drops both and builds the same wave as the two-argument form; subclasses can override it
		// to use them.
		setupByDifficulty(difficultyNumber, waveType);
	}

	/// <summary>
	/// Setup by difficulty level
	/// </summary>
	/// <param name="difficultyNumber"></param>
	/// <param name="waveType"></param>
	public virtual void setupByDifficulty(int difficultyNumber, int waveType)
	{
		Main.debugPrint("Setting up by difficultyNumber: " + difficultyNumber + " and wave type = " +waveType);

		// Clearing both pause flags turns any earlier warning or message setup back into a normal
		// wave.
		isWarningWave = false;
		isInterLevelMessage = false;
		totalPathSets = 0;

		EnemyPath path;
		EnemyPathSet pathSet;
		float prevTime = 0;

		int speed = 1;

		// Maps difficultyNumber, in groups of three, to a base count: 0–2 → 1, 3–5 → 2, 6–8 → 3,
		// 9–26 → 4, 27–29 → 10, 30–32 → 11, 33–35 → 12. Any other value, negatives included, gives
		// 13.
		switch(difficultyNumber)
		{
		case 0:
		case 1:
		case 2:
			speed = 1;
			break;
		case 3:
		case 4:
		case 5:
			speed = 2;
			break;
		case 6:
		case 7:
		case 8:
			speed = 3;
			break;
		case 9:
		case 10:
		case 11:
			speed = 4;
			break;
		case 12:
		case 13:
		case 14:
			speed = 4;
			break;
		case 15:
		case 16:
		case 17:
			speed = 4;
			break;
		case 18:
		case 19:
		case 20:
			speed = 4;
			break;
		case 21:
		case 22:
		case 23:
			speed = 4;
			break;
		case 24:
		case 25:
		case 26:
			speed = 4;
			break;
		case 27:
		case 28:
		case 29:
			speed = 10;
			break;
		case 30:
		case 31:
		case 32:
			speed = 11;
			break;
		case 33:
		case 34:
		case 35:
			speed = 12;
			break;
		default:
			speed = 13;
			break;
		}

		// The tripled value is the loop count for the multi-ship types. For example, difficulty 4
		// gives 2 × 3 = 6 ships (12 path sets for type 3), and the default 13 gives 39.
		speed = speed * 3;

		switch(waveType)
		{
		case 0: // random straights
			int seed;

			// Each ship gets one vertical pass from y = 350 down to y = -50, with five
			// addStraightShots calls whose second arguments step by 3.
			for(int t = 0; t < speed; t++)
			{
				// Next(7) returns 0–6, so seed is 1–7 and the x used for both ends of the path is
				// 50, 100, … 350. Repeated draws can put several ships in the same column.
				seed = random.Next(7) + 1; // 1-7

				path = new EnemyPath();
				// The sixth argument grows by 0.85 per ship (0, 0.85, 1.7, …), so each ship gets
				// its own value, while every other argument depends only on seed.
				path.init(50 * seed, 350, 50 * seed, -50, 6, 0.85f * t, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				path.addStraightShots(3, 0);
				path.addStraightShots(3, 3);
				path.addStraightShots(3, 6);
				path.addStraightShots(3, 9);
				path.addStraightShots(3, 12);

				pathSet = new EnemyPathSet();
				pathSet.init(0);
				pathSet.ship.bulletTimerType = EnemyShip.CUSTOM;
				pathSet.addPath(path);
				pathSets[totalPathSets] = pathSet;
				totalPathSets++;
			}
			break;
		case 3: // surround rectangle
			// Each iteration adds two path sets whose coordinates mirror each other about x = 200
			// (160 ↔ 240, 100 ↔ 300), so totalPathSets rises by two per t.
			for(int t = 0; t < speed; t++)
			{
				pathSet = new EnemyPathSet();
				pathSet.init(1);
				pathSet.ship.bulletTimerType = EnemyShip.CUSTOM;

				path = new EnemyPath();
				// Each segment starts where the previous one ended (160,350 → 160,220 → 100,220 →
				// …). Only this entry segment carries 0.5 × t and has no bullet triple; the four
				// segments after it use 0 and each add one triple.
				path.init(160, 350, 160, 220, 0.5f, 0.5f * t, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				pathSet.addPath(path);
				path = new EnemyPath();
				path.init(160, 220, 100, 220, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				path.addStandardBulletTriple(0f);
				pathSet.addPath(path);
				path = new EnemyPath();
				path.init(100, 220, 100, 80, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				path.addStandardBulletTriple(0f);
				pathSet.addPath(path);
				path = new EnemyPath();
				path.init(100, 80, 160, 80, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				path.addStandardBulletTriple(0f);
				pathSet.addPath(path);
				path = new EnemyPath();
				path.init(160, 80, 160, -50, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				path.addStandardBulletTriple(0f);
				pathSet.addPath(path);
				pathSets[totalPathSets] = pathSet;
				totalPathSets++;

				pathSet = new EnemyPathSet();
				pathSet.init(1);
				pathSet.ship.bulletTimerType = EnemyShip.CUSTOM;
				
				path = new EnemyPath();
				path.init(240, 350, 240, 220, 0.5f, 0.5f * t, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				pathSet.addPath(path);
				path = new EnemyPath();
				path.init(240, 220, 300, 220, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				path.addStandardBulletTriple(0f);
				pathSet.addPath(path);
				path = new EnemyPath();
				path.init(300, 220, 300, 80, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				path.addStandardBulletTriple(0f);
				pathSet.addPath(path);
				path = new EnemyPath();
				path.init(300, 80, 240, 80, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				path.addStandardBulletTriple(0f);
				pathSet.addPath(path);
				path = new EnemyPath();
				path.init(240, 80, 240, -50, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				path.addStandardBulletTriple(0f);
				pathSet.addPath(path);
				pathSets[totalPathSets] = pathSet;
				totalPathSets++;
			}
			break;
		case 2: // spawn two in diagonal pointed at me
			for(int t = 0; t < speed; t++)
			{
				pathSet = new EnemyPathSet();
				pathSet.init(2);
				// These ships use AUTO rather than CUSTOM, and none of their paths add bullets.
				pathSet.ship.bulletTimerType = EnemyShip.AUTO;

				// Coin flip between two routes mirrored about x = 200. This branch runs from x =
				// 360 toward 40 and the else branch from 40 toward 360; both pass (200,150) and
				// leave at y = -50.
				if(random.Next(2) == 0)
				{
					path = new EnemyPath();
					path.init(360, 350, 360, 260, 0.5f, 0.5f * t, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(360, 260, 340, 220, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(340, 220, 300, 180, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(300, 180, 200, 150, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(200, 150, 100, 120, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(100, 120, 60, 80, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(60, 80, 40, 40, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(40, 40, 40, -50, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);
				}
				else
				{
					path = new EnemyPath();
					path.init(40, 350, 40, 260, 0.5f, 0.5f * t, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(40, 260, 60, 220, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(60, 220, 100, 180, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(100, 180, 200, 150, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(200, 150, 300, 120, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(300, 120, 340, 80, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(340, 80, 360, 40, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);

					path = new EnemyPath();
					path.init(360, 40, 360, -50, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					pathSet.addPath(path);
				}
				pathSets[totalPathSets] = pathSet;
				totalPathSets++;
			}
			break;
		case 1: // horizontal fly-bys firing aimed shots
			for(int t = 0; t < speed; t++)
			{
				pathSet = new EnemyPathSet();
				pathSet.init(3);
				pathSet.ship.bulletTimerType = EnemyShip.CUSTOM;

				// Coin flip between a pass from x = -50 to 450 at y = 150 and a pass from 450 to
				// -50 at y = 250. Both get the same nine aimed triples, in three bursts at 0.5,
				// 1.5 and 2.5, each burst spaced 0.15 apart.
				if(random.Next(2) == 0)
				{
					path = new EnemyPath();
					path.init(-50, 150, 450, 150, 3f, 0.5f * t, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					path.addAimedBulletTriple(0.5f);
					path.addAimedBulletTriple(0.65f);
					path.addAimedBulletTriple(0.8f);
					path.addAimedBulletTriple(1.5f);
					path.addAimedBulletTriple(1.65f);
					path.addAimedBulletTriple(1.8f);
					path.addAimedBulletTriple(2.5f);
					path.addAimedBulletTriple(2.65f);
					path.addAimedBulletTriple(2.8f);
					pathSet.addPath(path);
				}
				else
				{
					path = new EnemyPath();
					path.init(450, 250, -50, 250, 3f, 0.5f * t, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
					path.addAimedBulletTriple(0.5f);
					path.addAimedBulletTriple(0.65f);
					path.addAimedBulletTriple(0.8f);
					path.addAimedBulletTriple(1.5f);
					path.addAimedBulletTriple(1.65f);
					path.addAimedBulletTriple(1.8f);
					path.addAimedBulletTriple(2.5f);
					path.addAimedBulletTriple(2.65f);
					path.addAimedBulletTriple(2.8f);
					pathSet.addPath(path);
				}

				pathSets[totalPathSets] = pathSet;
				totalPathSets++;
			}
			break;
		case 4: // side to side
			// This type builds exactly one path set regardless of speed. Its eleven segments chain
			// end to start, with two drops to y = -50 and climbs back up.
			pathSet = new EnemyPathSet();
			pathSet.init(4);
			pathSet.ship.bulletTimerType = EnemyShip.CUSTOM;

			path = new EnemyPath();
			path.init(360, 350, 360, 260, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			pathSet.addPath(path);

			path = new EnemyPath();
			path.init(360, 260, 40, 260, 2f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);
			path = new EnemyPath();
			path.init(40, 260, 360, 260, 2f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);
			path = new EnemyPath();
			path.init(360, 260, 360, -50, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);

			path = new EnemyPath();
			path.init(360, -50, 360, 260, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);
			path = new EnemyPath();
			path.init(360, 260, 40, 260, 2f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);
			path = new EnemyPath();
			path.init(40, 260, 360, 260, 2f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);
			path = new EnemyPath();
			path.init(360, 260, 40, 260, 2f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);
			path = new EnemyPath();
			path.init(40, 260, 40, -50, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);

			path = new EnemyPath();
			path.init(40, -50, 40, 260, 0.5f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);
			path = new EnemyPath();
			path.init(40, 260, 360, 260, 2f, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			path.addStandardBulletTriple(0);
			path.addStandardBulletTriple(0.5f);
			path.addStandardBulletTriple(1);
			pathSet.addPath(path);

			// Set to 1, which in the order the paths were added is the first 360 → 40 sweep at y =
			// 260. The last segment ends at (360,260), where that sweep begins.
			pathSet.loopBackToAtEnd = 1;

			pathSets[totalPathSets] = pathSet;
			totalPathSets++;
			break;
		// An unknown waveType adds no path sets, so the first update reports the wave dead.
		default:
			break;
		}
	}
	#region Retro Mode Stuff

	/// <summary>
	/// Setup the next wave
	/// </summary>
	/// <param name="type"></param>
	public void setup(int type)
	{
		// Resets the count but not the pause flags, so calling this after setupAsWarning leaves
		// update in warning mode.
		totalPathSets = 0;

		EnemyPath path;
		EnemyPathSet pathSet;

		switch(type)
		{
		// Seven ships at x = 50 to 350 in steps of 50. Their init values run 0,1,2,3,2,1,0, and
		// their y values are symmetric about x = 200, with the middle ship starting highest at
		// 500.
		case 0:
			path = new EnemyPath();
			path.init(50, 350, 50, -200, 6, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);

			pathSet = new EnemyPathSet();
			pathSet.init(0);
			pathSet.addPath(path);
			pathSets[totalPathSets] = pathSet;
			totalPathSets++;

			path = new EnemyPath();
			path.init(100, 400, 100, -150, 6, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			
			pathSet = new EnemyPathSet();
			pathSet.init(1);
			pathSet.addPath(path);
			pathSets[totalPathSets] = pathSet;
			totalPathSets++;

			path = new EnemyPath();
			path.init(150, 450, 150, -100, 6, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			
			pathSet = new EnemyPathSet();
			pathSet.init(2);
			pathSet.addPath(path);
			pathSets[totalPathSets] = pathSet;
			totalPathSets++;
			
			path = new EnemyPath();
			path.init(200, 500, 200, -50, 6, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			
			pathSet = new EnemyPathSet();
			pathSet.init(3);
			pathSet.addPath(path);
			pathSets[totalPathSets] = pathSet;
			totalPathSets++;
			
			path = new EnemyPath();
			path.init(250, 450, 250, -100, 6, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			
			pathSet = new EnemyPathSet();
			pathSet.init(2);
			pathSet.addPath(path);
			pathSets[totalPathSets] = pathSet;
			totalPathSets++;
			
			path = new EnemyPath();
			path.init(300, 400, 300, -150, 6, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			
			pathSet = new EnemyPathSet();
			pathSet.init(1);
			pathSet.addPath(path);
			pathSets[totalPathSets] = pathSet;
			totalPathSets++;
			
			path = new EnemyPath();
			path.init(350, 450, 350, -200, 6, 0, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			
			pathSet = new EnemyPathSet();
			pathSet.init(0);
			pathSet.addPath(path);
			pathSets[totalPathSets] = pathSet;
			totalPathSets++;
			break;
		// Any other type leaves the wave empty.
		default:
			break;
		}
	}
	#endregion
}
