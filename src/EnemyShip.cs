/*
 * Holds an enemy ship's combat state on top of BaseShip. That state covers health, hit box, boss
 * status and death timing, automatic bullet timing and the colour flash when hit. takeHit counts
 * each player bullet once until updateHashes clears the record of bullets that have hit.
 * updateBullets runs per frame: it sets the type's base colour, toggles invincibility by height,
 * raises bulletReleasePending on the AUTO timer and applies the hit flash and tilt. All times are
 * in DateTime ticks.
 */
using UnityEngine;

public class EnemyShip : BaseShip
{
	/// <summary>
	/// Timer types (AUTO to OFF) and bullet patterns (AIM_AT_PLAYER to
	/// AIM_AT_PLAYER_AND_FAN_SPREAD) are separate enumerations that reuse the same numbers.
	/// </summary>
	public static int AUTO = 0x00000000, SEMI_AUTO = 0x00000001, CUSTOM = 0x00000002, AUTO_TRIPLE = 0x00000003,
					  SEMI_AUTO_TRIPLE = 0x00000004, OFF = 0x00000005, AIM_AT_PLAYER = 0x00000000, FAN_SPREAD = 0x00000001, SPIRAL_SHOT = 0x00000002,
					  AIM_AT_PLAYER_AND_FAN_SPREAD = 0x00000003;
	
	public static int MAX_BULLETS = 500;
	
	private static int MAX_BULLET_TARGETS = 10;
	
	public int maxHealth = 7;
	
	public int numBulletsPending;
	public Vector2[] bulletTargets;
	
	public int type;
	
	public float timeBetweenBullets;
	
	private float bulletTimer;
	
	private float originalR = -1;
	private float originalG, originalB;
	
	public bool bulletReleasePending;
	
	public int bulletType;
	public int bulletTimerType;
	
	public bool invincible = false;
	
	private float currentSpiralShotAngle;
	public float angleBetweenBullets;
	public float angleBetweenShots;
	
	public EnemyBulletInstruction[] pendingBulletInstructions;
	
	public string name;
	
	private bool justTakenHit = false;
	
	private bool isABoss;
	public bool bossDying;
	public bool bossDeathFinished;
	
	public Bullet[] bulletList;
	public int totalBullets;
	
	private Bullet[] bulletsIHaveBeenHitBy;
	private int totalBulletsIHaveBeenHitBy;
	
	/// <summary>
	/// 50,000,000 ticks is 5 seconds of boss death animation.
	/// </summary>
	private float totalBossDeathTime = 50000000;
	private float bossDeathTimer;
	
	public EnemyShip ()
	{
		bulletList = new Bullet[MAX_BULLETS];
	}
	
	public override void init()
	{
		base.init();
		
		// Sized to the player's maximum bullet count, so every live player bullet can be recorded
		// once between clears.
		bulletsIHaveBeenHitBy = new Bullet[Main.instance.MAX_PLAYER_BULLETS];
		
		// The default hit box is 30 by 30, centred on the ship's position.
		hitBoxX = -15;
		hitBoxY = -15;
		hitBoxWidth = 30;
		hitBoxHeight = 30;
		
		speed = 0.00001f;
		direction = Mathf.PI*1.5f;
		
		isABoss = false;
		
		bossDying = false;
		bossDeathFinished = false;
		
		moving = true;
		
		x = 200;
		y = 150;

		totalBullets = 0;
		
		switch(ScoreKeeper.difficultyLevel)
		{
		case 0:
			// The firing interval shortens with difficulty, from 1.5 s (15,000,000 ticks) to 1 s.
			timeBetweenBullets = 15000000;
			break;
		case 1:
			timeBetweenBullets = 13000000;
			break;
		case 2:
		case 3:
			timeBetweenBullets = 11000000;
			break;
		case 4:
			timeBetweenBullets = 10000000;
			break;
		default:
			timeBetweenBullets = 10000000;
			break;
		}
		
		bulletTimer = 0f;
		
		bulletReleasePending = false;
		
		pendingBulletInstructions = new EnemyBulletInstruction[100];
	}
	
	public void setInitialHealth(int newVal)
	{
		health = newVal;
		maxHealth = newVal;
	}
	
	public bool getBossStatus()
	{
		return isABoss;
	}
	
	/// <summary>
	/// The boss hit box is wider than it is tall, 200 by 50, centred horizontally with its top 25
	/// units above the position.
	/// </summary>
	public void setBossHitBox()
	{
		isABoss = true;
		bossDying = false;
		bossDeathFinished = false;
		hitBoxX = -100;
		hitBoxY = -25;
		hitBoxWidth = 200;
		hitBoxHeight = 50;
	}
	
