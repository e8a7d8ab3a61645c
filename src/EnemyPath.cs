/*
 * Holds one enemy's movement from a start point to an end point, together with a timed list of
 * bullet releases. The path first waits out an optional delay, then moves linearly when its type
 * is STRAIGHT. Once the duration ends it snaps to the end point and sets residualTime to 1, which
 * freezes further updates until reset. The add methods append bullet instructions in release order
 * and switch the path to the CUSTOM timer. On each update, every instruction whose time has passed
 * is copied into pendingBulletInstructions and bulletReleasePending is raised for the owning path
 * set to collect. All times are stored in DateTime ticks, converted from seconds by multiplying by
 * 10,000,000.
 */
using System;

/// <summary>
/// One scheduled shot. releaseTime is in ticks measured from the start of the path's bullet clock,
/// and direction is an angle in radians.
/// </summary>
public class EnemyBulletInstruction
{
	public float releaseTime;
	public float direction;
	
	public float xOffset, yOffset;
	
	public bool aimAtPlayer;
	public bool matchShipPosition = true;
	public bool convertToCoin = true;
	
	public EnemyBulletInstruction()
	{
	}
}

public class EnemyPath 
{
	/// <summary>
	/// These are two separate enumerations that share values: STRAIGHT/COSINE select the path type
	/// and X_AXIS/Y_AXIS select cosineAxis.
	/// </summary>
	public static int STRAIGHT = 0, X_AXIS = 0, Y_AXIS = 1, COSINE = 1;
	public int cosineAxis;
	
	public float startX, startY;
	public float endX, endY;
	
	/// <summary>
	/// Stays at this value until init overwrites it with a tick count.
	/// </summary>
	public float duration = 1000000;
	public float delay; //The delay before the enemy does anything along this path. This is now measured in ticks, NOT seconds.
	
	public int type;
	
	public float numRadians; //This is the total number of radians between the start and end points
	//of the path.
	
	private float totalTimeElapsed;
	
	public float x, y;
	
	private bool delayPassed;
	
	public float residualTime = -1; //This is how much surplus time there is to use for
	//velocity calculations done by other scripts. A value of -1 signifies that there
	//is none.
	
	public int numBulletsPending;
	/// <summary>
	/// Filled fresh on each update with the instructions released in that update. Only the first
	/// numBulletsPending entries are meaningful.
	/// </summary>
	public EnemyBulletInstruction[] pendingBulletInstructions;
	
	/// <summary>
	/// The full schedule, with totalBulletReleaseTimes entries used and currentBulletReleaseTime as
	/// the next one to release. It must be filled in non-decreasing releaseTime order, because
	/// update stops at the first instruction whose time has not passed.
	/// </summary>
	EnemyBulletInstruction[] bulletInstructions;
	public bool bulletReleasePending;
	
	//The following variables are used for a CUSTOM bullet timer.
	public int bulletTimerType = EnemyShip.OFF;
	private float totalBulletTime;
	private int currentBulletReleaseTime;
	private int totalBulletReleaseTimes;
	
	/// <summary>
	/// When true, the bullet schedule runs during the delay, so shots can fire before the ship
	/// starts moving.
	/// </summary>
	private bool enemyTimerActiveDuringDelay;
	
	public EnemyPath ()
	{
		pendingBulletInstructions = new EnemyBulletInstruction[1000];
		bulletInstructions = new EnemyBulletInstruction[1000];
	}
	
	/// <summary>
	/// Sets the delay flag and then defers to the nine-argument init. The nine-argument overload
	/// leaves this flag at whatever value it already had.
	/// </summary>
	public void init(float cStartX, float cStartY, float cEndX, float cEndY, 
		float cSpeedOrDuration, float cDelay, int cType, int cCosineAxis, bool useSpeed, bool cEnemyTimerActiveDuringDelay)
	{
		enemyTimerActiveDuringDelay = cEnemyTimerActiveDuringDelay;
		
		init(cStartX, cStartY, cEndX, cEndY, cSpeedOrDuration, cDelay, cType, cCosineAxis, useSpeed);
	}
	
