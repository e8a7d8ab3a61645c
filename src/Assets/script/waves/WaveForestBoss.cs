/*
 * Builds a single ship from one set made with init(4). It drops to (360, 260) and then runs eleven
 * legs along y 260, every one passing false and true as extra flags. Six sweeps between x 360 and
 * x 40 each fire three small triples at 0, 0.5 and 1. Between them come five holds, each firing
 * addStraightBigShots(4, 0.5, 0, off). So sweep fire and big shots alternate rather than overlap.
 * The last sweep ends at (360, 260), where the first sweep starts, and loopBackToAtEnd is set to
 * 1. None of the method's parameters are read.
 */
using UnityEngine;

public class WaveForestBoss : Wave
{

	public WaveForestBoss():base()
	{
	}
		
	public override void setupByDifficulty(int difficultyNumber, int waveType, int howManyShips, int subDifficulty)
	{
		isWarningWave = false;
		isInterLevelMessage = false;
		totalPathSets = 0;
		
		
		EnemyPath mover;
		EnemyPathSet set;
		
		
		// This value is shared by all five big-shot holds.
		float off = -50f;
		
		
		set = new EnemyPathSet();
		set.init(4);
		set.ship.bulletTimerType = EnemyShip.CUSTOM;
			
		mover = new EnemyPath();
			mover.init(360f,350f,360f,260f,0.5f,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS);
			set.addPath(mover);
			
			mover = new EnemyPath();
			mover.init(360f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			set.addPath(mover);
		mover = new EnemyPath();
			// Start and end are the same point, so a hold leg covers no distance. Each hold sits
			// at whichever end the previous sweep reached: x 40, then x 360, and so on.
			mover.init(40f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,260f,360f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,260f,360f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,260f,360f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,260f,360f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,260f,360f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS, false, true);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			set.addPath(mover);
			
			set.loopBackToAtEnd = 1;
		pathSets[totalPathSets] = set;
		totalPathSets ++;
		
	}

}
