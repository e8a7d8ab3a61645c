/*
 * Builds two path sets of one ship each, and both read subDifficulty to choose their fire. The
 * first ship comes down at x 50 from y 350 to y 150, then sweeps to x 350 and back to x 50 along y
 * 150. The second ship mirrors this, coming down at x 350 to y 220 and sweeping along y 220. Only
 * the horizontal legs fire; the entry legs do not. howManyShips, difficultyNumber and waveType are
 * not read.
 */
using UnityEngine;

public class WaveBuzzingCarsMiddle : Wave
{

	public WaveBuzzingCarsMiddle():base()
	{
	}
		
	public override void setupByDifficulty(int difficultyNumber, int waveType, int howManyShips, int subDifficulty)
	{
		isWarningWave = false;	
		isInterLevelMessage = false;	
		totalPathSets = 0;
		
		
		EnemyPath mover;
		EnemyPathSet set;
		
		
		// Every leg of both ships uses this value, so changing it retimes the whole wave.
		float pathSpeed = 150f;
		
		
		set = new EnemyPathSet();
		set.healthOverride = 0;
		set.init(1);
			set.ship.bulletTimerType = EnemyShip.CUSTOM;
			
		mover = new EnemyPath();
			mover.init(50f,350f,50f,150f,pathSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS, true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(50f,150f,350f,150f,pathSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS, true);
			set.addPath(mover);
			// 0 gives a single straight shot, 1 a standard triple, 2 a circular spread and 3 an
			// aimed triple. Any other value gives a spread plus an aimed triple at 0.5.
			// WaveManagerOcean passes difficultyLevel + 1 and + 2, so at level 0 this wave picks
			// cases 1 and 2. The four copies of this switch must be kept alike.
			switch(subDifficulty)
				{
				case(0):
					mover.addStraightShots(1, 0f);
					break;
				case(1):
					mover.addStandardBulletTriple(0f);
					break;
				case(2):
					mover.addCircularSpread(0f);
					break;
				case(3):
					mover.addAimedBulletTriple(0f);
					break;
				default:
					mover.addCircularSpread(0f);
					mover.addAimedBulletTriple(0.5f);
					break;
				}
			
		mover = new EnemyPath();
			mover.init(350f,150f,50f,150f,pathSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS, true);
			set.addPath(mover);
			switch(subDifficulty)
				{
				case(0):
					mover.addStraightShots(1, 0f);
					break;
				case(1):
					mover.addStandardBulletTriple(0f);
					break;
				case(2):
					mover.addCircularSpread(0f);
					break;
				case(3):
					mover.addAimedBulletTriple(0f);
					break;
				default:
					mover.addCircularSpread(0f);
					mover.addAimedBulletTriple(0.5f);
					break;
				}
			// This is set after all three legs are added, with the value 1.
			set.loopBackToAtEnd = 1;
		pathSets[totalPathSets] = set;
		totalPathSets ++;
		
		// The second ship is built the same way as the first, but starts from the right and uses y
		// 220.
		set = new EnemyPathSet();
		set.healthOverride = 0;
		set.init(1);
			set.ship.bulletTimerType = EnemyShip.CUSTOM;
			
		mover = new EnemyPath();
			mover.init(350f,350f,350f,220f,pathSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS, true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(350f,220f,50f,220f,pathSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS, true);
			set.addPath(mover);
			switch(subDifficulty)
				{
				case(0):
					mover.addStraightShots(1, 0f);
					break;
				case(1):
					mover.addStandardBulletTriple(0f);
					break;
				case(2):
					mover.addCircularSpread(0f);
					break;
				case(3):
					mover.addAimedBulletTriple(0f);
					break;
				default:
					mover.addCircularSpread(0f);
					mover.addAimedBulletTriple(0.5f);
					break;
				}
			
		mover = new EnemyPath();
			mover.init(50f,220f,350f,220f,pathSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS, true);
			set.addPath(mover);
			switch(subDifficulty)
				{
				case(0):
					mover.addStraightShots(1, 0f);
					break;
				case(1):
					mover.addStandardBulletTriple(0f);
					break;
				case(2):
					mover.addCircularSpread(0f);
					break;
				case(3):
					mover.addAimedBulletTriple(0f);
					break;
				default:
					mover.addCircularSpread(0f);
					mover.addAimedBulletTriple(0.5f);
					break;
				}
			set.loopBackToAtEnd = 1;
		pathSets[totalPathSets] = set;
		totalPathSets ++;
		
		
	}

}