	public void init(float cStartX, float cStartY, float cEndX, float cEndY, 
		float cSpeed, float cDelay, int cType, int cCosineAxis, bool useSpeed)
	{
		// With useSpeed the path length is divided by the speed to get a duration in seconds. For
		// example, (0,0) to (30,40) at speed 10 gives a length of 50 and a duration of 5 s.
		if(useSpeed)
		{
			float distance = (float)(Math.Sqrt(Math.Pow(Math.Abs(cStartX-cEndX),2)+Math.Pow(Math.Abs(cStartY-cEndY),2))); 
			//The distance between the start point and the end point along the path.
			
			float cDuration = distance/cSpeed;	
			
			init(cStartX, cStartY, cEndX, cEndY, cDuration, cDelay, cType, cCosineAxis);
		}
		else
		{
			// Without useSpeed, the value passed as cSpeed is taken directly as a duration in
			// seconds.
			init(cStartX, cStartY, cEndX, cEndY, cSpeed, cDelay, cType, cCosineAxis);
		}
	}
	
	/// <summary>
	/// Resets the position to the start and converts duration and delay from seconds to ticks. A 5
	/// s duration becomes 50,000,000. The bullet schedule is emptied by zeroing its counters.
	/// </summary>
	public void init(float cStartX, float cStartY, float cEndX, float cEndY, 
		float cDuration, float cDelay, int cType, int cCosineAxis)
	{
		startX = cStartX;
		startY = cStartY;
		x = startX;
		y = startY;
		
		endX = cEndX;
		endY = cEndY;
		
		type = cType;
		
		duration = cDuration*10000000;	
		delay = cDelay*10000000;
		
		// A zero delay skips the waiting phase entirely; any other value is counted down in
		// update.
		if(cDelay == 0)
		{
			delayPassed = true;	
		}
		else
		{
			Main.debugPrint("There is a delay on this ship path");
			delayPassed = false;
		}
		
		cosineAxis = cCosineAxis;
		
		totalBulletTime = 0;
		currentBulletReleaseTime = 0;
		totalBulletReleaseTimes = 0;
		
		bulletReleasePending = false;
	}
	
	/// <summary>
	/// Rewinds the path for replay. The bullet schedule itself is kept, so the same shots fire
	/// again, and the delay phase is re-armed only when a delay was set.
	/// </summary>
	public void reset()
	{
		residualTime = -1;
		
		if(delay == 0)
		{
			delayPassed = true;	
		}
		else
		{
			delayPassed = false;
		}
		
		totalTimeElapsed = 0;
		totalBulletTime = 0;
		currentBulletReleaseTime = 0;
		bulletReleasePending = false;
		numBulletsPending = 0;
	}
	
	/// <summary>
	/// Three aimed instructions at the same time with direction values -π/4, 0 and π/4. Only the
	/// middle one has convertToCoin false.
	/// </summary>
	public void addAimedBulletTriple(float timeToAdd)
	{
		addAimedBullet(timeToAdd, -1f*((float)Math.PI)/4, true);
		addAimedBullet(timeToAdd, 0, false);
		addAimedBullet(timeToAdd, ((float)Math.PI)/4, true);
	}
	
	/// <summary>
	/// Same as addAimedBulletTriple except that the middle bullet also has convertToCoin true.
	/// </summary>
	public void addAimedBulletTripleAllSmall(float timeToAdd)
	{
		addAimedBullet(timeToAdd, -1f*((float)Math.PI)/4, true);
		addAimedBullet(timeToAdd, 0, true);
		addAimedBullet(timeToAdd, ((float)Math.PI)/4, true);
	}
	
