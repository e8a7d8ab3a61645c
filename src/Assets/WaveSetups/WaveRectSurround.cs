/// <summary>
/// Builds two path sets per ship: one traces a rectangle left of x = 200 and the other its mirror
/// on the right, so howManyShips = 3 yields six sets at indexes 0–5. Each ship enters from y = 350
/// at x = 160 or 240, moves out to x = 100 or 300 at y = 220, goes down to y = 80, comes back in,
/// and leaves to y = -50. The shot type on every segment after the entry comes from the global
/// ScoreKeeper.difficultyLevel. The difficultyNumber, waveType and subDifficulty arguments are not
/// read.
/// </summary>
public class WaveRectSurround : Wave
{
	
	public WaveRectSurround()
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
		
		// If howManyShips is 0 or less, totalPathSets stays 0; otherwise ship i's left and right
		// sets land at indexes 2i and 2i+1.
		for (i=0; i<howManyShips; i++)
		{
		
			workPathSet = new EnemyPathSet();
			workPathSet.init(1);
			workPathSet.ship.bulletTimerType = EnemyShip.CUSTOM;
				
			workPath = new EnemyPath();
			// Only the entry segment carries the per-ship value 0.5f*i (0, 0.5, 1.0, ...); later
			// segments pass 0, so ships in one wave differ only in this first step.
			workPath.init(160.0f, 350.0f, 160.0f, 220.0f, 0.5f, 0.5f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			workPathSet.addPath(workPath);
	
			workPath = new EnemyPath();
			workPath.init(160.0f, 220.0f, 100.0f, 220.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			// Level 0 gives one straight shot and level 1 gives small triple shots; any other
			// value, including a negative one, gives the standard triple.
			switch(ScoreKeeper.difficultyLevel)
			{
				case 0:
					workPath.addStraightShots(1, 0.0f);
					break;
				case 1:
					workPath.addStandardBulletTripleAllSmall(0.0f);
					break;
				default:
					workPath.addStandardBulletTriple(0.0f);
					break;
			}
			workPathSet.addPath(workPath);
	
			workPath = new EnemyPath();
			workPath.init(100.0f, 220.0f, 100.0f, 80.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			// From here on, level 1 falls to the default, so the first sideways leg of the left
			// rectangle is the only place the small triple is used.
			switch(ScoreKeeper.difficultyLevel)
			{
				case 0:
					workPath.addStraightShots(1, 0.0f);
					break;
				default:
					workPath.addStandardBulletTriple(0.0f);
					break;
			}
			workPathSet.addPath(workPath);
	
			workPath = new EnemyPath();
			workPath.init(100.0f, 80.0f, 160.0f, 80.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			switch(ScoreKeeper.difficultyLevel)
			{
				case 0:
					workPath.addStraightShots(1, 0.0f);
					break;
				default:
					workPath.addStandardBulletTriple(0.0f);
					break;
			}
			workPathSet.addPath(workPath);
	
			workPath = new EnemyPath();
			workPath.init(160.0f, 80.0f, 160.0f, -50.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			switch(ScoreKeeper.difficultyLevel)
			{
				case 0:
					workPath.addStraightShots(1, 0.0f);
					break;
				default:
					workPath.addStandardBulletTriple(0.0f);
					break;
			}
			workPathSet.addPath(workPath);
	
	
			pathSets[totalPathSets]	= workPathSet;
			totalPathSets++;
			
			// This is the mirror of the left set about x = 200: 160 becomes 240 and 100 becomes
			// 300, with the same y values and arguments.
			workPathSet = new EnemyPathSet();
			workPathSet.init(1);
			workPathSet.ship.bulletTimerType = EnemyShip.CUSTOM;
				
			workPath = new EnemyPath();
			workPath.init(240.0f, 350.0f, 240.0f, 220.0f, 0.5f, 0.5f*i, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			workPathSet.addPath(workPath);
	
			workPath = new EnemyPath();
			workPath.init(240.0f, 220.0f, 300.0f, 220.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			// There is no case 1 here, so every level from 1 up gets the standard triple on all
			// right-hand legs.
			switch(ScoreKeeper.difficultyLevel)
			{
				case 0:
					workPath.addStraightShots(1, 0.0f);
					break;
				default:
					workPath.addStandardBulletTriple(0.0f);
					break;
			}
			workPathSet.addPath(workPath);
	
			workPath = new EnemyPath();
			workPath.init(300.0f, 220.0f, 300.0f, 80.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			switch(ScoreKeeper.difficultyLevel)
			{
				case 0:
					workPath.addStraightShots(1, 0.0f);
					break;
				default:
					workPath.addStandardBulletTriple(0.0f);
					break;
			}
			workPathSet.addPath(workPath);
	
			workPath = new EnemyPath();
			workPath.init(300.0f, 80.0f, 240.0f, 80.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			switch(ScoreKeeper.difficultyLevel)
			{
				case 0:
					workPath.addStraightShots(1, 0.0f);
					break;
				default:
					workPath.addStandardBulletTriple(0.0f);
					break;
			}
			workPathSet.addPath(workPath);
	
			workPath = new EnemyPath();
			workPath.init(240.0f, 80.0f, 240.0f, -50.0f, 0.5f, 0.0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
			switch(ScoreKeeper.difficultyLevel)
			{
				case 0:
					workPath.addStraightShots(1, 0.0f);
					break;
				default:
					workPath.addStandardBulletTriple(0.0f);
					break;
			}
			workPathSet.addPath(workPath);
	
	
			pathSets[totalPathSets]	= workPathSet;
			totalPathSets++;
			
		}

	}
}
