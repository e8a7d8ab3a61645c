/// <summary>
/// Builds one looping boss path set and ignores all four parameters. The set is created with
/// init(4), uses custom bullet timing, and gets ten straight segments that chain end to start. They
/// are an entry drop at x = 360 from y = 350 to 260, then horizontal sweeps between x = 360 and x =
/// 40 at y = 260, plus vertical trips down to y = -50 and back up at each edge. Every segment after
/// the entry adds the same volley. loopBackToAtEnd is then set so the route points back to an
/// earlier segment after the last one.
/// </summary>
public class WaveOceanBoss : Wave
{
	
	public WaveOceanBoss()
	{
	}

	public override void setupByDifficulty(int difficultyNumber, int waveType, int howManyShips, int subDifficulty)
	{
		isWarningWave		= false;	
		isInterLevelMessage	= false;

		totalPathSets		= 0;
        	
		EnemyPath	workPath;
		EnemyPathSet	workPathSet;
		int		index;
		int		i;
		int		j;
		int		k;
		
		float		waitTime;
		
		int howManyPaths = 1;
		
		int totalShips = 1;
		float waitTimeDelay = 10.0f;

		float newX;
		float newY;
		
		float yPos = -50.0f;

		workPathSet = new EnemyPathSet();
		workPathSet.init(4);
		workPathSet.ship.bulletTimerType = EnemyShip.CUSTOM;
	
		workPath = new EnemyPath();
		// The entry segment is the only one with no shots. Vertical legs pass 0.5 as the fifth
		// argument and horizontal sweeps pass 2.0.
		workPath.init(360.0f, 350.0f, 360.0f, 260.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		workPathSet.addPath(workPath);
		
		workPath = new EnemyPath();
		workPath.init(360.0f, 260.0f, 40.0f, 260.0f, 2.0f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		// j runs 0, 1, 2 while waitTime steps 0.0, 0.5, 1.0, so each segment gets three small
		// triple shots half a unit apart.
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		// yPos is the fixed -50 set above, and the same value goes to every big-shot call.
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);

		workPath = new EnemyPath();
		workPath.init(40.0f, 260.0f, 360.0f, 260.0f, 2.0f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);

		workPath = new EnemyPath();
		// This leg drops off the bottom at x = 360, and the next segment brings the ship straight
		// back up to (360,260) before sweeping again.
		workPath.init(360.0f, 260.0f, 360.0f, -50.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);
		
		workPath = new EnemyPath();
		workPath.init(360.0f, -50.0f, 360.0f, 260.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);
		
		workPath = new EnemyPath();
		workPath.init(360.0f, 260.0f, 40.0f, 260.0f, 2.0f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);

		workPath = new EnemyPath();
		workPath.init(40.0f, 260.0f, 360.0f, 260.0f, 2.0f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);

		workPath = new EnemyPath();
		workPath.init(360.0f, 260.0f, 40.0f, 260.0f, 2.0f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);

		workPath = new EnemyPath();
		// The left-edge counterpart of the earlier drop: down to y = -50 at x = 40, followed by a
		// climb back to (40,260).
		workPath.init(40.0f, 260.0f, 40.0f, -50.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);
		
		workPath = new EnemyPath();
		workPath.init(40.0f, -50.0f, 40.0f, 260.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);
		
		workPath = new EnemyPath();
		workPath.init(40.0f, 260.0f, 360.0f, 260.0f, 2.0f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		for (j=0, waitTime=0.0f; j<3; j++, waitTime+=0.5f)
		{
			workPath.addStandardBulletTripleAllSmall(waitTime);
		}
		workPath.addStraightBigShots(4, 0.5f, 0.0f, yPos);
		workPathSet.addPath(workPath);

		// Index 1 is the first left sweep, which starts at (360,260), exactly where the last
		// segment ends, so the chain stays continuous at the loop point.
		workPathSet.loopBackToAtEnd = 1;

		// totalPathSets is 1 after this.
		pathSets[totalPathSets]	= workPathSet;
		totalPathSets++;
	}
}
