/*
 * Drives one enemy ship through an ordered list of EnemyPath objects. init allocates the ship from
 * Main and gives it starting health based on ship type and difficulty. addPath places the ship at
 * the first path's start. Each update first hands any bullets the current path released over to
 * the ship. It then advances the path, copies the path's position onto the ship and moves on to
 * the next path when the current one reports residualTime of 0 or more. After the last path the
 * set either loops back to a chosen index or kills the ship.
 */
using System;
using UnityEngine;

public class EnemyPathSet 
{
	EnemyPath[] paths;
	/// <summary>
	/// Index into paths of the path now being followed.
	/// </summary>
	int currentPath;
	int totalPaths;
	
	public bool alive;
	
	/// <summary>
	/// Index to restart from after the last path finishes; -1 means the ship dies instead.
	/// </summary>
	public int loopBackToAtEnd = -1;
	
	public EnemyShip ship;
	
	public int shipType;
	
	/// <summary>
	/// Must be set before init, which is the only place it is read. A value of 0 selects the higher
	/// health table.
	/// </summary>
	public int healthOverride = -1;
	
	EnemyBulletInstruction[] bulletInstructions;
	private float totalBulletTime;
	private int currentBulletReleaseTime;
	private int totalBulletReleaseTimes;
	
	public EnemyPathSet ()
	{
		paths = new EnemyPath[50];
		bulletInstructions = new EnemyBulletInstruction[1000];
	}
	
	/// <summary>
	/// Type 4 takes the boss health table and the boss hit box. For example, difficulty 4 gives
	/// 1500 health, while an ordinary ship gets 9.
	/// </summary>
	public void init(int iShipType)
	{
		totalPaths = 0;
		currentPath = 0;
		
		shipType = iShipType;
		
		// The ship comes from Main's allocator, so init must run before addPath or update touch
		// it.
		ship = Main.instance.allocateEnemyShip(shipType);
		
		if(iShipType == 4)
		{
			switch(ScoreKeeper.difficultyLevel)
			{
			case 0:
			case 1:
				ship.setInitialHealth(500);
				break;
			case 2:
			case 3:
				ship.setInitialHealth(1000);
				break;
			case 4:
				ship.setInitialHealth(1500);
				break;
			default:
				ship.setInitialHealth(500);
				break;
			}
			
			ship.setBossHitBox();
		}
		else if(healthOverride == 0)
		{
			switch(ScoreKeeper.difficultyLevel)
			{
			case 0:
				ship.setInitialHealth(30);
				break;
			case 1:
				ship.setInitialHealth(50);
				break;
			case 2:
			case 3:
				ship.setInitialHealth(70);
				break;
			case 4:
				ship.setInitialHealth(90);
				break;
			default:
				ship.setInitialHealth(50);
				break;
			}
		}
		else
		{
			switch(ScoreKeeper.difficultyLevel)
			{
			case 0:
			case 1:
				ship.setInitialHealth(5);
				break;
			case 2:
			case 3:
				ship.setInitialHealth(7);
				break;
			case 4:
				ship.setInitialHealth(9);
				break;
			default:
				ship.setInitialHealth(5);
				break;
			}
		}
		
		switch(iShipType)
		{
		case 0:
			ship.name = "ARROW HEAD";
			break;
		case 1:
			ship.name = "BATTLE AXE";
			break;
		case 2:
			ship.name = "SHADOW THIEF";
			break;
		case 3:
			ship.name = "VENOM WASP";
			break;
		case 4:
			ship.name = "COMMANDER";
			break;
		default:
			ship.name = string.Empty;
			break;
		}
		
		totalBulletTime = 0;
		currentBulletReleaseTime = 0;
		totalBulletReleaseTimes = 0;
		
		alive = true;
	}
	