	/// <summary>
	/// 3π/2 points straight down the y axis, and 5π/4 and 7π/4 lie 45° on either side of it. The
	/// middle, downward bullet has convertToCoin false.
	/// </summary>
	public void addStandardBulletTriple(float timeToAdd)
	{
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*3/2, true);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*5/4, false);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*7/4, true);
	}
	
	public void addStandardBulletTripleAllSmall(float timeToAdd)
	{
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*3/2, true);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*5/4, true);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*7/4, true);
	}
	
	/// <summary>
	/// Eight bullets released together, one for each 45° step around the full circle.
	/// </summary>
	public void addCircularSpread(float timeToAdd)
	{
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*3/2, true);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*5/4, true);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*7/4, true);
		addStandardCustomBullet(timeToAdd, 0, true);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)/4, true);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)/2, true);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*3/4, true);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI), true);
	}
	
	/// <summary>
	/// Appends the instruction at the next free slot. Callers must add in time order for the
	/// release loop in update to reach each one.
	/// </summary>
	public void addStandardCustomBullet(float timeToAdd, float newDirection, bool convertToCoin = true)
	{
		bulletTimerType = EnemyShip.CUSTOM;
		
		EnemyBulletInstruction newEnemyBulletInstruction = new EnemyBulletInstruction();
		newEnemyBulletInstruction.releaseTime = timeToAdd*10000000;
		newEnemyBulletInstruction.xOffset = 0;
		newEnemyBulletInstruction.yOffset = 0;
		newEnemyBulletInstruction.matchShipPosition = true;
		newEnemyBulletInstruction.convertToCoin = convertToCoin;
		
		newEnemyBulletInstruction.direction = newDirection;
		
		bulletInstructions[totalBulletReleaseTimes] = newEnemyBulletInstruction;
		totalBulletReleaseTimes++;
	}
	
	/// <summary>
	/// Same as the three-argument form, but the bullet is given an x/y offset.
	/// </summary>
	public void addStandardCustomBullet(float timeToAdd, float newDirection, 
		bool convertToCoin, float xOffset, float yOffset)
	{
		bulletTimerType = EnemyShip.CUSTOM;
		
		EnemyBulletInstruction newEnemyBulletInstruction = new EnemyBulletInstruction();
		newEnemyBulletInstruction.releaseTime = timeToAdd*10000000;
		newEnemyBulletInstruction.xOffset = xOffset;
		newEnemyBulletInstruction.yOffset = yOffset;
		
		newEnemyBulletInstruction.matchShipPosition = true;
		newEnemyBulletInstruction.convertToCoin = convertToCoin;
		
		newEnemyBulletInstruction.direction = newDirection;
		
		bulletInstructions[totalBulletReleaseTimes] = newEnemyBulletInstruction;
		totalBulletReleaseTimes++;
	}
	
	/// <summary>
	/// Like addStandardCustomBullet, but marks the instruction with aimAtPlayer, so direction is
	/// stored alongside the aim flag.
	/// </summary>
	public void addAimedBullet(float timeToAdd, float newDirection, bool convertToCoin = true)
	{
		bulletTimerType = EnemyShip.CUSTOM;
		
		EnemyBulletInstruction newEnemyBulletInstruction = new EnemyBulletInstruction();
		newEnemyBulletInstruction.releaseTime = timeToAdd*10000000;
		newEnemyBulletInstruction.xOffset = 0;
		newEnemyBulletInstruction.yOffset = 0;
		newEnemyBulletInstruction.matchShipPosition = true;
		newEnemyBulletInstruction.direction = newDirection;
		newEnemyBulletInstruction.convertToCoin = convertToCoin;
		
		newEnemyBulletInstruction.aimAtPlayer = true;
		
		bulletInstructions[totalBulletReleaseTimes] = newEnemyBulletInstruction;
		totalBulletReleaseTimes++;
	}
	
	/// <summary>
	/// Schedules a column of downward shots 0.35 s apart. For example, 3 shots from t = 1 s release
	/// at 1.0, 1.35 and 1.70 s, which is 10,000,000, 13,500,000 and 17,000,000 ticks.
	/// </summary>
	public void addStraightShots(int shotsToAdd, float timeToAdd)
	{
		for(int e = 0; e < shotsToAdd; e++)
		{
			addStandardCustomBullet((timeToAdd+(float)(e*0.35)), ((float)Math.PI)*3/2, true);	
		}
	}
	
	public void addStraightBigShots(int shotsToAdd, float timeToAdd)
	{
		for(int e = 0; e < shotsToAdd; e++)
		{
			addStandardCustomBullet((timeToAdd+(float)(e*0.35)), ((float)Math.PI)*3/2, false);	
		}
	}
	
	public void addStraightBigShots(int shotsToAdd, float timeToAdd, float xOffset, float yOffset)
	{
		for(int e = 0; e < shotsToAdd; e++)
		{
			addStandardCustomBullet((timeToAdd+(float)(e*0.35)), ((float)Math.PI)*3/2, 
				false, xOffset, yOffset);	
		}
	}
	
	/// <summary>
	/// timeElapsed is expected in ticks. Nothing happens once residualTime has left -1, so a
	/// finished path stays at its end point until reset.
	/// </summary>
	public void update (float timeElapsed)
	{
		if(residualTime == -1)
		{
			if(!delayPassed)
			{
				totalTimeElapsed += timeElapsed;
				// Time past the delay is discarded because the counter is zeroed rather than
				// reduced, so movement always starts from zero elapsed time.
				if(totalTimeElapsed >= delay)
				{
					totalTimeElapsed = 0;
					delayPassed = true;
				}
			}
			else
			{
				totalTimeElapsed += timeElapsed;
				// Finishing snaps exactly to the end point and sets residualTime to 1, which the
				// path set reads as the signal to advance.
				if(totalTimeElapsed >= duration)
				{
					x = endX;
					y = endY;
					residualTime = 1;
					totalTimeElapsed = 0;
				}
				else
				{
					residualTime = -1;
					if(type == STRAIGHT)
					{
						// Linear interpolation by the elapsed fraction. For example, 12,500,000 of
						// 50,000,000 ticks moves a quarter of the way. Other path types leave x
						// and y unchanged until the end snap.
						x = startX + ((endX-startX) * (totalTimeElapsed/duration));
						y = startY + ((endY-startY) * (totalTimeElapsed/duration));			
					}
				}
			}
			
			// This block still runs on the frame the path finishes, because the residualTime check
			// above was made before the path completed.
			if(delayPassed || enemyTimerActiveDuringDelay)
			{
				if(bulletTimerType == EnemyShip.CUSTOM)
				{
					// Zeroing the count each update means the pending list only ever holds this
					// update's releases.
					numBulletsPending = 0;
					
					totalBulletTime += timeElapsed;
					
					if(currentBulletReleaseTime < totalBulletReleaseTimes)
					{
						if(bulletInstructions[currentBulletReleaseTime] == null)
						{
							Main.debugPrint("Found a null bullet Instruction at " + 
								currentBulletReleaseTime);
						}
						
						// Several instructions can be released in one update when a long frame
						// passes more than one release time.
						while(totalBulletTime > bulletInstructions[currentBulletReleaseTime].releaseTime)
						{
							bulletReleasePending = true;
							
							// Once the pending array is full, further due instructions are not
							// copied but are still consumed.
							if(numBulletsPending < pendingBulletInstructions.Length)
							{
								pendingBulletInstructions[numBulletsPending] = 
									bulletInstructions[currentBulletReleaseTime];
								numBulletsPending++;
							}
							
							currentBulletReleaseTime++;
							// Stops at the end of the schedule; the bullet clock keeps running but
							// nothing more is released.
							if(currentBulletReleaseTime >= totalBulletReleaseTimes)
							{
								break;
							}
						}
					}
				}
			}
		}
	}
}
