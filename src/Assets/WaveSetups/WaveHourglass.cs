/// <summary>
/// Builds a wave of two enemy path sets that are mirror images of each other about x = 200, and
/// stores them in pathSets[0] and pathSets[1]. Each set gets four passes of the same eleven-segment
/// route, which runs from y = 350 down to y = -50 with each segment starting where the previous one
/// ends. The route bulges outward to x = 100 (left set) or x = 300 (right set) at y = 180, then
/// returns to its entry column. All segments in pass i share the sixth init argument 0.85f*i, so
/// the four passes differ only in that value. difficultyNumber and waveType are read only by the
/// debug print and do not change what is built.
/// </summary>
public class WaveHourglass : Wave
{
	
	public WaveHourglass()
	{
	}

	public override void setupByDifficulty(int difficultyNumber, int waveType)
	{
		Main.debugPrint("Setting up by difficultyNumber: "+difficultyNumber+" and wave type = "+waveType);
		
		isWarningWave		= false;	
		isInterLevelMessage	= false;

		// totalPathSets is both the next index to write and the final count, so it must start at 0
		// here; otherwise the two sets would be stored after whatever count was left from before.
		totalPathSets		= 0;
        
		EnemyPath	workPath;
		EnemyPathSet	workPathSet;
		int		i;
		
		float		waitTime = 0.0f;
		
		int howManyPaths = 1;
		float pathSpeed = 150.0f;

		// This overrides the initial 1, so each set receives 4 × 11 = 44 segments.
		howManyPaths = 4;

		workPathSet = new EnemyPathSet();
		workPathSet.init(1);
		workPathSet.ship.bulletTimerType = EnemyShip.CUSTOM;
			
		// Each pass appends the whole route again; with i = 0..3 the sixth argument is 0, 0.85,
		// 1.70 and 2.55.
		for (i=0; i<howManyPaths; i++)
		{
			workPath = new EnemyPath();
			// Each segment's end point is the next segment's start point: (180,350) to (100,180)
			// at the widest, then back to (180,50) before leaving to y = -50. Keep that chain
			// intact when moving a point.
			workPath.init(180.0f, 350.0f, 180.0f, 290.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);

			workPath = new EnemyPath();
			workPath.init(180.0f, 290.0f, 175.0f, 270.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(175.0f, 270.0f, 150.0f, 250.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(150.0f, 250.0f, 130.0f, 240.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(130.0f, 240.0f, 110.0f, 220.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(110.0f, 220.0f, 100.0f, 180.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(100.0f, 180.0f, 110.0f, 140.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(110.0f, 140.0f, 150.0f, 110.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(150.0f, 110.0f, 170.0f, 80.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(170.0f, 80.0f, 180.0f, 50.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(180.0f, 50.0f, 180.0f, -50.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
		}
		
		// Store the left set at index 0 and advance the count before the right set reuses
		// workPathSet.
		pathSets[totalPathSets]	= workPathSet;
		totalPathSets++;

		// The right set mirrors the left about x = 200: each x becomes 400 - x (180→220, 175→225,
		// 100→300), and every y and every other argument stays the same.
		workPathSet = new EnemyPathSet();
		workPathSet.init(1);
		workPathSet.ship.bulletTimerType = EnemyShip.CUSTOM;
		
		for (i=0; i<howManyPaths; i++)
		{
			workPath = new EnemyPath();
			workPath.init(220.0f, 350.0f, 220.0f, 290.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);

			workPath = new EnemyPath();
			workPath.init(220.0f, 290.0f, 225.0f, 270.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(225.0f, 270.0f, 250.0f, 250.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(250.0f, 250.0f, 270.0f, 240.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(270.0f, 240.0f, 290.0f, 220.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(290.0f, 220.0f, 300.0f, 180.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(300.0f, 180.0f, 290.0f, 140.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(290.0f, 140.0f, 250.0f, 110.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(250.0f, 110.0f, 230.0f, 80.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(230.0f, 80.0f, 220.0f, 50.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
			
			workPath = new EnemyPath();
			workPath.init(220.0f, 50.0f, 220.0f, -50.0f, pathSpeed, 0.85f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			workPathSet.addPath(workPath);
		}

		// After this, totalPathSets is 2.
		pathSets[totalPathSets]	= workPathSet;
		totalPathSets++;
	}
}
