/*
 * Only the two-argument overload is overridden here. It builds two ships, each from a set made
 * with init(2), on mirrored two-leg paths. The left ship goes from (0, 350) to (150, 200) and then
 * straight down to y -50. The right ship uses x = 400 - x, so it runs from (400, 350) to (250,
 * 200) and down. With buzzes at 1, every leg's sixth value is 0.85.
 */
using UnityEngine;

public class WaveCloseAndDrop : Wave
{

	public WaveCloseAndDrop():base()
	{
	}
		
	public override void setupByDifficulty(int difficultyNumber, int waveType)
	{
		isWarningWave = false;	
		isInterLevelMessage = false;
		totalPathSets = 0;
		
		
		EnemyPath mover;
		EnemyPathSet set;
		
		
		int buzzes = 1;
		
		
		float pathSpeed = 150f;
		
		
		set = new EnemyPathSet();
		set.init(2);
			set.ship.bulletTimerType = EnemyShip.CUSTOM;
		mover = new EnemyPath();
			mover.init(0f, 350f, 150f, 200f, pathSpeed, 0.85f * buzzes, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(150f, 200f, 150f, -50f, pathSpeed, 0.85f * buzzes, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			set.addPath(mover);
		pathSets[totalPathSets] = set;
		totalPathSets ++;
		
		set = new EnemyPathSet();
		set.init(2);
			set.ship.bulletTimerType = EnemyShip.CUSTOM;
		mover = new EnemyPath();
			mover.init(400f, 350f, 250f, 200f, pathSpeed, 0.85f * buzzes, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			set.addPath(mover);
		mover = new EnemyPath();
			mover.init(250f, 200f, 250f, -50f, pathSpeed, 0.85f * buzzes, EnemyPath.STRAIGHT, EnemyPath.X_AXIS, true);
			set.addPath(mover);
		pathSets[totalPathSets] = set;
		totalPathSets ++;
		
		
	}

}