	public void addStandardBulletTriple(float timeToAdd)
	{
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*3/2);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*5/4);
		addStandardCustomBullet(timeToAdd, ((float)Math.PI)*7/4);
	}
	
	public void addStandardCustomBullet(float timeToAdd, float newDirection)
	{
		EnemyBulletInstruction newEnemyBulletInstruction = new EnemyBulletInstruction();
		newEnemyBulletInstruction.releaseTime = timeToAdd*10000000;
		newEnemyBulletInstruction.xOffset = 0;
		newEnemyBulletInstruction.yOffset = 0;
		newEnemyBulletInstruction.matchShipPosition = true;
		newEnemyBulletInstruction.direction = newDirection;
		
		bulletInstructions[totalBulletReleaseTimes] = newEnemyBulletInstruction;
		totalBulletReleaseTimes++;
	}
	
	public void resetForLoop()
	{
		for (int e = 0; e < totalPaths; ++e)
		{
			paths[e].reset();
		}
	}
	
	/// <summary>
	/// Copies the timer type, pattern and spacing values onto the ship, which reads them itself.
	/// </summary>
	public void setBulletType(int newTimerType, int newBulletType, int newBulletsPerShot, 
		float newInterval, float newAngleBetweenBullets, float newAngleBetweenShots)
	{
		ship.bulletTimerType = newTimerType;
		ship.bulletType = newBulletType;
		
		ship.timeBetweenBullets = newInterval;
		ship.angleBetweenBullets = newAngleBetweenBullets;
		ship.angleBetweenShots = newAngleBetweenShots;
	}
	
	/// <summary>
	/// The array holds 50 entries but only 49 paths are accepted; extra calls are ignored. Each
	/// accepted call re-places the ship at the first path's start, not the newly added one.
	/// </summary>
	public void addPath(EnemyPath newPath)
	{
		if(totalPaths < 49)
		{
			paths[totalPaths] = newPath;
			totalPaths++;
			
			ship.x = paths[0].startX;
			ship.y = paths[0].startY;
			
			// Type 0 ships in the sea theme are drawn 0.2 units higher than their logical
			// position.
			if(ship.type == 0 && ScoreKeeper.levelTheme == ScoreKeeper.SEA_THEME)
			{
				ship.gameObject.transform.position = new Vector3(ship.getUnityX(), ship.getUnityY()+0.2f, 0);
			}
			else
			{
				ship.gameObject.transform.position = new Vector3(ship.getUnityX(), ship.getUnityY(), 0);
			}
		}
	}
	
	public void update (float timeElapsed)
	{
		if(ship.bulletTimerType == EnemyShip.CUSTOM)
		{
			// The hand-over happens before the path updates, so bullets released by a path update
			// reach the ship on the following set update. The boss's dying phase blocks new shots.
			if(paths[currentPath].bulletReleasePending && !ship.bossDying)
			{
				ship.bulletReleasePending = true;
				ship.numBulletsPending = paths[currentPath].numBulletsPending;
				
				for(int e = 0; e < paths[currentPath].numBulletsPending; e++)
				{
					ship.pendingBulletInstructions[e] = paths[currentPath].pendingBulletInstructions[e];
				}
				
				paths[currentPath].bulletReleasePending = false;
			}
		}
				
		if(totalPaths > 0 && currentPath < totalPaths && alive)
		{
			paths[currentPath].update(timeElapsed);
			
			// Position is copied only while the ship is alive and not in its boss death, so a
			// dying boss stays where it was.
			if(alive && ship.alive && !ship.bossDying)
			{
				ship.x = paths[currentPath].x;
				ship.y = paths[currentPath].y;
			}
			else
			{
			}
			
			if(ship.type == 0 && ScoreKeeper.levelTheme == ScoreKeeper.SEA_THEME)
			{
				ship.gameObject.transform.position = new Vector3(ship.getUnityX(), ship.getUnityY()+0.2f, 0);
			}
			else
			{
				ship.gameObject.transform.position = new Vector3(ship.getUnityX(), ship.getUnityY(), 0);
			}
			
			// residualTime of 0 or more marks a finished path; a dead ship also ends the set
			// immediately.
			if(paths[currentPath].residualTime >= 0 || !ship.alive)
			{
				if(!ship.alive)
				{
					die();
				}
				else if(currentPath >= totalPaths-1)
				{
					if(loopBackToAtEnd == -1)
					{
						die();
					}
					else
					{
						// Every path is reset, not just those from the loop point on. For example,
						// with 3 paths and loopBackToAtEnd = 1, the ship then cycles through paths
						// 1 and 2 indefinitely.
						resetForLoop();
						currentPath = loopBackToAtEnd;
					}
				}
				else
				{
					currentPath++;
				}
			}
		}
	}
	
	/// <summary>
	/// Marks both the set and the ship dead, restores the ship's look and deactivates its
	/// GameObject and all its children.
	/// </summary>
	public void die()
	{
		alive = false;
		ship.alive = false;
		ship.die();
		ship.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Falls back to 0 when no paths have been added.
	/// </summary>
	public float getX()
	{
		if(totalPaths > 0)
		{
			return paths[currentPath].x;
		}
		
		return 0;
	}
	
	public float getY()
	{
		if(totalPaths > 0)
		{
			return paths[currentPath].y;
		}
		
		return 0;
	}
}
