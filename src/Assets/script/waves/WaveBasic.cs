/*
 * Builds howManyShips ships, each on its own path set. Each ship drops straight from y 350 to y
 * -50 in a random column, and its sixth path value grows by 0.85 per ship. A subDifficulty of 1 or
 * more gives every ship five volleys of addStraightShots(3, t), at t = 0, 3, 6, 9 and 12. The
 * two-argument overload builds nothing.
 */
using UnityEngine;

public class WaveBasic : Wave
{
	public WaveBasic():base()
	{
	}
		
	public override void setupByDifficulty(int difficultyNumber, int waveType, int howManyShips, int subDifficulty)
	{
		isWarningWave = false;	
		isInterLevelMessage = false;
		totalPathSets = 0;
		
		
		EnemyPath mover;
		EnemyPathSet set;
		
		
		int randomColumn;
		
		
		int i = 0;
		
		
		for(i = 0;i < howManyShips; i++)
		{
			
			// Columns run from 1 to 7, so x runs from 50 to 350. Example: column 4 keeps the ship
			// at x 200 for the whole drop.
			randomColumn = random.Next(7) + 1;
			mover = new EnemyPath();
				mover.init(50 * randomColumn,350f,50 * randomColumn,-50f,6f,0.85f * i,EnemyPath.STRAIGHT,EnemyPath.X_AXIS);
				if(subDifficulty >= 1)
				{
					mover.addStraightShots(3, 0f);
					mover.addStraightShots(3, 3f);
					mover.addStraightShots(3, 6f);
					mover.addStraightShots(3, 9f);
					mover.addStraightShots(3, 12f);
					
				}
			set = new EnemyPathSet();
			set.init(0);
			set.ship.bulletTimerType = EnemyShip.CUSTOM;
			set.addPath(mover);
			
			pathSets[totalPathSets] = set;
			totalPathSets ++;
		}
		
	}
	
	
	public override void setupByDifficulty(int difficultyNumber, int waveType)
	{
		
	}

}