	public void startBossDying()
	{
		bossDying = true;
		bossDeathTimer = 0;
	}
	
	public void addBulletToList(Bullet newBullet)
	{
		if(totalBullets < MAX_BULLETS)
		{
			bulletList[totalBullets] = newBullet;
			totalBullets++;
		}
	}
	
	/// <summary>
	/// With no bullet given, every call costs one health. With a bullet, a repeat hit from the same
	/// bullet is ignored until updateHashes clears the list. While a boss is dying, hits do
	/// nothing.
	/// </summary>
	public void takeHit(Bullet fromThis = null)
	{
		if(!bossDying)
		{
			if(fromThis == null)
			{
				health--;
				
				if(!justTakenHit)
				{
					justTakenHit = true;
				}
			}
			else
			{
				bool notHitBefore = true;
				
				for(int e = 0; e < totalBulletsIHaveBeenHitBy; e++)
				{
					if(fromThis == bulletsIHaveBeenHitBy[e])
					{
						notHitBefore = false;
						break;
					}
				}
				
				if(notHitBefore)
				{
					health--;
					
					if(!justTakenHit)
					{
						justTakenHit = true;
					}
					
					bulletsIHaveBeenHitBy[totalBulletsIHaveBeenHitBy] = fromThis;
					totalBulletsIHaveBeenHitBy++;
				}
			}
		}
	}
	
	public void die()
	{
		originalR = -1;
		
		Vector3 setTilt = new Vector3();
		setTilt.x = gameObject.transform.localEulerAngles.x;
		setTilt.y = originalTilt;
		setTilt.z = gameObject.transform.localEulerAngles.z;
		
		gameObject.transform.localEulerAngles = setTilt;
		
		resetToOriginalColors();
		tiltUpdatedOnce = false;
	}
	
	public void resetColor()
	{
		originalR = -1;
	}
	
	/// <summary>
	/// Darkens the ship on each call and sets bossDeathFinished once the timer reaches 5 s.
	/// </summary>
	public void updateBossDeath(float timeElapsed)
	{
		if(bossDying)
		{
			subtractFromColors(0.1f, 0.1f, 0.1f);	
			
			bossDeathTimer += timeElapsed;
			
			if(bossDeathTimer >= totalBossDeathTime)
			{
				bossDeathFinished = true;
			}
		}
	}
	
	public void updateBullets(float timeElapsed)
	{
		switch(type)
		{
		case 0:
			originalR = 0.8f;
			originalG = 0.2f;
			originalB = 0.2f;
			break;
		case 1:
			originalR = 0.12f;
			originalG = 1f;
			originalB = 0.23f;
			break;
		case 2:
			originalR = 1f;
			originalG = 0.62f;
			originalB = 0.2f;
			break;
		case 3:
			originalR = 1f;
			originalG = 0.04f;
			originalB = 0.87f;
			break;
		default:
			break;
		}
		
		// Ships above y = 300 cannot be hurt.
		if(y > 300)
		{
			invincible = true;
		}
		else
		{
			invincible = false;
		}
		
		bulletTimer += timeElapsed;
		if(bulletTimerType == AUTO && bulletTimer > timeBetweenBullets)
		{
			// Subtracting the interval rather than zeroing keeps the remainder. For example, with
			// a 10,000,000 interval and 10,300,000 accumulated, a shot fires and 300,000 carries
			// over.
			bulletTimer -= timeBetweenBullets;
			bulletReleasePending = true;
		}
		
		if(justTakenHit)
		{
			// The brightened colour lasts for one call; the next call without a new hit restores
			// the base colours.
			addToColors(0.5f, 0.5f, 0.5f);	
			
			justTakenHit = false;
		}
		else
		{
			resetToOriginalColors();	
		}
		
		if(type == 4 && ScoreKeeper.levelTheme == ScoreKeeper.CITY_THEME)
		{
			// Transform.Rotate takes degrees, so this spins at 50 degrees per second (10,000,000
			// ticks × 0.000005).
			gameObject.transform.Rotate(0f,timeElapsed*0.000005f,0f);
		}
		else
		{
			updateTilt(timeElapsed);
		}
	}
	
	
	public override void updateHashes()
	{
		base.updateHashes();
		
		// Clearing the list lets bullets that have already hit count again after each updateHashes
		// call.
		totalBulletsIHaveBeenHitBy = 0;
	}
	
	public override void updatePosition(float timeElapsed)
	{
		base.updatePosition(timeElapsed);
	
		// A ship more than 100 units below the lower bound is marked dead, which the path set
		// turns into die().
		if(y < internalYMin - 100)
		{
			alive = false;
		}
	}
}
