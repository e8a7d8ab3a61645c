/// <summary>
/// Builds one path set per ship, each a single straight pass across the screen whose direction
/// comes from a coin flip on random.Next(2). A 0 sends the ship from x = -50 to x = 450 at y = 150;
/// a 1 sends it back from x = 450 to x = -50 at y = 250. The sixth argument 0.5f*i staggers ship i,
/// and subDifficulty selects the shots.
/// </summary>
public class WaveSideToSide : Wave
{
	
	public WaveSideToSide()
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
		
		float leftX = -50.0f;
		float rightX = 450.0f;
		float y = 150.0f;
		int directionType = EnemyPath.X_AXIS;
		int pathType	  = EnemyPath.STRAIGHT;
		
		// If howManyShips is 0 or less, nothing is built; otherwise ship i is stored at
		// pathSets[i].
		for (i=0; i<howManyShips; i++)
		{
			
			workPathSet = new EnemyPathSet();
			workPathSet.init(3);
			workPathSet.ship.bulletTimerType = EnemyShip.CUSTOM;
		
			// random is drawn once per ship, so one wave can mix both directions and running setup
			// again can change them.
			if (random.Next(2) == 0)
			{
				workPath = new EnemyPath();
				workPath.init(leftX, y, rightX, y, 3.0f, 0.5f*i, pathType, directionType);
				// Case 0 fires one straight shot and case 1 one standard triple, both at 0.5. The
				// higher cases fire nine aimed triples in three bursts: 0.5/0.65/0.8, 1.5/1.65/1.8
				// and 2.5/2.65/2.8.
				switch(subDifficulty)
				{
					case 0:
						workPath.addStraightShots(1, 0.5f);
						break;

					case 1:
						workPath.addStandardBulletTriple(0.5f);
						break;
					
					case 2:
						workPath.addAimedBulletTripleAllSmall(0.5f);
						workPath.addAimedBulletTripleAllSmall(0.65f);
						workPath.addAimedBulletTripleAllSmall(0.8f);
						workPath.addAimedBulletTripleAllSmall(1.5f);
						workPath.addAimedBulletTripleAllSmall(1.65f);
						workPath.addAimedBulletTripleAllSmall(1.8f);
						workPath.addAimedBulletTripleAllSmall(2.5f);
						workPath.addAimedBulletTripleAllSmall(2.65f);
						workPath.addAimedBulletTripleAllSmall(2.8f);
						break;

					// Case 3 makes the middle shot of each burst full size; values of 4 and above,
					// and negative values, make all nine full size.
					case 3:
						workPath.addAimedBulletTripleAllSmall(0.5f);
						workPath.addAimedBulletTriple(0.65f);
						workPath.addAimedBulletTripleAllSmall(0.8f);
						workPath.addAimedBulletTripleAllSmall(1.5f);
						workPath.addAimedBulletTriple(1.65f);
						workPath.addAimedBulletTripleAllSmall(1.8f);
						workPath.addAimedBulletTripleAllSmall(2.5f);
						workPath.addAimedBulletTriple(2.65f);
						workPath.addAimedBulletTripleAllSmall(2.8f);
						break;

					default:
						workPath.addAimedBulletTriple(0.5f);
						workPath.addAimedBulletTriple(0.65f);
						workPath.addAimedBulletTriple(0.8f);
						workPath.addAimedBulletTriple(1.5f);
						workPath.addAimedBulletTriple(1.65f);
						workPath.addAimedBulletTriple(1.8f);
						workPath.addAimedBulletTriple(2.5f);
						workPath.addAimedBulletTriple(2.65f);
						workPath.addAimedBulletTriple(2.8f);
						break;
				}
				
				workPathSet.addPath(workPath);
			}
			else	
			{
				workPath = new EnemyPath();
				workPath.init(rightX, 250.0f, leftX, 250.0f, 3.0f, 0.5f*i, pathType, directionType);
				switch(subDifficulty)
				{
					case 0:
						workPath.addStraightShots(1, 0.5f);
						break;

					case 1:
						workPath.addStandardBulletTriple(0.5f);
						break;
					
					// In this direction, case 2 falls into the default, so subDifficulty 2 already
					// gets nine full-size aimed triples; the left-to-right branch instead gives 2
					// all-small shots and 3 a mix.
					case 2:
					default:
						workPath.addAimedBulletTriple(0.5f);
						workPath.addAimedBulletTriple(0.65f);
						workPath.addAimedBulletTriple(0.8f);
						workPath.addAimedBulletTriple(1.5f);
						workPath.addAimedBulletTriple(1.65f);
						workPath.addAimedBulletTriple(1.8f);
						workPath.addAimedBulletTriple(2.5f);
						workPath.addAimedBulletTriple(2.65f);
						workPath.addAimedBulletTriple(2.8f);
						break;
				}
				
				workPathSet.addPath(workPath);
			}
			
			// Each ship takes the next index, so totalPathSets ends equal to howManyShips when
			// that is positive.
			pathSets[totalPathSets]	= workPathSet;
			totalPathSets++;
		}
	}
}
