/*
 * Builds a single ship from one set made with init(4), on a long scripted route. It first drops to
 * y 260. It then sweeps along y 260 six times, firing small triples and big shots each time. Next
 * it traces a ring of short fast legs around (200, 150), crosses the top row, traces the ring in
 * the opposite direction, and ends with one more firing sweep. That has 44 paths in all, and the
 * last one stops at (360, 260), where the first sweep begins. None of the method's parameters are
 * read.
 */
using UnityEngine;

public class WaveCityBoss : Wave
{

	public WaveCityBoss():base()
	{
	}
		
	public override void setupByDifficulty(int difficultyNumber, int waveType, int howManyShips, int subDifficulty)
	{
		isWarningWave = false;	
		isInterLevelMessage = false;
		totalPathSets = 0;
		
		
		EnemyPath mover;
		EnemyPathSet set;
		
		
		// This value is shared by every addStraightBigShots call, so changing it alters all six
		// sweeps and the final one.
		float off = -50f;
		
		
		set = new EnemyPathSet();
		set.init(4);
		set.ship.bulletTimerType = EnemyShip.CUSTOM;
			
		// The entry leg and the plain sweeps pass small values, 0.5 to 2, with no trailing flag.
		// The ring legs pass 450 with true. When copying a leg, keep the value and the flag
		// together.
		mover = new EnemyPath();
			mover.init(360f,350f,360f,260f,0.5f,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS);
			set.addPath(mover);
			
			// Each sweep fires three small triples at 0, 0.5 and 1, plus addStraightBigShots(4,
			// 0.5, 0, off). The six sweeps alternate direction, starting from x 360 toward x 40.
			mover = new EnemyPath();
			mover.init(360f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,260f,360f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,260f,360f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,260f,360f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,260f,40f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
			
		// This leg runs from x 40 to x 200 along y 260 and fires nothing. It leads into the ring,
		// which starts at (200, 260).
		mover = new EnemyPath();
			mover.init(40f,260f,200f,260f,1,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			set.addPath(mover);
			
		// Shared by all 32 ring legs, so a single change here speeds up or slows down both rings.
		float detailSpeed = 450f;
			
		// Sixteen legs, each starting where the last one ended. They pass (360, 150), (200, 40)
		// and (40, 150) and close back at (200, 260). Editing one point means changing the end of
		// one leg and the start of the next.
		mover = new EnemyPath();
			mover.init(200f,260f,250f,260f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(250f,260f,310f,240f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(310f,240f,350f,200f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(350f,200f,360f,150f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,150f,350f,100f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(350f,100f,310f,60f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(310f,60f,250f,40f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(250f,40f,200f,40f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(200f,40f,150f,40f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(150f,40f,90f,60f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(90f,60f,50f,100f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(50f,100f,40f,150f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,150f,50f,200f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(50f,200f,90f,240f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(90f,240f,150f,260f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(150f,260f,200f,260f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			// The ship crosses out to x 360 and back to x 200, returning to the start of the ring
			// before the reverse pass.
			mover.init(200f,260f,360f,260f,1,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,260f,200f,260f,1,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			set.addPath(mover);
		
		// The same sixteen points as the first ring, visited in reverse order, again ending at
		// (200, 260).
		mover = new EnemyPath();
			mover.init(200f,260f,150f,260f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(150f,260f,90f,240f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(90f,240f,50f,200f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(50f,200f,40f,150f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,150f,50f,100f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(50f,100f,90f,60f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(90f,60f,150f,40f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(150f,40f,200f,40f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(200f,40f,250f,40f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(250f,40f,310f,60f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(310f,60f,350f,100f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(350f,100f,360f,150f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(360f,150f,350f,200f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(350f,200f,310f,240f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(310f,240f,250f,260f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(250f,260f,200f,260f,detailSpeed,0f,EnemyPath.STRAIGHT,EnemyPath.X_AXIS,true);
			set.addPath(mover);
		mover = new EnemyPath();
			// This leg moves the ship out to x 40 so that the final firing sweep can run left to
			// right.
			mover.init(200f,260f,40f,260f,1,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(40f,260f,360f,260f,2,0,EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			mover.addStandardBulletTripleAllSmall(0f);
			mover.addStandardBulletTripleAllSmall(0.5f);
			mover.addStandardBulletTripleAllSmall(1f);
			mover.addStraightBigShots(4, 0.5f, 0, off);
			set.addPath(mover);
			
			// This is set only after all 44 paths are added. The last sweep ends at (360, 260),
			// the same point the first sweep starts from.
			set.loopBackToAtEnd = 1;
		pathSets[totalPathSets] = set;
		totalPathSets ++;
		
	}

}
