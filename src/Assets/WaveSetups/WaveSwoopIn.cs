/// <summary>
/// Builds one path set per ship that swoops diagonally down the screen, entering in one side column
/// and leaving through the other. A coin flip on random.Next(2) picks the start. A 0 enters at x =
/// 360 and descends through (200,150) to exit at x = 40; a 1 is its mirror about x = 200, entering
/// at x = 40 and exiting at x = 360. Unlike the other wave setups here, the ship uses
/// EnemyShip.AUTO bullet timing and no shots are added to its paths.
/// </summary>
public class WaveSwoopIn : Wave
{
	
	public WaveSwoopIn()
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
		float waitTimeDelay = 150.0f;
		
		float newX;
		float newY;
		
		// Ship i lands at pathSets[i]. If howManyShips is 0 or less, nothing is built and
		// totalPathSets stays 0.
		for (i=0; i<howManyShips; i++)
		{
			
			workPathSet = new EnemyPathSet();
			workPathSet.init(2);
			workPathSet.ship.bulletTimerType = EnemyShip.AUTO;
		
			// The flip is made per ship, so ships in one wave can swoop in opposite directions.
			if (random.Next(2) == 0)
			{
				workPath = new EnemyPath();
				// Only the first segment carries 0.5f*i, so ship 2 gets 1.0. Every later segment
				// passes 0 and starts where the previous one ended.
				workPath.init(360.0f, 350.0f, 360.0f, 260.0f, 0.5f, 0.5f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(360.0f, 260.0f, 340.0f, 220.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(340.0f, 220.0f, 300.0f, 180.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				// The two middle segments move 100 in x for a 30 drop in y, the flattest part of
				// the swoop. The segments before and after move 20–40 in each of x and y.
				workPath.init(300.0f, 180.0f, 200.0f, 150.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(200.0f, 150.0f, 100.0f, 120.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(100.0f, 120.0f, 60.0f, 80.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(60.0f, 80.0f, 40.0f, 40.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(40.0f, 40.0f, 40.0f, -50.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
			}
			else	
			{
				// This is the mirror of the first branch: every x becomes 400 - x, and the y
				// values are unchanged.
				workPath = new EnemyPath();
				workPath.init(40.0f, 350.0f, 40.0f, 260.0f, 0.5f, 0.5f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(40.0f, 260.0f, 60.0f, 220.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(60.0f, 220.0f, 100.0f, 180.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(100.0f, 180.0f, 200.0f, 150.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(200.0f, 150.0f, 300.0f, 120.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(300.0f, 120.0f, 340.0f, 80.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(340.0f, 80.0f, 360.0f, 40.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
				workPath = new EnemyPath();
				workPath.init(360.0f, 40.0f, 360.0f, -50.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
				workPathSet.addPath(workPath);
			}
			
			pathSets[totalPathSets]	= workPathSet;
			totalPathSets++;
		}
	}
}
