/*
 * Runs one play session of a scrolling shooter. Start loads assets, sizes fixed-capacity pools for
 * bullets, enemy ships, power-ups and floating readouts, and picks the theme's waves, music and
 * scenery. Update then advances one frame measured in .NET ticks: it moves every object, refills
 * per-frame spatial hash buckets, resolves collisions, deaths, drops and pickups. OnGUI draws the
 * HUD, pause menu and end-of-mission panels from the state Update leaves behind. Most pools reuse
 * dead slots before growing, and each graphics array stays index-aligned with its logic array. The
 * session ends when the player ship dies or a boss death sequence finishes, and the end panel's OK
 * commits coins, loot and saves before fading out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds all per-session state as parallel arrays: each logic array of ships, bullets or power-ups
/// has a GameObject array at the same indices, and each total counter marks how many slots have
/// ever been filled, not how many are alive.
/// </summary>
public class Main : MonoBehaviour {
	/// <summary>
	/// Capacity of each power-up pool; once a pool is full and has no dead slot to reuse, a drop of
	/// that kind is not placed.
	/// </summary>
	private const int MAX_BULLET_POWER_UPS = 100;
	private const int MAX_HEALTH_POWER_UPS = 100;
	private const int MAX_COIN_POWER_UPS = 100;
	private const int MAX_SMALL_COIN_POWER_UPS = 100;
	private const int MAX_BOMB_POWER_UPS = 100;
	private const int MAX_LOOT_POWER_UPS = 100;
	private const int MAX_RISING_READOUTS = 100;
	/// <summary>
	/// Enemy ship pool size; allocateEnemyShip and allocateEnemyShipGFX grow only while their count
	/// is below this minus one, so at most 99 ships and 99 graphics per type are created.
	/// </summary>
	private int MAX_ENEMY_SHIPS = 100;
	/// <summary>
	/// Row count of enemyShipGFX and enemyShipGFXCounts; enemy type values index these directly, so
	/// a type must stay below 20.
	/// </summary>
	private int MAX_ENEMY_TYPES = 20;
	/// <summary>
	/// Sizes the player bullet pool, its free-index stack and the width of each player-bullet hash
	/// bucket row; being a public MonoBehaviour field, an Inspector value replaces the 200
	/// initializer.
	/// </summary>
	public int MAX_PLAYER_BULLETS = 200;
	/// <summary>
	/// Enemy bullet pool size; also the width of each enemy-bullet hash bucket row and the size of
	/// the free-index stacks.
	/// </summary>
	private int MAX_ENEMY_BULLETS = 600;
	/// <summary>
	/// The player ship's GameObject; Update copies the ship's position into it every frame and
	/// deactivates it when the player dies.
	/// </summary>
	GameObject go;
	EnemyShip[] enemyShips;
	/// <summary>
	/// Graphics pool per enemy type: the first index is the type, the second the slot, and
	/// enemyShipGFXCounts[type] counts the slots filled in that row.
	/// </summary>
	GameObject[,] enemyShipGFX;

	int [] enemyShipGFXCounts;
	int totalEnemyShips;
	
	
	Bullet[] playerBullets;
	GameObject[] playerBulletGFX;
	/// <summary>
	/// Count of player bullet slots ever created; every index below it holds a Bullet and a
	/// graphic, alive or not.
	/// </summary>
	int totalPlayerBullets;
	
	/// <summary>
	/// Enemy bullets and their graphics: enemyBulletGFX[i] points at either enemySmallBulletGFX[i]
	/// or enemyLargeBulletGFX[i], chosen each time the slot is allocated.
	/// </summary>
	Bullet[] enemyBullets;
	GameObject[] enemyBulletGFX;
	GameObject[] enemySmallBulletGFX;
	GameObject[] enemyLargeBulletGFX;
	int totalEnemyBullets;
	
	/// <summary>
	/// Pooled building logic objects; whether a building is in use is read from its GameObject's
	/// active flag, not from buildingsAlive.
	/// </summary>
	Building[] buildings;
	bool[] buildingsAlive;
	/// <summary>
	/// Building indices by [column, row], with -1 for an empty cell. Row 0 is the newest row,
	/// highest on screen, and rows shift toward the last index as the scenery scrolls.
	/// </summary>
	int[,] buildingGridIndices;
	/// <summary>
	/// World-space origin of the building grid: added to each building's x, and to its y after the
	/// row offset.
	/// </summary>
	float buildingGridMasterX=-9.0f;
	float buildingGridMasterY=17.0f;
	/// <summary>
	/// Scroll speed in world units per tick. At 10,000,000 ticks a second that is 10 units a
	/// second, so one 6.5-unit row (block 6.0 plus road 0.5) passes in 0.65 s.
	/// </summary>
	float buildingGridYSpeed=0.000001f;
	/// <summary>
	/// Scroll within the current row; it falls from 0 toward -6.5, then Update adds 6.5 back and
	/// shifts the grid by one row.
	/// </summary>
	float buildingGridYOffset;
	bool[,] buildingGrid;
	/// <summary>
	/// The values from here to the grid size are defaults; Start overwrites them per theme before
	/// the grid is built.
	/// </summary>
	int MAX_BUILDINGS=18;
	float BUILDING_BLOCK_SIZE=6.0f;
	float BUILDING_ROAD_WIDTH=0.5f;
	int MIN_BUILDING_WIDTH=2;
	int MAX_BUILDING_WIDTH=2;
	int MIN_BUILDING_DEPTH=2;
	int MAX_BUILDING_DEPTH=2;
	float MIN_BUILDING_HEIGHT=1.0f;
	float MAX_BUILDING_HEIGHT=2.0f;
	int BUILDING_GRID_WIDTH=3;
	int BUILDING_GRID_HEIGHT=6;
	
	/// <summary>
	/// Directional and fire state from controller input, written by Update each frame. They are
	/// static, so they are shared by all instances and outlive a scene load, which is why Start
	/// clears them.
	/// </summary>
	public static bool upPressed;
	public static bool downPressed;
	public static bool leftPressed;
	public static bool rightPressed;
	public static bool firePressed;
	
	BaseShip[,] hashBuckets;
	int[] hashBucketTotals;
	/// <summary>
	/// Per-frame spatial hash: row b holds the enemy ships with a corner in bucket b, and the
	/// matching totals array counts them. All three totals arrays are zeroed at the start of each
	/// unpaused Update and refilled as objects move.
	/// </summary>
	EnemyShip[,] enemyShipHashBuckets;
	int[] enemyShipHashBucketTotals;
	Bullet[,] enemyBulletHashBuckets;
	int[] enemyBulletHashBucketTotals;
	Bullet[,] playerBulletHashBuckets;
	int[] playerBulletHashBucketTotals;
	PowerUp[,] powerUpHashBuckets;
	int[] powerUpHashBucketTotals;
	
	/// <summary>
	/// Bounds on one frame's elapsed time in DateTime ticks of 100 ns: maxTicks caps a frame at 0.1
	/// s so a stall does not make objects jump, and minTicks stops a backwards clock change from
	/// giving negative time.
	/// </summary>
	long minTicks=0;
	long maxTicks=1000000;

	/// <summary>
	/// Tick count at the previous Update; Start seeds it so the first frame's elapsed time is
	/// small.
	/// </summary>
	long lastTime;
	PlayerShip playerShip;
	float bulletTimer;
	/// <summary>
	/// Minimum gap between player volleys in ticks: 750,000 ticks is 75 ms, so at most about 13
	/// volleys a second.
	/// </summary>
	float bulletInterval=750000.0f;
	float enemyShipTimer;
	float enemyShipInterval=25000000.0f;
	ExplosionManager explosionManager;
	WaveManager waveManager;
	
	/// <summary>
	/// Set in Start to the running instance, giving static access to it.
	/// </summary>
	public static Main instance;
	
	bool gameOver;
	float gameOverTimer;
	/// <summary>
	/// Delay between the game ending and the end panel appearing: 10,000,000 ticks is 1 s.
	/// </summary>
	float GAME_OVER_TIME=10000000.0f;
	GUIStyle guiStyle;
	string scoreString;
	string healthString;
	GUIStyle greyBoxStyle;
	GUIStyle blackBoxStyle;
	GUIStyle yellowBoxStyle;
	GUIStyle redBoxStyle;
	
	float originalPlayerShipBlue=1.0f;
	float originalPlayerShipGreen=1.0f;
	
	/// <summary>
	/// Warning flash period of 0.5 s; the warning ends once the toggle count exceeds
	/// warningFlashLimit, which takes 11 toggles and about 5.5 s.
	/// </summary>
	float warningFlashTime=5000000.0f;
	int warningFlashLimit=10;
	float warningTimer;
	
	bool warningVisible;
	public bool warningFinished;
	int warningFlashesSoFar;
	
	/// <summary>
	/// Inter-level message timings in ticks: stage 1 begins after 4 s and the message ends after 8
	/// s.
	/// </summary>
	float interLevelMessage1Time=40000000.0f;
	float interLevelMessage2Time=80000000.0f;
	float interLevelMessageTimer;
	int interLevelMessageStage;
	bool interLevelMessageVisible;
	public bool interLevelMessageFinished;
	
	/// <summary>
	/// Gap between the extra explosions while a boss is dying: 2,500,000 ticks is 0.25 s.
	/// </summary>
	float bossDeathExplosionInterval=2500000.0f;
	float bossDeathExplosionTimer;
	
	EnemyShip lastShipHit;

	/// <summary>
	/// Zero-based difficulty copied from ScoreKeeper in Start; the stage-complete banner shows it
	/// plus one.
	/// </summary>
	public int masterDifficulty;
	
	GameObject playerBulletClipPlayer;
	GameObject enemyBulletClipPlayer;
	AudioClip enemyBulletClip;
	
	GameObject playerHitClipPlayer;
	AudioClip playerHitClip;
	AudioClip enemyHitClip;
	GameObject enemyHitClipPlayer;
	GameObject coinClipPlayer;
	
	GameObject mainThemePlayer;
	AudioClip levelComplete;
	GameObject levelCompletePlayer;
	
	GameObject levelFailedPlayer;
	GameObject bossThemePlayer;
	
	GameObject ammoClipPlayer;
	GameObject healthClipPlayer;
	
	AudioClip klaxon;
	GameObject klaxonPlayer;
	
	/// <summary>
	/// Start replaces the Inspector value: false only when PlatformSettings.TARGET is WEB, true on
	/// every other target.
	/// </summary>
	public bool FOR_TOUCH=false;
	bool touchMovementActive=true;
	float touchMovementLastX;
	float touchMovementLastY;
	float touchMovementCurrentX;
	float touchMovementCurrentY;
	
	bool USE_SIMPLE_SHIPS = false;
	
	/// <summary>
	/// Stack of freed player bullet slot indices: Update pushes a slot when its bullet dies, and
	/// the fire code pops the top before it creates any new slot.
	/// </summary>
	int [] freePlayerBulletIndices;
	int   totalFreePlayerBulletIndices;
	
	int [] freeEnemyBulletIndices;
	int   totalFreeEnemyBulletIndices;
	
	int [] freeEnemyLargeBulletIndices;
	int   totalFreeEnemyLargeBulletIndices;
	
	float planeSize=20.0f;
	
	/// <summary>
	/// Drives the scene fade: Update advances it, OnGUI draws its veil, Start fades in and the end
	/// panel's OK fades out.
	/// </summary>
	SceneFadeManager fadeManager;
	/// <summary>
	/// startedGameOverFadeOut is set one second after game over and shows the end panel;
	/// startedFinalFadeOut is set by the panel's OK, which hides the panel and makes the commit run
	/// once.
	/// </summary>
	bool startedGameOverFadeOut;
	bool startedFinalFadeOut;
	
	/// <summary>
	/// Power-up pools by kind, each made of a logic array, a graphics array at the same indices and
	/// a count of slots ever filled.
	/// </summary>
	PowerUp[] bulletPowerUps;
	GameObject[] bulletPowerUpGFX;
	int totalBulletPowerUps;
	
	PowerUp[] healthPowerUps;
	GameObject[] healthPowerUpGFX;
	int totalHealthPowerUps;
	
	PowerUp[] coinPowerUps;
	GameObject[] coinPowerUpGFX;
	int totalCoinPowerUps;
	
	PowerUp[] smallCoinPowerUps;
	GameObject[] smallCoinPowerUpGFX;
	int totalSmallCoinPowerUps;
	
	PowerUp[] bombPowerUps;
	GameObject[] bombPowerUpGFX;
	int totalBombPowerUps;
	
	PowerUp[] lootPowerUps;
	GameObject[] lootPowerUpGFX;
	int totalLootPowerUps;
	
	/// <summary>
	/// Drop weights used as back-to-back ranges of one 0–1 roll in spawnPowerUp.
	/// bulletPowerUpChance only offsets those ranges, because weapon upgrades come from
	/// bulletPowerUpSpawnPoints. With these defaults a roll under 0.1 drops nothing, 0.1–0.4 drops
	/// health, 0.4–0.7 a coin, and 0.7 up to 1 loot; bomb's range is empty.
	/// </summary>
	float bulletPowerUpChance=0.1f;
	float coinPowerUpChance=0.3f;
	float healthPowerUpChance=0.3f;
	float bombPowerUpChance=0;
	float lootPowerUpChance=0.4f;
	
	/// <summary>
	/// Floating text pool; totalRisingReadouts counts the slots ever used.
	/// </summary>
	RisingReadout[] risingReadouts;
	int totalRisingReadouts;
	
	/// <summary>
	/// Reuses the first dead readout; otherwise creates one while under MAX_RISING_READOUTS. When
	/// the pool is full and every readout is alive, the message is dropped. Coordinates are
	/// game-space, and OnGUI converts them through getGUIX and getGUIY.
	/// </summary>
	private void spawnRisingReadout(float newX, float newY, string newMessage) {
		for(int j=0; j<totalRisingReadouts; j++) {
			if(risingReadouts[j].alive == false) {
				risingReadouts[j].init(newX, newY, newMessage);
				return;
			}
		}
		if(totalRisingReadouts<MAX_RISING_READOUTS) {
			risingReadouts[totalRisingReadouts] = new RisingReadout();
			risingReadouts[totalRisingReadouts].init(newX, newY, newMessage);
			totalRisingReadouts++;
		}
	}
	
	/// <summary>
	/// Set by a boss kill that unlocks the next mission or an area; -1 means nothing was unlocked,
	/// and the end panel then leaves that line out.
	/// </summary>
	int unlockedLevelNumber=-1;
	int unlockedAreaNumber=-1;
	/// <summary>
	/// Shared generator for drop rolls, created once in Start.
	/// </summary>
	System.Random powerUpRandom;
	
	/// <summary>
	/// paused skips all of Update's simulation; userHasQuitGame stops Resume from unpausing once
	/// Quit has started loading the title scene.
	/// </summary>
	bool paused=false;
	bool userHasQuitGame=false;
	/// <summary>
	/// Set by any controller direction or fire input and cleared by a touch press. While it is
	/// false and FOR_OUYA is off, touch mode fires automatically and shows the on-screen pause
	/// button.
	/// </summary>
	public bool mobilePhysicalControlsActive=false;
	
	/// <summary>
	/// Read from the Music preference in Start; when false, the main and boss themes are not
	/// started.
	/// </summary>
	bool musicOn;
	
	/// <summary>
	/// Round-robin pool of explosion sound players, so up to four explosion sounds can play at once
	/// instead of each restarting one AudioSource.
	/// </summary>
	GameObject[] explosionPlayers;
	const int MAX_EXPLOSION_CHANNELS = 4;
	int currentExplosionChannel;
	
	/// <summary>
	/// Plays the current channel, then advances. After channel 3 the index wraps: 3 plus 1 is 4,
	/// and 4 minus MAX_EXPLOSION_CHANNELS gives 0.
	/// </summary>
	public void playExplosionSFX() {
		explosionPlayers[currentExplosionChannel].audio.Play();
		currentExplosionChannel++;
		if(currentExplosionChannel>=MAX_EXPLOSION_CHANNELS) {
			currentExplosionChannel = currentExplosionChannel - MAX_EXPLOSION_CHANNELS;
		}
	}
	
	/// <summary>
	/// Enemy waves start only after this delay: 50,000,000 ticks is 5 s of unpaused play.
	/// </summary>
	float delayBeforeEnemyStartTimer=0.0f;
	float delayBeforeEnemyStart=50000000.0f;
	
	BGPlaneManager bgPlaneManager;
	
	Texture2D gameOverBG;
	Texture2D gameOverButton;
	Texture2D gameOverBGBlack;
	Texture2D gameOverBGWhite;
	Texture2D gameOverButtonBlack;
	Texture2D gameOverButtonWhite;
	Texture2D gameOverButtonBlue;
	GameObject clickSoundPlayer;
	GameObject lootGetSoundPlayer;
	
	/// <summary>
	/// First-run hint flashing: tipFlashesRemaining counts the toggles left, and tipFlashTimer
	/// counts ticks to the next one.
	/// </summary>
	float tipFlashTimer;
	float tipFlashesRemaining;
	bool tipOn;
	float tipFlashDuration=10000000.0f;
	/// <summary>
	/// newHighScore adds a line to the end panel; takenOneHit stays true after any hit and lowers
	/// the grade for a boss kill.
	/// </summary>
	bool newHighScore;
	bool takenOneHit;
	
	Texture2D eMedalTexture;
	Texture2D dMedalTexture;
	Texture2D cMedalTexture;
	Texture2D bMedalTexture;
	Texture2D aMedalTexture;
	Texture2D facebookIconTexture;
	Texture2D twitterIconTexture;
	
	/// <summary>
	/// Share panel state: showingShareOptions swaps the mission-complete panel for the share panel,
	/// and shareStatus moves from showing options to in progress to a result.
	/// </summary>
	bool showingShareOptions;
	ShareStatus shareStatus;
	string currentFBShareString;
	string currentTwitterShareString;
	
	/// <summary>
	/// Wave difficulty thresholds for weapon upgrades, used from the front: each threshold passed
	/// gives the next non-forced enemy drop a weapon upgrade instead of a random roll. Start fills
	/// it with 4, 8, 12 and 16.
	/// </summary>
	List<int> bulletPowerUpSpawnPoints = new List<int>();
	
	private void updateTouchMousePosition() {
		// Scales the pointer to a 300-unit-tall virtual screen so drag distances match on any
		// resolution: on a 1080-pixel screen the factor is 0.2777, so a pointer at y 540 reads
		// 150.
		float idealToActualConversionFactor = 300.0f / Screen.height;
		touchMovementCurrentY = Input.mousePosition.y * idealToActualConversionFactor;
		touchMovementCurrentX = Input.mousePosition.x * idealToActualConversionFactor;
	}
	
	/// <summary>
	/// Swaps the boss theme for the level-complete jingle and shows the stage banner;
	/// updateInterLevelMessage must then be fed elapsed ticks to move it on and end it.
	/// </summary>
	public void startInterLevelMessage() {
		bossThemePlayer.audio.Stop();
		levelCompletePlayer.audio.Play();
		interLevelMessageTimer = 0.0f;
		interLevelMessageFinished = false;
		interLevelMessageStage = 0;
		interLevelMessageVisible = true;
	}
	
	public void endInterLevelMessage() {
		interLevelMessageFinished = true;
		interLevelMessageVisible = false;
		if(musicOn) {
			mainThemePlayer.audio.Play();
		}
	}
	
	public void updateInterLevelMessage(float timeElapsed) {
		interLevelMessageTimer += timeElapsed;
		// Stage 1 holds between 4 s and 8 s, and past 8 s the message ends: a timer at 5 s gives
		// stage 1, and at 8.1 s endInterLevelMessage runs.
		if(interLevelMessageTimer > interLevelMessage1Time) {
			if(interLevelMessageTimer < interLevelMessage2Time) {
				interLevelMessageStage = 1;
			} else {
				endInterLevelMessage();
			}
		}
	}
	
	/// <summary>
	/// Resets the count and timer and stops the main theme; the text stays hidden until the first
	/// 0.5 s toggle, because each flash ends with it hidden.
	/// </summary>
	public void startWarningFlash() {
		warningTimer = 0.0f;
		warningFinished = false;
		warningFlashesSoFar = 0;
		mainThemePlayer.audio.Stop();
	}
	
	public void endWarningFlash() {
		warningVisible = false;
		warningFinished = true;
		if(musicOn) {
			bossThemePlayer.audio.Play();
		}
	}
	
	/// <summary>
	/// Toggles the warning every 0.5 s and plays the klaxon each time it turns on. Starting hidden,
	/// toggles 1 to 11 give six klaxon plays; on the 11th the count exceeds 10, and endWarningFlash
	/// hides the text and starts the boss theme.
	/// </summary>
	public void updateWarningFlash(float timeElapsed) {
		warningTimer = warningTimer + timeElapsed;
		if(warningTimer > warningFlashTime) {
			warningVisible = !warningVisible;
			if(warningVisible) {
				klaxonPlayer.audio.Play();
			}
			// Subtracting the period instead of zeroing keeps the flash rate steady when a frame
			// overshoots: a timer of 5,200,000 keeps 200,000 toward the next flash.
			warningTimer = warningTimer-warningFlashTime;
			warningFlashesSoFar = warningFlashesSoFar + 1;
			if(warningFlashesSoFar>warningFlashLimit) {
				endWarningFlash();
			}
		}
	}
	
	/// <summary>
	/// Chooses and places a drop. forceSmallCoin always gives a small coin, reusing a dead slot
	/// first. Otherwise a pending weapon-upgrade threshold below waveManager.Difficulty wins: with
	/// Difficulty 5 and points 4, 8, 12, 16, the 4 is removed and an upgrade spawns. Failing that,
	/// the roll is matched against consecutive ranges of the chance fields; 0.55 with the defaults
	/// lands in the coin range 0.4–0.7.
	/// </summary>
	private void spawnPowerUp(float newX, float newY, bool forceSmallCoin=false) {
		// Drawn before any branch, so the generator advances even for forced small coins and
		// weapon upgrades.
		double checkVal = powerUpRandom.NextDouble();
		if(forceSmallCoin) {
			for(int j=0; j<totalSmallCoinPowerUps; j++) {
				if(smallCoinPowerUps[j].alive == false) {
					smallCoinPowerUps[j].init();
					smallCoinPowerUps[j].x = newX;
					smallCoinPowerUps[j].y = newY;
					smallCoinPowerUpGFX[j].SetActiveRecursively(true);
					smallCoinPowerUpGFX[j].transform.position = new Vector3(smallCoinPowerUps[j].getUnityX(), smallCoinPowerUps[j].getUnityY(), 0.0f);
					return;
				}
			}
			if(totalSmallCoinPowerUps<MAX_SMALL_COIN_POWER_UPS) {
				smallCoinPowerUps[totalSmallCoinPowerUps] = new PowerUp();
				smallCoinPowerUps[totalSmallCoinPowerUps].init();
				smallCoinPowerUps[totalSmallCoinPowerUps].x = newX;
				smallCoinPowerUps[totalSmallCoinPowerUps].y = newY;
				// Small coins use the same CoinPowerUp prefab as large coins; they are scaled to
				// 1.5 and kept in their own pool.
				smallCoinPowerUpGFX[totalSmallCoinPowerUps] = Instantiate(Resources.Load("CoinPowerUp")) as GameObject;
				smallCoinPowerUpGFX[totalSmallCoinPowerUps].SetActiveRecursively(true);
				smallCoinPowerUpGFX[totalSmallCoinPowerUps].transform.position = new Vector3(smallCoinPowerUps[totalSmallCoinPowerUps].getUnityX(), smallCoinPowerUps[totalSmallCoinPowerUps].getUnityY(), 0.0f);
				smallCoinPowerUpGFX[totalSmallCoinPowerUps].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				totalSmallCoinPowerUps++;
			}
			return;
		}
		// Weapon upgrades always take a new slot and do not look for dead ones. The threshold is
		// removed only when an upgrade actually spawns.
		if(bulletPowerUpSpawnPoints.Count > 0 && waveManager.Difficulty > bulletPowerUpSpawnPoints[0] && totalBulletPowerUps<MAX_BULLET_POWER_UPS) {
			bulletPowerUpSpawnPoints.RemoveAt(0);
			bulletPowerUps[totalBulletPowerUps] = new PowerUp();
			bulletPowerUps[totalBulletPowerUps].init();
			bulletPowerUps[totalBulletPowerUps].x = newX;
			bulletPowerUps[totalBulletPowerUps].y = newY;
			bulletPowerUpGFX[totalBulletPowerUps] = Instantiate(Resources.Load("BulletPowerUp")) as GameObject;
			bulletPowerUpGFX[totalBulletPowerUps].SetActiveRecursively(true);
			bulletPowerUpGFX[totalBulletPowerUps].transform.position = new Vector3(bulletPowerUps[totalBulletPowerUps].getUnityX(), bulletPowerUps[totalBulletPowerUps].getUnityY(), 0.0f);
			totalBulletPowerUps++;
			return;
		}
		// The bomb range starts where the bullet offset ends; with bombPowerUpChance at 0 it is
		// empty.
		if(checkVal >=bulletPowerUpChance  && checkVal < bulletPowerUpChance+bombPowerUpChance ) {
			for(int j=0; j<totalBombPowerUps; j++) {
				if(bombPowerUps[j].alive == false) {
					bombPowerUps[j].init();
					bombPowerUps[j].x = newX;
					bombPowerUps[j].y = newY;
					bombPowerUpGFX[j].SetActiveRecursively(true);
					bombPowerUpGFX[j].transform.position = new Vector3(bombPowerUps[j].getUnityX(), bombPowerUps[j].getUnityY(), 0.0f);
					return;
				}
			}
			if(totalBombPowerUps<MAX_BOMB_POWER_UPS) {
				bombPowerUps[totalBombPowerUps] = new PowerUp();
				bombPowerUps[totalBombPowerUps].init();
				bombPowerUps[totalBombPowerUps].x = newX;
				bombPowerUps[totalBombPowerUps].y = newY;
				bombPowerUpGFX[totalBombPowerUps] = Instantiate(Resources.Load("BombPowerUp")) as GameObject;
				bombPowerUpGFX[totalBombPowerUps].SetActiveRecursively(true);
				bombPowerUpGFX[totalBombPowerUps].transform.position = new Vector3(bombPowerUps[totalBombPowerUps].getUnityX(), bombPowerUps[totalBombPowerUps].getUnityY(), 0.0f);
				totalBombPowerUps++;
			}
		} else if(checkVal >= bulletPowerUpChance + bombPowerUpChance && checkVal < bulletPowerUpChance + bombPowerUpChance + healthPowerUpChance ) {
			// The health range lies above bullet plus bomb: 0.1 to 0.4 by default, 0.1 to 0.3 at
			// difficulty 2, and empty at difficulty 4.
			for(int j=0; j<totalHealthPowerUps; j++) {
				if(healthPowerUps[j].alive == false) {
					healthPowerUps[j].init();
					healthPowerUps[j].x = newX;
					healthPowerUps[j].y = newY;
					healthPowerUpGFX[j].SetActiveRecursively(true);
					healthPowerUpGFX[j].transform.position = new Vector3(healthPowerUps[j].getUnityX(), healthPowerUps[j].getUnityY(), 0.0f);
					return;
				}
			}
			if(totalHealthPowerUps<MAX_HEALTH_POWER_UPS) {
				healthPowerUps[totalHealthPowerUps] = new PowerUp();
				healthPowerUps[totalHealthPowerUps].init();
				healthPowerUps[totalHealthPowerUps].x = newX;
				healthPowerUps[totalHealthPowerUps].y = newY;
				healthPowerUpGFX[totalHealthPowerUps] = Instantiate(Resources.Load("HealthPowerUp")) as GameObject;
				healthPowerUpGFX[totalHealthPowerUps].SetActiveRecursively(true);
				healthPowerUpGFX[totalHealthPowerUps].transform.position = new Vector3(healthPowerUps[totalHealthPowerUps].getUnityX(), healthPowerUps[totalHealthPowerUps].getUnityY(), 0.0f);
				totalHealthPowerUps++;
			}
		} else if(checkVal >= bulletPowerUpChance + bombPowerUpChance + healthPowerUpChance && checkVal < bulletPowerUpChance + bombPowerUpChance + healthPowerUpChance+coinPowerUpChance) {
			// The coin range follows health: 0.4 to 0.7 by default. At weapon level 3 the weights
			// become health 0.1 and coin 0.9, so coin covers 0.1 to 1.0 and the loot range starts
			// at 1.0, which NextDouble never reaches.
			for(int j=0; j<totalCoinPowerUps; j++) {
				if(coinPowerUps[j].alive == false) {
					coinPowerUps[j].init();
					coinPowerUps[j].x = newX;
					coinPowerUps[j].y = newY;
					coinPowerUpGFX[j].SetActiveRecursively(true);
					coinPowerUpGFX[j].transform.position = new Vector3(coinPowerUps[j].getUnityX(), coinPowerUps[j].getUnityY(), 0.0f);
					return;
				}
			}
			if(totalCoinPowerUps<MAX_COIN_POWER_UPS) {
				coinPowerUps[totalCoinPowerUps] = new PowerUp();
				coinPowerUps[totalCoinPowerUps].init();
				coinPowerUps[totalCoinPowerUps].x = newX;
				coinPowerUps[totalCoinPowerUps].y = newY;
				coinPowerUpGFX[totalCoinPowerUps] = Instantiate(Resources.Load("CoinPowerUp")) as GameObject;
				coinPowerUpGFX[totalCoinPowerUps].SetActiveRecursively(true);
				coinPowerUpGFX[totalCoinPowerUps].transform.position = new Vector3(coinPowerUps[totalCoinPowerUps].getUnityX(), coinPowerUps[totalCoinPowerUps].getUnityY(), 0.0f);
				totalCoinPowerUps++;
			}
		} else if(checkVal >= bulletPowerUpChance + bombPowerUpChance + healthPowerUpChance+coinPowerUpChance && checkVal < bulletPowerUpChance + bombPowerUpChance + healthPowerUpChance+coinPowerUpChance + lootPowerUpChance) {
			// Loot goes through PowerUpHelper with the LootSackPF prefab; the pool counter is
			// passed by ref so the helper can change it.
			PowerUpHelper.SpawnPowerUp(newX, newY, lootPowerUps, lootPowerUpGFX, "LootSackPF", ref totalLootPowerUps, MAX_LOOT_POWER_UPS);
		}
	}
	
	/// <summary>
	/// Pause menu selection: 0 is Resume, 1 is Quit.
	/// </summary>
	int pausedOption;
	bool noUse;
	
	/// <summary>
	/// Formats the grid row by row, each index padded with leading zeros to six characters, so an
	/// empty cell's -1 becomes 0000-1.
	/// </summary>
	void printOutGrid() {
		string printString = string.Empty;
		for(int j=0; j<BUILDING_GRID_HEIGHT; j++) {
			for(int i=0; i<BUILDING_GRID_WIDTH; i++) {
				string pString = buildingGridIndices[i, j].ToString();
				while(pString.Length<6) {
					pString = "0" + pString;
				}
				printString += pString + ",";
			}
		}
	}
	
	/// <summary>
	/// Draws in layers, later calls on top: rising readouts, enemy health bars, banners, HUD, touch
	/// pause button, fade veil, pause menu, end panel, then the first-run tip. Unity can call OnGUI
	/// several times per frame for layout and repaint, so everything here is recomputed from fields
	/// on each call.
	/// </summary>
	void OnGUI() {		
		// Refreshes ScreenFitter first; every HUD and panel rect below reads from it.
		ScreenFitter.getInstance().updateCalculations();
		for(int i=0; i<totalRisingReadouts; i++) {
			if(risingReadouts[i].alive) {
				// Each readout is drawn twice, black at the shadow offset and then yellow at the
				// main offset, which gives it a drop shadow.
				GUI.Label(new Rect(risingReadouts[i].getGUIX()-ScreenFitter.getInstance().risingReadoutShadowX, risingReadouts[i].getGUIY()-ScreenFitter.getInstance().risingReadoutShadowY, ScreenFitter.getInstance().risingReadoutWidth, ScreenFitter.getInstance().risingReadoutHeight), risingReadouts[i].message, GlobalStyles.getInstance().blackStyles[GlobalStyles.MEDIUM]);
				GUI.Label(new Rect(risingReadouts[i].getGUIX()-ScreenFitter.getInstance().risingReadoutX, risingReadouts[i].getGUIY()-ScreenFitter.getInstance().risingReadoutY, ScreenFitter.getInstance().risingReadoutWidth, ScreenFitter.getInstance().risingReadoutHeight), risingReadouts[i].message, GlobalStyles.getInstance().yellowStyles[GlobalStyles.MEDIUM]);
			}
		}
		
		for(int i=0; i<totalEnemyShips; i++) {
			if(enemyShips[i].alive) {
				// Only damaged enemies get a bar. Full width is Screen.height/10 minus 6, using
				// integer division: on a 720-pixel screen that is 72 - 6 = 66 pixels, so an enemy
				// at 3 of 5 health shows 39.6 pixels of yellow over red. A grey frame one pixel
				// larger on each side sits behind it, offset 5% and 3% of the screen height from
				// the ship's GUI point.
				if(enemyShips[i].health < enemyShips[i].maxHealth) {
					float hBarY = ((Screen.height/10-6) * ((float)enemyShips[i].health/enemyShips[i].maxHealth));
					float fullHBarY=Screen.height/10-6;
					// The clamp keeps the bar at zero width when health has gone negative before
					// the ship is removed.
					if(hBarY<0) {
						hBarY = 0;
					}
					GUI.Box(new Rect(enemyShips[i].getGUIX()-1+Screen.height*0.05f, enemyShips[i].getGUIY()-1+Screen.height*0.03f, fullHBarY+2, Screen.height*0.01f+2), string.Empty, greyBoxStyle);
					GUI.Box(new Rect(enemyShips[i].getGUIX()+Screen.height*0.05f, enemyShips[i].getGUIY()+Screen.height*0.03f, fullHBarY, Screen.height*0.01f), string.Empty, redBoxStyle);
					GUI.Box(new Rect(enemyShips[i].getGUIX()+Screen.height*0.05f, enemyShips[i].getGUIY()+Screen.height*0.03f, hBarY, Screen.height*0.01f), string.Empty, yellowBoxStyle);
				}
			}
		}
		
		if(warningVisible) {
			GUI.Label(new Rect(0.0f, 0.0f, Screen.width, Screen.height), "WARNING!", GlobalStyles.getInstance().redStyles[GlobalStyles.MEDIUM_LARGE]);
		}
		
		if(interLevelMessageVisible) {
			// masterDifficulty is zero-based, so difficulty 0 shows STAGE 1 COMPLETE!
			GUI.Label(new Rect(0.0f, 0.0f, Screen.width, Screen.height), "STAGE " + (masterDifficulty+1).ToString() + " COMPLETE!", GlobalStyles.getInstance().redStyles[GlobalStyles.MEDIUM_LARGE]);
		}
		
		//BASE GUI
		float playerShipHealthPercentage = (float)playerShip.health / ScoreKeeper.startingHealth;
		// The health ratio is health over ScoreKeeper.startingHealth, clamped at zero so the bar
		// never gets a negative size.
		if(playerShipHealthPercentage < 0) {
			playerShipHealthPercentage = 0.0f;
		}

		// The horizontal HUD fills its health bar from the left; the other layout fills a vertical
		// bar upward from the bottom and draws the score rotated.
		if(ScreenFitter.getInstance().hudIsHorizontal) {
			GUI.Box(ScreenFitter.getInstance().topHUDRect, string.Empty, blackBoxStyle); //HUD
			GUI.Box(ScreenFitter.getInstance().healthBarOuterRect, string.Empty, greyBoxStyle); //HEALTH GUI
			GUI.Box(ScreenFitter.getInstance().healthBarInnerRect, string.Empty, redBoxStyle); //HEALTH GUI
			GUI.Box(new Rect(ScreenFitter.getInstance().healthBarInnerRect.x, ScreenFitter.getInstance().healthBarInnerRect.y, ScreenFitter.getInstance().healthBarInnerRect.width*playerShipHealthPercentage, ScreenFitter.getInstance().healthBarInnerRect.height), string.Empty, yellowBoxStyle); //YELLOW HEALTH GUI
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height*0.0444f), "SCORE: " + scoreString, GlobalStyles.getInstance().whiteStyles[GlobalStyles.MEDIUM]); //SCORE GUI
			// Shows the stored high score until this run's score passes it, then shows this run's
			// score.
			GUI.Label(new Rect(Screen.width/6+Screen.width*0.41666666f, 0, Screen.width*0.41666666f, Screen.height*0.0444f), "HI: " + (ScoreKeeper.hiScore>ScoreKeeper.score ? ScoreKeeper.hiScore.ToString() : scoreString), GlobalStyles.getInstance().whiteStyles[GlobalStyles.MEDIUM]); //SCORE GUI
		} else {
			GUI.Box(ScreenFitter.getInstance().leftHUDRect, string.Empty, blackBoxStyle); //HUD
			GUI.Box(ScreenFitter.getInstance().rightHUDRect, string.Empty, blackBoxStyle); //HUD
			GUI.Box(ScreenFitter.getInstance().leftHUDRect, string.Empty, blackBoxStyle); //HUD
			GUI.Box(ScreenFitter.getInstance().rightHUDRect, string.Empty, blackBoxStyle); //HUD
			GUI.Box(ScreenFitter.getInstance().healthBarOuterRect, string.Empty, greyBoxStyle); //HEALTH GUI
			GUI.Box(ScreenFitter.getInstance().healthBarInnerRect, string.Empty, redBoxStyle); //HEALTH GUI
			// Bottom-up fill: the yellow box starts at inner y plus the empty part. For inner
			// height 200 and ratio 0.25 it starts 150 below the top and is 50 tall.
			GUI.Box(new Rect(ScreenFitter.getInstance().healthBarInnerRect.x, ScreenFitter.getInstance().healthBarInnerRect.y + (ScreenFitter.getInstance().healthBarInnerRect.height-ScreenFitter.getInstance().healthBarInnerRect.height*playerShipHealthPercentage), ScreenFitter.getInstance().healthBarInnerRect.width, ScreenFitter.getInstance().healthBarInnerRect.height*playerShipHealthPercentage), string.Empty, yellowBoxStyle); //YELLOW HEALTH GUI
			// Rotates 90 degrees about the bottom-left corner for the side score label; the
			// matching -90 restores the GUI matrix so everything drawn later is upright.
			GUIUtility.RotateAroundPivot(90, new Vector2(0, Screen.height));
			GUI.Label(ScreenFitter.getInstance().scoreReadoutRect, "SCORE: " + scoreString, GlobalStyles.getInstance().whiteStyles[GlobalStyles.MEDIUM_LARGE]); //SCORE GUI
			GUIUtility.RotateAroundPivot(-90, new Vector2(0, Screen.height));
		}
		
		// The pause icon appears only in touch mode while no controller input has been seen, and
		// never when FOR_OUYA is set. Its four vertical and two horizontal boxes are spaced by
		// pauseButtonLineWidth; taps are checked in Update against the separate invisible pause
		// rect.
		if(FOR_TOUCH && !mobilePhysicalControlsActive && !PlatformSettings.FOR_OUYA) {
			//draw pause button
			GUI.Box(new Rect(ScreenFitter.getInstance().pauseButtonX, ScreenFitter.getInstance().pauseButtonY, ScreenFitter.getInstance().pauseButtonLineWidth, ScreenFitter.getInstance().pauseButtonHeight), string.Empty, greyBoxStyle);
			GUI.Box(new Rect(ScreenFitter.getInstance().pauseButtonX+ScreenFitter.getInstance().pauseButtonLineWidth*2, ScreenFitter.getInstance().pauseButtonY+ScreenFitter.getInstance().pauseButtonLineWidth*2, ScreenFitter.getInstance().pauseButtonLineWidth, ScreenFitter.getInstance().pauseButtonHeight-ScreenFitter.getInstance().pauseButtonLineWidth*4), string.Empty, greyBoxStyle);
			GUI.Box(new Rect(ScreenFitter.getInstance().pauseButtonX+ScreenFitter.getInstance().pauseButtonLineWidth*4, ScreenFitter.getInstance().pauseButtonY+ScreenFitter.getInstance().pauseButtonLineWidth*2, ScreenFitter.getInstance().pauseButtonLineWidth, ScreenFitter.getInstance().pauseButtonHeight-ScreenFitter.getInstance().pauseButtonLineWidth*4), string.Empty, greyBoxStyle);
			GUI.Box(new Rect(ScreenFitter.getInstance().pauseButtonX+ScreenFitter.getInstance().pauseButtonLineWidth*6, ScreenFitter.getInstance().pauseButtonY, ScreenFitter.getInstance().pauseButtonLineWidth, ScreenFitter.getInstance().pauseButtonHeight), string.Empty, greyBoxStyle);

			GUI.Box(new Rect(ScreenFitter.getInstance().pauseButtonX, ScreenFitter.getInstance().pauseButtonY, ScreenFitter.getInstance().pauseButtonWidth, ScreenFitter.getInstance().pauseButtonLineWidth), string.Empty, greyBoxStyle);
			GUI.Box(new Rect(ScreenFitter.getInstance().pauseButtonX, ScreenFitter.getInstance().pauseButtonY+(ScreenFitter.getInstance().pauseButtonHeight-ScreenFitter.getInstance().pauseButtonLineWidth), ScreenFitter.getInstance().pauseButtonWidth, ScreenFitter.getInstance().pauseButtonLineWidth), string.Empty, greyBoxStyle);
		}

		// The veil covers the screen while the fade has any opacity. It lies over the HUD but
		// under the pause menu and end panel drawn later.
		if(fadeManager != null) {
			if(fadeManager.veilAlpha > 0.0f) {
				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, fadeManager.veilStyle);
			}
		}
		
		if(paused) {			
			// Layout for two buttons: edgeBuffer is 2.5% of the height and buttonHeight is a fifth
			// of what remains after six buffers. On an 800-pixel screen the buffer is 20, a button
			// (800 - 120) / 5 = 136, the first button sits at y 176, the grey panel starts at 156
			// and is 332 tall, and the second button sits at 332.
			float edgeBuffer = Screen.height * 0.025f;
			float yPos = edgeBuffer;
			float width = Screen.width - edgeBuffer*2;
			// MenuInputManager is polled here, so controller navigation still works while Update
			// skips everything because the game is paused.
			MenuInputManager.Update();
			bool selected = MenuInputManager.selectPressed;
			float buttonHeight=(Screen.height - (edgeBuffer*6))/5;
			yPos += edgeBuffer + buttonHeight;
			GUI.Box(new Rect(0.0f, yPos-edgeBuffer, Screen.width, edgeBuffer*3+buttonHeight*2), string.Empty, greyBoxStyle);
			
			GUI.DrawTexture(new Rect(edgeBuffer, yPos, width, buttonHeight), gameOverButtonBlack, ScaleMode.StretchToFill, false);
			if(pausedOption == 0) {
				// Up or down flips between the two options; the check sits in both branches so
				// either option moves to the other.
				if(MenuInputManager.downPressed || MenuInputManager.upPressed) {
					pausedOption = 1;
				}
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(edgeBuffer, yPos, width, buttonHeight)), gameOverButtonBlue, ScaleMode.StretchToFill, false);
			} else {
				if(MenuInputManager.downPressed || MenuInputManager.upPressed) {
					pausedOption = 0;
				}
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(edgeBuffer, yPos, width, buttonHeight)), gameOverButtonWhite, ScaleMode.StretchToFill, false);
			}
			if(GUI.Button(new Rect(edgeBuffer, yPos, width, buttonHeight), "RESUME GAME", GlobalStyles.getInstance().buttonStyles[GlobalStyles.LARGE]) || (pausedOption==0 && selected)) {
				// Once Quit has started loading, Resume no longer unpauses.
				if(!userHasQuitGame) {
					paused = false;
				}
			}
			yPos += edgeBuffer + buttonHeight;
			
			GUI.DrawTexture(new Rect(edgeBuffer, yPos, width, buttonHeight), gameOverButtonBlack, ScaleMode.StretchToFill, false);
			if(pausedOption == 1) {
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(edgeBuffer, yPos, width, buttonHeight)), gameOverButtonBlue, ScaleMode.StretchToFill, false);
			} else {
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(edgeBuffer, yPos, width, buttonHeight)), gameOverButtonWhite, ScaleMode.StretchToFill, false);
			}
			if(GUI.Button(new Rect(edgeBuffer, yPos, width, buttonHeight), "QUIT GAME", GlobalStyles.getInstance().buttonStyles[GlobalStyles.LARGE]) || (pausedOption==1 && selected)) {
				// The guard makes the scene load start once, even if the button or select stays
				// down over several OnGUI calls.
				if(!userHasQuitGame) {
					userHasQuitGame = true;
					Application.LoadLevel("title scene");
				}
			}
		}
		
		// The end panel appears once the game-over delay has passed and disappears when OK starts
		// the final fade, so the coin total is never drawn after OK has added this run's coins to
		// the stored money.
		if(startedGameOverFadeOut && !startedFinalFadeOut) {
			string gameOverLine = string.Empty;
			GUI.DrawTexture(ScreenFitter.getInstance().missionEndTitleRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndTitleRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
			
			GUI.DrawTexture(ScreenFitter.getInstance().missionEndScoreRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndScoreRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
			
			// Stays an empty rect at the origin while the share panel is shown, so no OK area is
			// drawn there, though select still triggers the OK handler.
			Rect okRect = new Rect(0, 0, 0, 0);
			
			if(ScoreKeeper.levelFinishedState == ScoreKeeper.LEVEL_COMPLETED) {
				if(showingShareOptions) {
					// Options view: either share button moves to shareInProgress, and Back returns
					// to the mission panel. In progress: Cancel returns to options, and
					// OnPostComplete then ignores a late result because the status is no longer
					// shareInProgress. Result view: OK returns to options.
					switch(shareStatus) {
						case ShareStatus.showingOptions:
							GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndTitleRect), "Share With:", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
							GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndScoreRect), "Facebook", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
							if(GUI.Button(ScreenFitter.getInstance().missionEndScoreRect, string.Empty, GUIStyle.none)) {
								Debug.Log("Button to share on Facebook clicked");
								shareStatus = ShareStatus.shareInProgress;
							}
							GUI.DrawTexture(ScreenFitter.getInstance().missionEndCoinsRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
							GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndCoinsRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
							GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndCoinsRect), "Twitter", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
							if(GUI.Button(ScreenFitter.getInstance().missionEndCoinsRect, string.Empty, GUIStyle.none)) {
								Debug.Log("Button to share on Twitter clicked");
								shareStatus = ShareStatus.shareInProgress;
							}
							GUI.DrawTexture(ScreenFitter.getInstance().missionEndShareBackRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
							GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndShareBackRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
							GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndShareBackRect), "Back", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
							if(GUI.Button(ScreenFitter.getInstance().missionEndShareBackRect, string.Empty, GUIStyle.none)) {
								showingShareOptions = false;
							}
							break;
						case ShareStatus.shareInProgress:
							GUI.DrawTexture(ScreenFitter.getInstance().cancelLikeButtonRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
							GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().cancelLikeButtonRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
							GUI.DrawTexture(ScreenFitter.getInstance().likeOrFollowStatusRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
							GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().likeOrFollowStatusRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
							GUI.Label(ScreenFitter.getInstance().likeOrFollowStatusRect, "Posting, please wait...", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
							GUI.Label(ScreenFitter.getInstance().cancelLikeButtonRect, "Cancel", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
							if(GUI.Button(ScreenFitter.getInstance().cancelLikeButtonRect, string.Empty, GUIStyle.none)) {
								shareStatus = ShareStatus.showingOptions;
							}
							break;
						case ShareStatus.shareFailed:
						// Failure and completion share one layout and differ only in the message.
						case ShareStatus.shareComplete:
							GUI.DrawTexture(ScreenFitter.getInstance().cancelLikeButtonRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
							GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().cancelLikeButtonRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
							GUI.DrawTexture(ScreenFitter.getInstance().likeOrFollowStatusRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
							GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().likeOrFollowStatusRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
							GUI.Label(ScreenFitter.getInstance().likeOrFollowStatusRect, shareStatus == ShareStatus.shareComplete ? "Post Complete!" : "Sorry, there was a problem.\nPlease try again later.", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
							GUI.Label(ScreenFitter.getInstance().cancelLikeButtonRect, "OK", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
							if(GUI.Button(ScreenFitter.getInstance().cancelLikeButtonRect, string.Empty, GUIStyle.none)) {
								shareStatus = ShareStatus.showingOptions;
							}
							break;
					}
				} else {
					switch(ScoreKeeper.levelTheme) {
						case ScoreKeeper.FOREST_THEME:
							currentFBShareString = "I just completed Forest Zone ";
							currentTwitterShareString = "I just completed Forest Zone ";
							break;
						case ScoreKeeper.CITY_THEME:
							currentFBShareString = "I just completed City Zone ";
							currentTwitterShareString = "I just completed City Zone ";
							break;
						case ScoreKeeper.SEA_THEME:
							currentFBShareString = "I just completed Ocean Zone ";
							currentTwitterShareString = "I just completed Ocean Zone ";
							break;
						default:
							currentFBShareString = string.Empty;
							currentTwitterShareString = string.Empty;
							break;
					}
					currentFBShareString = currentFBShareString + (ScoreKeeper.difficultyLevel+1).ToString() + ", scoring " + ScoreKeeper.score.ToString() + " with a grade ";
					currentTwitterShareString = currentTwitterShareString + (ScoreKeeper.difficultyLevel+1).ToString() + ", scoring " + ScoreKeeper.score.ToString() + " with a grade ";
					
					GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndTitleRect), "Mission Complete!", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
					
					gameOverLine = gameOverLine + "Score: " + ScoreKeeper.score;
					if(newHighScore) {
						gameOverLine += "\n(New High Score!)";
					}
					GUI.Label(ScreenFitter.getInstance().missionCompleteScoreCaptionRect, gameOverLine, GlobalStyles.getInstance().normalStyles[GlobalStyles.SPEECH_BUBBLE]);
					
					// Grades 1 to 5 map to the letters E to A and to the matching medal; any other
					// value draws no medal and adds no letter. Update sets 1 on death and 2 to 5
					// on a boss kill.
					switch(ScoreKeeper.lastLevelGrade) {
						case 1:
							currentFBShareString += "E";
							currentTwitterShareString += "E";
							GUI.DrawTexture(ScreenFitter.getInstance().missionCompleteScoreMedalRect, eMedalTexture, ScaleMode.StretchToFill, true, 0.0f);
							break;
						case 2:
							currentFBShareString += "D";
							currentTwitterShareString += "D";
							GUI.DrawTexture(ScreenFitter.getInstance().missionCompleteScoreMedalRect, dMedalTexture, ScaleMode.StretchToFill, true, 0.0f);
							break;
						case 3:
							currentFBShareString += "C";
							currentTwitterShareString += "C";
							GUI.DrawTexture(ScreenFitter.getInstance().missionCompleteScoreMedalRect, cMedalTexture, ScaleMode.StretchToFill, true, 0.0f);
							break;
						case 4:
							currentFBShareString += "B";
							currentTwitterShareString += "B";
							GUI.DrawTexture(ScreenFitter.getInstance().missionCompleteScoreMedalRect, bMedalTexture, ScaleMode.StretchToFill, true, 0.0f);
							break;
						case 5:
							currentFBShareString += "A";
							currentTwitterShareString += "A";
							GUI.DrawTexture(ScreenFitter.getInstance().missionCompleteScoreMedalRect, aMedalTexture, ScaleMode.StretchToFill, true, 0.0f);
							break;
						default:
							break;
					}
					currentFBShareString += " on Infinite City 2!\n\nhttps://social.example/studiopage";
					currentTwitterShareString += " on Infinite City 2!\n\nhttps://social.example/studiopage";
					
					// The share button is hidden when FOR_OUYA is set. The two service icons are
					// drawn over it, and the invisible button covers the whole rect.
					if(!PlatformSettings.FOR_OUYA) {
						GUI.DrawTexture(ScreenFitter.getInstance().missionCompleteShareButtonRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionCompleteShareButtonRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
						GUI.Label(ScreenFitter.getInstance().missionCompleteShareButtonCaptionRect, "Share!", GlobalStyles.getInstance().normalStyles[GlobalStyles.SPEECH_BUBBLE]);
						GUI.DrawTexture(ScreenFitter.getInstance().missionCompleteFBIconRect, facebookIconTexture, ScaleMode.StretchToFill, true, 0.0f);
						GUI.DrawTexture(ScreenFitter.getInstance().missionCompleteTwitterIconRect, twitterIconTexture, ScaleMode.StretchToFill, true, 0.0f);
						if(GUI.Button(ScreenFitter.getInstance().missionCompleteShareButtonRect, string.Empty, GUIStyle.none)) {
							Debug.Log("Show share options!");
							showingShareOptions = true;
						}
					}
					
					// The total adds this run's coins to the stored money because they are
					// committed only when OK is pressed.
					gameOverLine = "Coins earned: " + ScoreKeeper.moneyEarnedThisGame + "\n";
					gameOverLine = gameOverLine + "Your Total Coins Now: " + (ShopSettings.getInstance().playerMoney + ScoreKeeper.moneyEarnedThisGame);
					
					GUI.DrawTexture(ScreenFitter.getInstance().missionEndCoinsRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
					GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndCoinsRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
					
					GUI.Label(ScreenFitter.getInstance().missionEndCoinsRect, gameOverLine, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
					
					// Lists the items pending from this run, one line per item in the form
					// description: quantity.
					if(Inventory.pendingItems.Count==0) {
						gameOverLine = "No Loot Found";
					} else {
						gameOverLine = "Loot:";
						for(int i=0; i<Inventory.pendingItems.Count; i++) {
							gameOverLine = gameOverLine + "\n" + Inventory.pendingItems[i].description + ": " + Inventory.pendingItems[i].quantity;
						}
					}
					
					GUI.DrawTexture(ScreenFitter.getInstance().missionEndLootRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
					GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndLootRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
					
					GUI.Label(ScreenFitter.getInstance().missionEndLootRect, gameOverLine, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
					
					gameOverLine = string.Empty;
					// Mission numbers are shown one-based: unlockedLevelNumber 2 reads as mission
					// 3.
					if(unlockedLevelNumber!=-1) {
						gameOverLine = gameOverLine + "You unlocked " + ScoreKeeper.getLevelThemeAsString() + " mission " + (unlockedLevelNumber+1).ToString() + "!";
					}
					// unlockedAreaNumber 1 follows a first forest mission and 2 a first city
					// mission; any other value adds no line.
					if(unlockedAreaNumber==1) {
						gameOverLine = gameOverLine + "\n" + "You unlocked the City area!";
					} else if(unlockedAreaNumber==2) {
						gameOverLine = gameOverLine + "\n" + "You unlocked the Ocean area!";
					}
					// A separate OK rect is used when the unlocks box is drawn.
					if(gameOverLine != string.Empty) {
						GUI.DrawTexture(ScreenFitter.getInstance().missionEndUnlocksRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
						GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndUnlocksRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
						
						GUI.Label(ScreenFitter.getInstance().missionEndUnlocksRect, gameOverLine, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
						
						okRect = ScreenFitter.getInstance().missionEndWithUnlocksOKRect;
					} else {
						okRect = ScreenFitter.getInstance().missionEndNoUnlocksOKRect;
					}
				}
			} else {
				GUI.Label(GUIHelper.TextRectFromCaptionRect(ScreenFitter.getInstance().missionEndTitleRect), "Mission Failed!", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
				
				// A failed mission keeps its coins, but the message says the loot is lost, and the
				// OK handler below clears pending loot without adding it.
				gameOverLine = "Coins earned: " + ScoreKeeper.moneyEarnedThisGame + "\n";
				gameOverLine = gameOverLine + "Your Total Coins Now: " + (ShopSettings.getInstance().playerMoney + ScoreKeeper.moneyEarnedThisGame);
				GUI.Label(ScreenFitter.getInstance().missionEndScoreRect, gameOverLine, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
				
				gameOverLine = "You were shot down and lost your loot!\nClear the mission to keep the loot!";
				
				GUI.DrawTexture(ScreenFitter.getInstance().missionEndCoinsRect, gameOverBGBlack, ScaleMode.StretchToFill, true, 0.0f);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().missionEndCoinsRect), gameOverBGWhite, ScaleMode.StretchToFill, true, 0.0f);
				
				GUI.Label(ScreenFitter.getInstance().missionEndCoinsRect, gameOverLine, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
				
				okRect = ScreenFitter.getInstance().missionFailedOKRect;
			}
			
			// Polled again for select; in this branch OK fires on a click or on select.
			MenuInputManager.Update();
			if(GUI.Button(okRect, string.Empty, GUIStyle.none) || MenuInputManager.selectPressed) {
				// The commit runs once. Coins move into the shop's money and are zeroed. Pending
				// loot is added only for a completed mission and is cleared in either case. Then
				// the shop, scores and inventory are saved before fading out to the rpg scene.
				if(!startedFinalFadeOut) {
					startedFinalFadeOut = true;
					ShopSettings.getInstance().playerMoney += ScoreKeeper.moneyEarnedThisGame;
					ScoreKeeper.moneyEarnedThisGame = 0;
					if(ScoreKeeper.levelFinishedState == ScoreKeeper.LEVEL_COMPLETED) {
						Inventory.AddPendingItemsToTotal();
					}
					Inventory.ClearPendingItems();
					clickSoundPlayer.audio.Play();
					ShopSettings.getInstance().save();
					ScoreKeeper.Save();
					Inventory.Save();
					fadeManager.fadeOut(1.0f, "rpg scene");
				}
			}
			// The button textures are drawn after the invisible button, so they show on top. The
			// inner tab is blue while controller input is active and white otherwise.
			GUI.DrawTexture(okRect, gameOverButtonBlack, ScaleMode.StretchToFill, true, 0.0f);
			if(MenuInputManager.physicalControlsActive) {
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(okRect), gameOverButtonBlue, ScaleMode.StretchToFill, true, 0.0f);
			} else {
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(okRect), gameOverButtonWhite, ScaleMode.StretchToFill, true, 0.0f);
			}
			GUI.Label(GUIHelper.TextRectFromCaptionRect(okRect), "OK", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
		}
		
		// First-run tip strip across the bottom 20% of the screen, shown while tipOn is toggled in
		// Update; never shown when FOR_OUYA is set.
		if(tipOn && !PlatformSettings.FOR_OUYA) {
			GUI.DrawTexture(new Rect(0, (float)(Screen.height*0.8), Screen.width, (float)(Screen.height*0.2)), gameOverButtonBlack, ScaleMode.StretchToFill, true, 0.0f);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(0, (float)(Screen.height*0.8), Screen.width, (float)(Screen.height*0.2))), gameOverButtonWhite, ScaleMode.StretchToFill, true, 0.0f);
			GUI.Label(new Rect(0, (float)(Screen.height*0.8), Screen.width, (float)(Screen.height*0.2)), "Swipe To Move The Ship", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE]);
		}

	}
	
	/// <summary>
	/// Result callback for a share post. It applies only while the status is still shareInProgress,
	/// so a result that arrives after Cancel is dropped.
	/// </summary>
	public void OnPostComplete(bool postResult) {
		if(shareStatus == ShareStatus.shareInProgress) {
			shareStatus = postResult ? ShareStatus.shareComplete : ShareStatus.shareFailed;
		}
	}
	
	/// <summary>
	/// Allocates the grid and building pool using the theme sizes Start has just set, so it must
	/// run after that switch. Every cell starts at -1 and every building hidden. The city theme
	/// picks one of Building0 to Building4 at random per slot, and other themes use one prefab
	/// each. Calling buildBuildingGridLine BUILDING_GRID_HEIGHT times then fills each row in turn,
	/// shifting earlier rows down.
	/// </summary>
	void doInitialGridBuild() {
		buildingGrid = new bool[BUILDING_GRID_WIDTH, BUILDING_GRID_HEIGHT];
		buildingGridIndices = new int[BUILDING_GRID_WIDTH, BUILDING_GRID_HEIGHT];
		buildingsAlive = new bool[MAX_BUILDINGS];
		buildings = new Building[MAX_BUILDINGS];
		for(int i=0; i<BUILDING_GRID_HEIGHT; i++) {
			for(int j=0; j<BUILDING_GRID_WIDTH; j++) {
				buildingGrid[j, i] = false;
				buildingGridIndices[j, i] = -1;
			}
		}
		System.Random random = new System.Random();
		for(int i=0; i<MAX_BUILDINGS; i++) {
			buildings[i] = new Building();
			// random.Next(5) yields 0 to 4, matching the five city prefabs; other themes ignore
			// it.
			int buildingChoice = random.Next(5);
			switch(ScoreKeeper.levelTheme) {
				case ScoreKeeper.CITY_THEME:
					buildings[i].gameObject = Instantiate(Resources.Load("Building" + buildingChoice)) as GameObject;
					break;
				case ScoreKeeper.SEA_THEME:
					buildings[i].gameObject = Instantiate(Resources.Load("sea_level_buildings/OilRig0")) as GameObject;
					break;
				case ScoreKeeper.TUNDRA_THEME:
					buildings[i].gameObject = Instantiate(Resources.Load("tundra_level_buildings/Glacier0")) as GameObject;
					break;
				case ScoreKeeper.DESERT_THEME:
					buildings[i].gameObject = Instantiate(Resources.Load("desert_level_buildings/Pyramid0")) as GameObject;
					break;
				case ScoreKeeper.FOREST_THEME:
					buildings[i].gameObject = Instantiate(Resources.Load("ForestSky")) as GameObject;
					break;
				default:
					break;
			}
			buildings[i].gameObject.SetActiveRecursively(false);
			buildingsAlive[i] = false;
		}
		for(int i=0; i<BUILDING_GRID_HEIGHT; i++) {
			buildBuildingGridLine();
		}
	}
	
	/// <summary>
	/// Scrolls the grid by one row: shifts rows toward the last index, clears row 0, hides
	/// buildings that land in the last row, lowers gridY of active buildings, then fills empty
	/// row-0 cells from the pool. Hidden buildings become free for getNewBuildingIndex, while their
	/// indices stay in the last row until the next shift overwrites them.
	/// </summary>
	void buildBuildingGridLine() {
		// Copies bottom-up, from the second-to-last row toward row 0, so each row is moved before
		// it is overwritten.
		for(int i=BUILDING_GRID_HEIGHT-2; i>=0; i--) {
			for(int j=0; j<BUILDING_GRID_WIDTH; j++) {
				buildingGridIndices[j, i+1] = buildingGridIndices[j, i];
			}
		}
		for(int j=0; j<BUILDING_GRID_WIDTH; j++) {
			buildingGridIndices[j, 0] = -1;
		}
		for(int j=0; j<BUILDING_GRID_WIDTH; j++) {
			if(buildingGridIndices[j, BUILDING_GRID_HEIGHT-1] != -1) {
				buildings[buildingGridIndices[j, BUILDING_GRID_HEIGHT-1]].gameObject.SetActiveRecursively(false);
			}
		}
		// gridY counts rows from the newest: a new building gets 0 and each scroll lowers it by
		// one, so older rows have negative gridY and sit lower on screen.
		for(int i=0; i<buildings.Length; i++) {
			if(buildings[i].gameObject.active) {
				buildings[i].gridY = buildings[i].gridY - 1;
			}
		}
		System.Random random = new System.Random();
		for(int j=0; j<BUILDING_GRID_WIDTH; j++) {
			if(buildingGridIndices[j, 0] == -1) {
				int buildingIndex = getNewBuildingIndex();
				// -1 means every pooled building is in use, and the cell stays empty. With
				// MAX_BUILDINGS at 1, as for sea and desert, at most one building shows at a time.
				if(buildingIndex != -1) {
					buildings[buildingIndex].gridY = 0;
					buildingGridIndices[j, 0] = buildingIndex;
					// Height is uniform between the theme's minimum and maximum; forest gives 8 to
					// 13.
					buildings[buildingIndex].height = MIN_BUILDING_HEIGHT + (float)random.NextDouble() * (MAX_BUILDING_HEIGHT-MIN_BUILDING_HEIGHT);
					// Column x in world units before the master offset: column 2 gives 2 * (0.5 +
					// 6) + 0.5 = 13.5.
					buildings[buildingIndex].x = j * (BUILDING_ROAD_WIDTH+BUILDING_BLOCK_SIZE) + BUILDING_ROAD_WIDTH;
					buildings[buildingIndex].generateDisplayOffsets();
					// This placement is provisional; Update repositions every active building each
					// frame.
					buildings[buildingIndex].gameObject.transform.position = new Vector3(j * (BUILDING_ROAD_WIDTH+BUILDING_BLOCK_SIZE) + BUILDING_ROAD_WIDTH + buildings[buildingIndex].displayXOffset, buildings[buildingIndex].gridY + buildings[buildingIndex].displayYOffset, 50.0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the first building whose GameObject is inactive and activates it to claim it;
	/// returns -1 when all are in use.
	/// </summary>
	int getNewBuildingIndex() {
		for(int i=0; i<buildings.Length; i++) {
			if(!buildings[i].gameObject.active) {
				buildings[i].gameObject.SetActiveRecursively(true);
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Static helper that instantiates the Explosion2D prefab and returns it to the caller.
	/// </summary>
	public static GameObject MakeExplosion() {
		GameObject newExplosion = Instantiate(Resources.Load("Explosion2D")) as GameObject;
		return newExplosion;
	}
	
	public static void DestroyGameObject(GameObject toDestroy) {
		GameObject.Destroy(toDestroy);
	}
	
	/// <summary>
	/// Reactivates an inactive graphic of the given type if one exists. Otherwise it instantiates a
	/// new one, chosen by theme and type, while the type's count is below MAX_ENEMY_SHIPS - 1.
	/// Either way the graphic is parked at (1000, 1000, 1000) until the ship positions it. Types
	/// above 4 use the generic Enemy Ship Prefab, and tundra and desert use it for every type.
	/// </summary>
	private GameObject allocateEnemyShipGFX(int type) {
		for(int i=0; i<enemyShipGFXCounts[type]; i++) {
			if(enemyShipGFX[type,i].active == false) {
				enemyShipGFX[type,i].active = true;
				enemyShipGFX[type,i].transform.position = new Vector3(1000.0f, 1000.0f, 1000.0f);
				return enemyShipGFX[type,i];
			}
		}
		if(enemyShipGFXCounts[type]<MAX_ENEMY_SHIPS-1) {
			if(USE_SIMPLE_SHIPS) {
				switch(type) {
					case 0:
						enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("SimpleShip")) as GameObject;
						break;
					case 1:
						enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("SimpleShip")) as GameObject;
						break;
					case 2:
						enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("SimpleShip")) as GameObject;
						break;
					case 3:
						enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("SimpleShip")) as GameObject;
						break;
					case 4:
						enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("SimpleShip")) as GameObject;
						break;
					default:
						enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("SimpleShip")) as GameObject;
						break;
				}
			} else {
				string assetPath = string.Empty;
				switch(ScoreKeeper.levelTheme) {
					case ScoreKeeper.CITY_THEME:
						assetPath = "city_level_ships/";
						//City
						switch(type) {
							case 0:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Tie_Inspired")) as GameObject;
								break;
							case 1:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Four_Engine")) as GameObject;
								break;
							case 2:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "ww2_inspired")) as GameObject;
								break;
							case 3:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Fifties_Car")) as GameObject;
								break;
							case 4:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Evil_Ring")) as GameObject;
								break;
							default:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("Enemy Ship Prefab")) as GameObject;
								break;
						}
						break;
					case ScoreKeeper.SEA_THEME:
						assetPath = "sea_level_ships/";
						//Sea
						switch(type) {
							case 0:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Sea_Transport")) as GameObject;
								break;
							case 1:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Eyeball")) as GameObject;
								break;
							case 2:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Sea_Big_Wing")) as GameObject;
								break;
							case 3:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Player Trident")) as GameObject;
								break;
							case 4:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Toothy_Wolf")) as GameObject;
								break;
							default:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("Enemy Ship Prefab")) as GameObject;
								break;
						}
						break;
					case ScoreKeeper.TUNDRA_THEME:
						assetPath = "tundra_level_ships/";
						//Tundra
						enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("Enemy Ship Prefab")) as GameObject;
						break;
					case ScoreKeeper.DESERT_THEME:
						assetPath = "desert_level_ships/";
						//Desert
						enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("Enemy Ship Prefab")) as GameObject;
						break;
					case ScoreKeeper.FOREST_THEME:
						assetPath = "forest_level_ships/";
						switch(type) {
							case 0:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Forest_Double_Header")) as GameObject;
								break;
							case 1:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Enemy Insect")) as GameObject;
								break;
							case 2:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Enemy Pterodactyl")) as GameObject;
								break;
							case 3:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Forest_Asym_BG")) as GameObject;
								break;
							case 4:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load(assetPath + "Forest_Big_Gun")) as GameObject;
								break;
							default:
								enemyShipGFX[type,enemyShipGFXCounts[type]] = Instantiate(Resources.Load("Enemy Ship Prefab")) as GameObject;
								break;
						}
						break;
					default:
						break;
				}
			}
			enemyShipGFXCounts[type]++;
		}
		// Returns the newest graphic of the type, which is the one just created when the pool
		// grew.
		enemyShipGFX[type,enemyShipGFXCounts[type]-1].transform.position = new Vector3(1000.0f, 1000.0f, 1000.0f);
		return enemyShipGFX[type,enemyShipGFXCounts[type]-1];
	}
	
	/// <summary>
	/// Reuses the first dead ship slot, or appends one while under MAX_ENEMY_SHIPS - 1, and returns
	/// null when it can do neither, so callers must check. The ship is reset, placed at 0,0, given
	/// a pooled graphic of its type and has its colour reset.
	/// </summary>
	public EnemyShip allocateEnemyShip(int type) {
		for(int i=0; i<totalEnemyShips; i++) {
			if(enemyShips[i].alive == false) {
				enemyShips[i].init();
				enemyShips[i].x = 0;
				enemyShips[i].y = 0;
				EnemyShip ship = enemyShips[i];
				ship.setGameObject(allocateEnemyShipGFX(type));
				ship.resetColor();
				ship.type = type;
				return ship;
			}
		}
		if(totalEnemyShips<MAX_ENEMY_SHIPS-1) {
			enemyShips[totalEnemyShips] = new EnemyShip();
			enemyShips[totalEnemyShips].init();
			enemyShips[totalEnemyShips].x = 0;
			enemyShips[totalEnemyShips].y = 0;
			EnemyShip ship = enemyShips[totalEnemyShips];
			ship.setGameObject(allocateEnemyShipGFX(type));
			ship.resetColor();
			totalEnemyShips++;
			ship.type = type;
			return ship;
		}
		return null;
	}
	
	/// <summary>
	/// One simulation step, skipped while paused. Bucket totals are cleared, the scenery scrolls,
	/// input moves the player, bullets move and are hashed, enemy bullets are tested against the
	/// player, the player fires, waves update, enemies fire and are hashed, then ship contact,
	/// bullet-enemy and boss hits run, deaths are resolved, dead bullets are freed, and power-ups
	/// move and are collected. Each collision test reads buckets filled earlier in the same frame,
	/// so moving a test above its hashing loop would test against empty buckets.
	/// </summary>
	private void Update() {
		bool enemyBulletFired = false;
		int i, index, j;
		
		// Elapsed time is taken in DateTime ticks of 100 ns and clamped to 0..maxTicks. lastTime
		// advances even while paused, so paused time does not pile into the next frame.
		System.DateTime timeStart = System.DateTime.Now;
		long currentTime = timeStart.Ticks;
		long timeElapsed = currentTime-lastTime;
		lastTime = currentTime;
		if(timeElapsed > maxTicks) {
			timeElapsed = maxTicks;
		}
		if(timeElapsed < minTicks) {
			timeElapsed = minTicks;
		}
		
		if(!paused) {
			// The tip starts on with 5 toggles left, one each second: on, off, on, off, on, off. A
			// final expiry then forces it off and stops the timer, which gives three one-second
			// showings.
			if(tipFlashTimer>0) {
				tipFlashTimer -= timeElapsed;
				if(tipFlashTimer <= 0) {
					if(tipFlashesRemaining>0) {
						tipFlashTimer = tipFlashDuration;
						tipOn = !tipOn;
						tipFlashesRemaining--;
					} else {
						tipFlashTimer = 0;
						tipFlashesRemaining = 0;
						tipOn = false;
					}
				}
			}
			
			// Totals must be reset before anything is hashed this frame; otherwise last frame's
			// entries would remain and the counts would keep growing.
			for(int b=0; b<BaseShip.MAX_HASH_BUCKETS; b++) {
				enemyShipHashBucketTotals[b] = 0;
				playerBulletHashBucketTotals[b] = 0;
				enemyBulletHashBucketTotals[b] = 0;
			}
			
			// The fade advances only while unpaused.
			fadeManager.update(timeElapsed);
			
			bool playBulletEnemySFX = false;
			
			// Scroll rate times ticks: a capped 1,000,000-tick frame moves the grid 1.0 unit.
			buildingGridYOffset = buildingGridYOffset - buildingGridYSpeed * timeElapsed;
			
			for(i=0; i<totalRisingReadouts; i++) {
				risingReadouts[i].update(timeElapsed);
			}
			
			bgPlaneManager.Update(timeElapsed);
			// When the offset passes -6.5 it gains 6.5 and the grid shifts by a row. A building at
			// gridY g before the wrap is at g - 1 after it, and g * 6.5 - 6.5 equals (g - 1) *
			// 6.5, so its screen y does not jump.
			if(buildingGridYOffset<-1.0f*(BUILDING_BLOCK_SIZE+BUILDING_ROAD_WIDTH)) {
				buildingGridYOffset -= (-1.0f*(BUILDING_BLOCK_SIZE+BUILDING_ROAD_WIDTH));
				buildBuildingGridLine();
			}
			for(i=0; i<buildings.Length; i++) {
				if(buildings[i].gameObject.active) {
					// z is 13 minus the height, so a building of height 2 sits at z 11.
					buildings[i].gameObject.transform.position = new Vector3(buildings[i].x + buildingGridMasterX + buildings[i].displayXOffset, buildings[i].gridY * (BUILDING_ROAD_WIDTH+BUILDING_BLOCK_SIZE) -BUILDING_ROAD_WIDTH + buildingGridYOffset + buildingGridMasterY + buildings[i].displayYOffset, 13-buildings[i].height);
				}
			}
			//assemble current movement status...
			if(Input.GetAxis("Joy1 Axis 1") >0 || Input.GetButton("Ouya DPad Right")) {
				// Right wins when both directions are given. Any controller direction marks
				// physical controls active, which turns off touch auto-fire and hides the touch
				// pause button.
				rightPressed = true;
				leftPressed = false;
				mobilePhysicalControlsActive = true;
			} else if (Input.GetAxis("Joy1 Axis 1") <0 || Input.GetButton("Ouya DPad Left")) {
				rightPressed = false;
				leftPressed = true;
				mobilePhysicalControlsActive = true;
			} else {
				rightPressed = false;
				leftPressed = false;
			}
			
			// Axis 2 reads negative for up, the opposite sign to screen y.
			if(Input.GetAxis("Joy1 Axis 2") <0 || Input.GetButton("Ouya DPad Up")) {
				upPressed = true;
				downPressed = false;
				mobilePhysicalControlsActive = true;
			} else if (Input.GetAxis("Joy1 Axis 2") >0 || Input.GetButton("Ouya DPad Down")) {
				upPressed = false;
				downPressed = true;
				mobilePhysicalControlsActive = true;
			} else {
				upPressed = false;
				downPressed = false;
			}
			
			if(Input.GetButton("Fire1")) {
				firePressed = true;
				mobilePhysicalControlsActive = true;
			} else {
				firePressed = false;
			}
			
			// Return, the Pause axis or Fire3 flips paused and resets the menu to Resume. Because
			// this code runs only while unpaused, it can only pause; resuming goes through the
			// pause menu.
			if(Input.GetKey(KeyCode.Return) || Input.GetAxis("Pause") > 0 || Input.GetButton("Fire3")) {
				paused = !paused;
				pausedOption = 0;
			}
			
			// A press starts tracking at the current point, so the first delta is zero. A release
			// checks the invisible pause rect and stops tracking. While tracking, the ship moves
			// by the pointer delta in virtual units.
			if(FOR_TOUCH && !PlatformSettings.FOR_OUYA) {
				if(Input.GetMouseButtonDown(0)) {
					mobilePhysicalControlsActive = false;
					if(!touchMovementActive) {
						touchMovementActive = true;
						updateTouchMousePosition();
						touchMovementLastX = touchMovementCurrentX; //not idealX, because we calc pause button with idealX too
						touchMovementLastY = touchMovementCurrentY;
					}
				} else if (Input.GetMouseButtonUp(0)) {
					if(touchMovementActive) {
						debugPrint("Detected a mouse-up, mouse x = " + Input.mousePosition.x + ", mouse y = " + Input.mousePosition.y+ ", Screen Height - mouse y = " + (Screen.height-Input.mousePosition.y) + ", pause button x = " + ScreenFitter.getInstance().invisiblePauseButtonX
						+ ", pause button y = " + ScreenFitter.getInstance().invisiblePauseButtonY + ", pause button width = " + ScreenFitter.getInstance().invisiblePauseButtonWidth + ", pause button height = " + ScreenFitter.getInstance().invisiblePauseButtonHeight);
						// Mouse y counts up from the bottom and GUI rects count down from the top,
						// so Screen.height minus mouse y converts the release point: a release at
						// mouse y 100 on a 720-pixel screen is tested as GUI y 620.
						if(Screen.height-Input.mousePosition.y > ScreenFitter.getInstance().invisiblePauseButtonY) {
							if(Screen.height-Input.mousePosition.y < ScreenFitter.getInstance().invisiblePauseButtonY + ScreenFitter.getInstance().invisiblePauseButtonHeight) {
								if(Input.mousePosition.x > ScreenFitter.getInstance().invisiblePauseButtonX) {
									if(Input.mousePosition.x < ScreenFitter.getInstance().invisiblePauseButtonX + ScreenFitter.getInstance().invisiblePauseButtonWidth) {
										if(!paused) {
											paused = true;
										}
									}
								}
							}
						}
					}
					touchMovementActive = false;
				}
				if(touchMovementActive) {
					updateTouchMousePosition();
					// Passes the movement since last frame, then stores the current point so
					// deltas do not add up.
					playerShip.updateTouchPosition(touchMovementCurrentX - touchMovementLastX, touchMovementCurrentY - touchMovementLastY);
					touchMovementLastX = touchMovementCurrentX;
					touchMovementLastY = touchMovementCurrentY;
				}
			}
			
			// Steering and movement stop at game over.
			if(!gameOver) playerShip.updateDirection();
			if(!gameOver) playerShip.updatePosition(timeElapsed);
			
			// After game over, waits GAME_OVER_TIME (1 s), then opens the end panel and plays the
			// completed or failed jingle once.
			if(gameOver) {
				gameOverTimer = gameOverTimer - timeElapsed;
				if(gameOverTimer <= 0 && !startedGameOverFadeOut) {
					startedGameOverFadeOut = true;
					if(ScoreKeeper.levelFinishedState == ScoreKeeper.LEVEL_COMPLETED) {
						levelCompletePlayer.audio.Play();
					} else {
						levelFailedPlayer.audio.Play();
					}
				}
			}
		
			go.transform.position = new Vector3(playerShip.getUnityX(), playerShip.getUnityY(), 0.0f);
			// The ship's corner hashes are refreshed before any collision test reads them.
			playerShip.updateHashes();
			
			// Each live bullet is entered once per corner, four entries in all, even when corners
			// share a bucket; a dead bullet just has its graphic hidden.
			for(i=0; i<totalPlayerBullets; i++) {
				if(playerBullets[i].alive == true) {
					playerBullets[i].updatePosition(timeElapsed);
					playerBullets[i].updateHashes();
					playerBulletHashBuckets[playerBullets[i].topLeftHash, playerBulletHashBucketTotals[playerBullets[i].topLeftHash]] = playerBullets[i];
					playerBulletHashBucketTotals[playerBullets[i].topLeftHash]++;
					playerBulletHashBuckets[playerBullets[i].topRightHash, playerBulletHashBucketTotals[playerBullets[i].topRightHash]] = playerBullets[i];
					playerBulletHashBucketTotals[playerBullets[i].topRightHash]++;
					playerBulletHashBuckets[playerBullets[i].bottomLeftHash, playerBulletHashBucketTotals[playerBullets[i].bottomLeftHash]] = playerBullets[i];
					playerBulletHashBucketTotals[playerBullets[i].bottomLeftHash]++;
					playerBulletHashBuckets[playerBullets[i].bottomRightHash, playerBulletHashBucketTotals[playerBullets[i].bottomRightHash]] = playerBullets[i];
					playerBulletHashBucketTotals[playerBullets[i].bottomRightHash]++;
					playerBulletGFX[i].transform.position = new Vector3(playerBullets[i].getUnityX(), playerBullets[i].getUnityY(), 0.0f);
				} else {
					playerBulletGFX[i].SetActiveRecursively(false);
				}
			}
			
			// Dead enemy bullets are skipped here; their graphic is hidden when they are freed
			// further down.
			for(i=0; i<totalEnemyBullets; i++) {
				if(enemyBullets[i].alive == true) {
					enemyBullets[i].updatePosition(timeElapsed);
					enemyBulletGFX[i].transform.position = new Vector3(enemyBullets[i].getUnityX(), enemyBullets[i].getUnityY(), 0.0f);
					enemyBullets[i].updateHashes();
					enemyBulletHashBuckets[enemyBullets[i].topLeftHash, enemyBulletHashBucketTotals[enemyBullets[i].topLeftHash]] = enemyBullets[i];
					enemyBulletHashBucketTotals[enemyBullets[i].topLeftHash]++;
					enemyBulletHashBuckets[enemyBullets[i].topRightHash, enemyBulletHashBucketTotals[enemyBullets[i].topRightHash]] = enemyBullets[i];
					enemyBulletHashBucketTotals[enemyBullets[i].topRightHash]++;
					enemyBulletHashBuckets[enemyBullets[i].bottomLeftHash, enemyBulletHashBucketTotals[enemyBullets[i].bottomLeftHash]] = enemyBullets[i];
					enemyBulletHashBucketTotals[enemyBullets[i].bottomLeftHash]++;
					enemyBulletHashBuckets[enemyBullets[i].bottomRightHash, enemyBulletHashBucketTotals[enemyBullets[i].bottomRightHash]] = enemyBullets[i];
					enemyBulletHashBucketTotals[enemyBullets[i].bottomRightHash]++;
				}
			}
			
			// Any enemy bullet in the player's four corner buckets that hits is killed and marks
			// the player hit; several hits in one frame still cause a single takeHit.
			bool hitByBullet = false;
			for(i=0; i<enemyBulletHashBucketTotals[playerShip.topLeftHash]; i++) {
				if(enemyBulletHashBuckets[playerShip.topLeftHash, i].hitTest(playerShip)) {
					if(playerShip.alive) {
						enemyBulletHashBuckets[playerShip.topLeftHash, i].health = 0;
						hitByBullet = true;
					}
				}
			}
			for(i=0; i<enemyBulletHashBucketTotals[playerShip.topRightHash]; i++) {
				if(enemyBulletHashBuckets[playerShip.topRightHash, i].hitTest(playerShip)) {
					if(playerShip.alive) {
						enemyBulletHashBuckets[playerShip.topRightHash, i].health = 0;
						hitByBullet = true;
					}
				}
			}
			for(i=0; i<enemyBulletHashBucketTotals[playerShip.bottomLeftHash]; i++) {
				if(enemyBulletHashBuckets[playerShip.bottomLeftHash, i].hitTest(playerShip)) {
					if(playerShip.alive) {
						enemyBulletHashBuckets[playerShip.bottomLeftHash, i].health = 0;
						hitByBullet = true;
					}
				}
			}
			for(i=0; i<enemyBulletHashBucketTotals[playerShip.bottomRightHash]; i++) {
				if(enemyBulletHashBuckets[playerShip.bottomRightHash, i].hitTest(playerShip)) {
					if(playerShip.alive) {
						enemyBulletHashBuckets[playerShip.bottomRightHash, i].health = 0;
						hitByBullet = true;
					}
				}
			}
			if(hitByBullet) {
				if(!gameOver) {
					takenOneHit = true;
					playerShip.takeHit();
				}
				// playerShip.alive is cleared here and hitByBullet is only set while the ship is
				// alive, so this block runs once. Death sets grade 1, stops the music, records
				// LEVEL_FAILED, hides the ship and starts the 1 s end delay.
				if(playerShip.health<=0) {
					playerShip.alive = false;
					ScoreKeeper.setGradeForLevel(ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel, 1);
					mainThemePlayer.audio.Stop();
					gameOver = true;
					// Clears and repolls menu input at the moment of death, before the end panel
					// starts reading selectPressed.
					MenuInputManager.ClearStatus();
					MenuInputManager.Update();
					bool selected = MenuInputManager.selectPressed;
					noUse = selected;
					gameOverTimer = GAME_OVER_TIME;
					ScoreKeeper.levelFinishedState = ScoreKeeper.LEVEL_FAILED;
					go.SetActiveRecursively(false);
					explosionManager.createExplosion(playerShip.getUnityX(), playerShip.getUnityY());
				}
			}
			
			// The timer keeps counting between volleys and after game over, but firing also needs
			// !gameOver.
			bulletTimer += timeElapsed;
			
			// A volley of weaponLevel + 1 bullets fires once the timer passes the interval, if any
			// fire axis is held or, in touch mode without controller input and without FOR_OUYA,
			// always.
			if(bulletTimer>bulletInterval && !gameOver) {
				if(Input.GetAxis("Fire1") > 0 || Input.GetAxis("Fire2") > 0 || Input.GetAxis("Fire3") > 0 || (!mobilePhysicalControlsActive && !PlatformSettings.FOR_OUYA)) {
					for(i=0; i<playerShip.weaponLevel+1; i++) {
						// Pops a freed slot when one exists; otherwise appends a new bullet and
						// graphic.
						if(totalFreePlayerBulletIndices>0) {
							index = freePlayerBulletIndices[totalFreePlayerBulletIndices-1];
							playerBulletGFX[index].SetActiveRecursively(false);
							totalFreePlayerBulletIndices--;
						} else {
							index = totalPlayerBullets;
							playerBullets[index] = new Bullet();
							playerBulletGFX[index] = Instantiate(Resources.Load("Player Bullet")) as GameObject;
							totalPlayerBullets++;
						}
						playerBullets[index].init();
						// Formation by weapon level: 0 fires one bullet 10 above the ship; 1 fires
						// two at x ±10; 2 fires three, the middle one 15 above and the outer pair
						// at ±15; 3 fires four, ±10 and ±15. At levels 2 and 3 the left outer
						// bullet adds 0.31415926 (π/10) to direction and the right one subtracts
						// it.
						if(playerShip.weaponLevel==0) {
							playerBullets[index].x = playerShip.x;
							playerBullets[index].y = playerShip.y + 10.0f;
						} else if(playerShip.weaponLevel==1) {	
							if(i==0) {
								playerBullets[index].x = playerShip.x - 10.0f;
								playerBullets[index].y = playerShip.y + 10.0f;
							} else {
								playerBullets[index].x = playerShip.x + 10.0f;
								playerBullets[index].y = playerShip.y + 10.0f;
							}
						} else if(playerShip.weaponLevel==2) {	
							if(i==0) {
								playerBullets[index].x = playerShip.x - 15.0f;
								playerBullets[index].y = playerShip.y + 10.0f;
								playerBullets[index].direction += 0.31415926f;
							} else if(i==1) {
								playerBullets[index].x = playerShip.x;
								playerBullets[index].y = playerShip.y + 15.0f;
							} else if(i==2) {
								playerBullets[index].x = playerShip.x + 15.0f;
								playerBullets[index].y = playerShip.y + 10.0f;
								playerBullets[index].direction -= 0.31415926f;
							}
						} else if(playerShip.weaponLevel==3) {	
							if(i==0) {
								playerBullets[index].x = playerShip.x - 15.0f;
								playerBullets[index].y = playerShip.y + 10.0f;
								playerBullets[index].direction += 0.31415926f;
							} else if(i==1) {
								playerBullets[index].x = playerShip.x - 10.0f;
								playerBullets[index].y = playerShip.y + 10.0f;
							} else if(i==2) {
								playerBullets[index].x = playerShip.x + 10.0f;
								playerBullets[index].y = playerShip.y + 10.0f;
							} else if(i==3) {
								playerBullets[index].x = playerShip.x + 15.0f;
								playerBullets[index].y = playerShip.y + 10.0f;
								playerBullets[index].direction -= 0.31415926f;
							}
						}
						playerBulletGFX[index].active = true;
						playerBulletGFX[index].transform.position = new Vector3(playerBullets[index].getUnityX(), playerBullets[index].getUnityY(), 0.0f);
					}
					playBulletEnemySFX = true;
					playerBulletClipPlayer.audio.Play();
					// Removes whole intervals so the timer keeps only the remainder: 1,600,000
					// becomes 850,000 and then 100,000.
					while(bulletTimer>=bulletInterval) {
						bulletTimer=bulletTimer-bulletInterval;
					}
				}
			}
			
			System.Random random = new System.Random();
			
			// Waves wait for 5 s of unpaused play, then the wave manager advances until game over.
			if(delayBeforeEnemyStartTimer<delayBeforeEnemyStart) {
				delayBeforeEnemyStartTimer += timeElapsed;
			} else {
				if(!gameOver) {
					waveManager.update(timeElapsed);
				}
			}
			
			// The last ship in the pool that reports boss status, alive or not; used for the boss
			// hit test below.
			EnemyShip bossToUpdate = null;
			
			for(i=0; i<totalEnemyShips; i++) {
				if(enemyShips[i].getBossStatus()) {
					bossToUpdate = enemyShips[i];
				}
				// Only ships that are alive and have health fire and are hashed, so a ship with no
				// health neither shoots nor collides.
				if(enemyShips[i].alive && enemyShips[i].health > 0) {
					enemyShips[i].updateBullets(timeElapsed);
					if(enemyShips[i].bulletReleasePending && enemyShips[i].alive) {
						enemyBulletFired = true;
						// A CUSTOM ship releases numBulletsPending bullets, each with its own
						// offset, coin flag and direction, either aimed at the player with that
						// direction passed along or sent along it. Any other ship fires one
						// coin-convertible bullet at the player from 10 below itself.
						if(enemyShips[i].bulletTimerType == EnemyShip.CUSTOM) {
							Main.debugPrint("Num bullets pending = " + enemyShips[i].numBulletsPending);
							for(j=0; j<enemyShips[i].numBulletsPending; j++) {
								index = allocateEnemyBulletIndex(enemyShips[i].pendingBulletInstructions[j].convertToCoin);
								enemyBullets[index].x = enemyShips[i].x +  enemyShips[i].pendingBulletInstructions[j].xOffset;
								enemyBullets[index].y = enemyShips[i].y-10.0f + enemyShips[i].pendingBulletInstructions[j].yOffset;
								if(enemyShips[i].pendingBulletInstructions[j].aimAtPlayer) {
									enemyBullets[index].setTarget(playerShip.x + 0, playerShip.y, enemyShips[i].pendingBulletInstructions[j].direction);
								} else {
									enemyBullets[index].setDirection(enemyShips[i].pendingBulletInstructions[j].direction);
								}
								// Coin-convertible bullets are recorded on their ship, so its
								// death can turn any still in flight into small coins.
								if(enemyShips[i].pendingBulletInstructions[j].convertToCoin) {
									enemyShips[i].addBulletToList(enemyBullets[index]);
								}
								enemyBulletGFX[index].transform.position = new Vector3(enemyBullets[index].getUnityX(), enemyBullets[index].getUnityY(), 0.0f);
							}
							// The pending count is cleared after release so the same instructions
							// do not fire again.
							enemyShips[i].numBulletsPending = 0;
						} else {
							index = allocateEnemyBulletIndex(true);
							enemyBullets[index].x = enemyShips[i].x;
							enemyBullets[index].y = enemyShips[i].y-10.0f;
							enemyBullets[index].setTarget(playerShip.x + 0, playerShip.y, 0);
							enemyShips[i].addBulletToList(enemyBullets[index]);
							enemyBulletGFX[index].transform.position = new Vector3(enemyBullets[index].getUnityX(), enemyBullets[index].getUnityY(), 0.0f);
						}
						enemyShips[i].bulletReleasePending = false;
					}
					// Ships are hashed after firing, so player bullets are tested against this
					// frame's positions.
					enemyShips[i].updateHashes();
					enemyShipHashBuckets[enemyShips[i].topLeftHash, enemyShipHashBucketTotals[enemyShips[i].topLeftHash]] = enemyShips[i];
					enemyShipHashBucketTotals[enemyShips[i].topLeftHash]++;
					enemyShipHashBuckets[enemyShips[i].topRightHash, enemyShipHashBucketTotals[enemyShips[i].topRightHash]] = enemyShips[i];
					enemyShipHashBucketTotals[enemyShips[i].topRightHash]++;
					enemyShipHashBuckets[enemyShips[i].bottomLeftHash, enemyShipHashBucketTotals[enemyShips[i].bottomLeftHash]] = enemyShips[i];
					enemyShipHashBucketTotals[enemyShips[i].bottomLeftHash]++;
					enemyShipHashBuckets[enemyShips[i].bottomRightHash, enemyShipHashBucketTotals[enemyShips[i].bottomRightHash]] = enemyShips[i];
					enemyShipHashBucketTotals[enemyShips[i].bottomRightHash]++;
				}
			}
			
			bool hitByEnemy = false;
			// Contact with any enemy in the player's buckets counts as one hit per frame for as
			// long as the overlap lasts.
			if(playerShip.alive) {
				for(i=0; i<enemyShipHashBucketTotals[playerShip.topLeftHash]; i++) {
					if(enemyShipHashBuckets[playerShip.topLeftHash, i].hitTest(playerShip)) {
						hitByEnemy = true;
					}
				}
				for(i=0; i<enemyShipHashBucketTotals[playerShip.topRightHash]; i++) {
					if(enemyShipHashBuckets[playerShip.topRightHash, i].hitTest(playerShip)) {
						hitByEnemy = true;
					}
				}
				for(i=0; i<enemyShipHashBucketTotals[playerShip.bottomLeftHash]; i++) {
					if(enemyShipHashBuckets[playerShip.bottomLeftHash, i].hitTest(playerShip)) {
						hitByEnemy = true;
					}
				}
				for(i=0; i<enemyShipHashBucketTotals[playerShip.bottomRightHash]; i++) {
					if(enemyShipHashBuckets[playerShip.bottomRightHash, i].hitTest(playerShip)) {
						hitByEnemy = true;
					}
				}
				if(hitByEnemy) {
					if(!gameOver) {
						takenOneHit = true;
						playerShip.takeHit();
					}
					if(playerShip.health<=0) {
						print("Setting last grade, diflevel = " + ScoreKeeper.difficultyLevel + " to 1");
						ScoreKeeper.setGradeForLevel(ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel, 1);
						mainThemePlayer.audio.Stop();
						playerShip.alive = false;
						// On this death path the score is also written to PlayerPrefs when it
						// reaches the high score, under a key ending with the difficulty level.
						if(ScoreKeeper.score >= ScoreKeeper.hiScore) {
							PlayerPrefs.SetInt("Hi Score v1.3 " + ScoreKeeper.difficultyLevel, ScoreKeeper.score);
						}
						gameOver = true;
						MenuInputManager.ClearStatus();
						MenuInputManager.Update();
						bool selected = MenuInputManager.selectPressed;
						noUse = selected;
						gameOverTimer = GAME_OVER_TIME;
						ScoreKeeper.levelFinishedState = ScoreKeeper.LEVEL_FAILED;
						go.SetActiveRecursively(false);
						explosionManager.createExplosion(playerShip.getUnityX(), playerShip.getUnityY());
					}
				}
			}
			
			// Tests bucket by bucket, every player bullet against every enemy in the same bucket,
			// skipping dead and invincible enemies. Each hit adds 1 point, plays the hit sound and
			// costs the bullet one health.
			for(i=0; i<BaseShip.MAX_HASH_BUCKETS; i++) {
				for(j=0; j<playerBulletHashBucketTotals[i]; j++) {
					for(int k=0; k<enemyShipHashBucketTotals[i]; k++) {
						if(enemyShipHashBuckets[i, k].alive && !enemyShipHashBuckets[i, k].invincible && enemyShipHashBuckets[i, k].hitTest(playerBulletHashBuckets[i, j])) {
							ScoreKeeper.score += 1;
							enemyHitClipPlayer.audio.Play();
							enemyShipHashBuckets[i, k].takeHit(playerBulletHashBuckets[i, j]);
							playerBulletHashBuckets[i, j].health--;
						}
					}
				}
			}
			
			// The boss is tested against every live player bullet directly, outside the buckets,
			// until its death sequence starts; its takeHit receives null here instead of the
			// bullet.
			if(bossToUpdate != null && !bossToUpdate.bossDying) {
				for(i=0; i<totalPlayerBullets; i++) {
					if(playerBullets[i].alive && playerBullets[i].hitTest(bossToUpdate)) {
						ScoreKeeper.score += 1;
						enemyHitClipPlayer.audio.Play();
						bossToUpdate.takeHit(null);
						playerBullets[i].health--;
					}
				}
			}
			
			// Resolves ships that are alive with no health left. A boss first starts its death
			// sequence, once, turning its coin bullets into small coins. Later frames run the
			// sequence with an explosion every 0.25 s, and when it finishes the kill awards 10,000
			// times the score multiplier, grades the run and ends the game. Any other ship dies at
			// once.
			for(i=0; i<totalEnemyShips; i++) {
				if(enemyShips[i].alive == true && enemyShips[i].health<=0) {
					
					if(enemyShips[i].getBossStatus() && !enemyShips[i].bossDying) {
						debugPrint("Starting boss death");
						enemyShips[i].startBossDying();
						bossDeathExplosionTimer=0;
						// Explosion placed up to 3 units either side in x and 2 in y around the
						// boss.
						explosionManager.createExplosion(enemyShips[i].getUnityX()+(-3.0f + (float)random.NextDouble() * 6.0f), enemyShips[i].getUnityY()+(-2.0f + (float)random.NextDouble() * 4.0f));
						print("Enemy dies, num bullets in list is " + enemyShips[i].totalBullets);
						for(j=0; j<enemyShips[i].totalBullets; j++) {
							if(enemyShips[i].bulletList[j].alive) {
								enemyShips[i].bulletList[j].health = 0;
								spawnPowerUp(enemyShips[i].bulletList[j].x, enemyShips[i].bulletList[j].y, true);
							}
						}
					} else if(enemyShips[i].getBossStatus() && enemyShips[i].bossDying) {
						enemyShips[i].updateBossDeath(timeElapsed);
						bossDeathExplosionTimer+=timeElapsed;
						if(bossDeathExplosionTimer > bossDeathExplosionInterval) {
							bossDeathExplosionTimer = 0;
							explosionManager.createExplosion(enemyShips[i].getUnityX()+(-3.0f + (float)random.NextDouble() * 6.0f), enemyShips[i].getUnityY()+(-2.0f + (float)random.NextDouble() * 4.0f));
						}
						if(enemyShips[i].bossDeathFinished) {
							mainThemePlayer.audio.Stop();
							bossThemePlayer.audio.Stop();
							ScoreKeeper.score += 10000 * ShopSettings.getInstance().scoreMultiplier;
							// Grade: full health, no shop upgrades and never hit gives 5; full
							// health and never hit but with upgrades gives 4; full health after
							// being hit and healed gives 3; anything else gives 2.
							if(playerShip.health == ScoreKeeper.startingHealth) {
								if(!ShopSettings.getInstance().anyUpgradesActive && !takenOneHit) {
									ScoreKeeper.setGradeForLevel(ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel, 5);
								} else if(!takenOneHit) {
									ScoreKeeper.setGradeForLevel(ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel, 4);
								} else {
									ScoreKeeper.setGradeForLevel(ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel, 3);
								}
							} else {
								ScoreKeeper.setGradeForLevel(ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel, 2);
							}
							// A new high score is stored and saved at once, and the end panel
							// notes it.
							if(ScoreKeeper.score >= ScoreKeeper.hiScore) {
								ScoreKeeper.hiScore = ScoreKeeper.score;
								ScoreKeeper.Save(true);
								newHighScore = true;
							}
							// Same game-over setup as the death paths but with LEVEL_COMPLETED,
							// which selects the mission-complete panel and the completed jingle.
							gameOver = true;
							MenuInputManager.ClearStatus();
							MenuInputManager.Update();
							bool selected = MenuInputManager.selectPressed;
							noUse = selected;
							gameOverTimer = GAME_OVER_TIME;
							ScoreKeeper.levelFinishedState = ScoreKeeper.LEVEL_COMPLETED;
							// Unlocks the next mission when one is still locked and this was not
							// the last difficulty, 4; the end panel then names it.
							if(ScoreKeeper.difficultyLevel<4 && ScoreKeeper.missionLocked[ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel+1]) {
								unlockedLevelNumber = ScoreKeeper.difficultyLevel+1;
								ScoreKeeper.missionLocked[ScoreKeeper.levelTheme, unlockedLevelNumber] = false;
							}
							// A first forest mission unlocks area 1, and a first city mission
							// unlocks areas 2, 4 and 0; skipped when FOR_OUYA is set.
							if(ScoreKeeper.difficultyLevel == 0 && !PlatformSettings.FOR_OUYA) {
								switch(ScoreKeeper.levelTheme) {
									case ScoreKeeper.FOREST_THEME:
										if(ScoreKeeper.areaLocked[1]) {
											ScoreKeeper.areaLocked[1] = false;
											unlockedAreaNumber = 1;
										}
										break;
									case ScoreKeeper.CITY_THEME:
										if(ScoreKeeper.areaLocked[2]) {
											//unlock ocean and desert and tundra...!
											ScoreKeeper.areaLocked[2] = false;
											ScoreKeeper.areaLocked[4] = false;
											ScoreKeeper.areaLocked[0] = false;
											unlockedAreaNumber = 2;
										}
										break;
									default:
										break;
								}
							}
							enemyShips[i].alive = false;
							enemyShips[i].die();
							enemyShips[i].gameObject.SetActiveRecursively(false);
							// Five explosions: the centre plus 3 units along each diagonal.
							explosionManager.createExplosion(enemyShips[i].getUnityX(), enemyShips[i].getUnityY());
							explosionManager.createExplosion(enemyShips[i].getUnityX() - 3.0f, enemyShips[i].getUnityY() - 3.0f);
							explosionManager.createExplosion(enemyShips[i].getUnityX() - 3.0f, enemyShips[i].getUnityY() + 3.0f);
							explosionManager.createExplosion(enemyShips[i].getUnityX() + 3.0f, enemyShips[i].getUnityY() - 3.0f);
							explosionManager.createExplosion(enemyShips[i].getUnityX() + 3.0f, enemyShips[i].getUnityY() + 3.0f);
						}
					} else {
						enemyShips[i].alive = false;
						enemyShips[i].die();
						enemyShips[i].gameObject.SetActiveRecursively(false);
						// No score is added after game over, though the readout below still shows
						// the amount.
						if(!gameOver) {
							ScoreKeeper.score += 100 * ShopSettings.getInstance().scoreMultiplier;
						}
						float newY = enemyShips[i].x;
						float newX = enemyShips[i].y;
						// The readout appears at the ship's game-space x and y.
						spawnRisingReadout(newY, newX, (100 * ShopSettings.getInstance().scoreMultiplier).ToString());
						explosionManager.createExplosion(enemyShips[i].getUnityX(), enemyShips[i].getUnityY());
						
						// One random drop at the ship, then each coin-convertible bullet still in
						// flight is removed and replaced by a small coin.
						spawnPowerUp(enemyShips[i].x, enemyShips[i].y, false);
						
						for(j=0; j<enemyShips[i].totalBullets; j++) {
							if(enemyShips[i].bulletList[j].alive) {
								enemyShips[i].bulletList[j].health = 0;
								spawnPowerUp(enemyShips[i].bulletList[j].x, enemyShips[i].bulletList[j].y, true);
							}
						}
					}
				}
			}
	
			
			// Frees dead player bullets: the graphic is hidden, the index pushed on the free
			// stack, and alive cleared so the index is pushed only once.
			for(i=0; i<totalPlayerBullets; i++) {
				if(playerBullets[i].alive && playerBullets[i].health<=0) {
					playerBulletGFX[i].SetActiveRecursively(false);
					freePlayerBulletIndices[totalFreePlayerBulletIndices] = i;
					totalFreePlayerBulletIndices++;
					playerBullets[i].alive = false;
				}
			}
			
			for(i=0; i<totalEnemyBullets; i++) {
				// Spins every enemy bullet graphic 2 degrees per frame, live or not, independent
				// of elapsed time.
				enemyBulletGFX[i].transform.Rotate(new Vector3(0.0f, 0.0f, 2.0f));
				if(enemyBullets[i].alive && enemyBullets[i].health<=0) {
					enemyBullets[i].alive = false;
					enemyBulletGFX[i].SetActiveRecursively(false);
					freeEnemyBulletIndices[totalFreeEnemyBulletIndices] = i;
					totalFreeEnemyBulletIndices++;
				}
			}
			
			// In each power-up loop, a collected power-up (health 0) is hidden and marked dead,
			// which makes its slot reusable; a live one moves, spins 2 degrees per frame and is
			// collected on overlap with the player.
			for(i=0; i<totalBombPowerUps; i++) {
				if(bombPowerUps[i].health <= 0) {
					bombPowerUpGFX[i].SetActiveRecursively(false);
					bombPowerUps[i].alive = false;
				} else {
					bombPowerUps[i].updatePosition(timeElapsed);
					bombPowerUpGFX[i].transform.position = new Vector3(bombPowerUps[i].getUnityX(), bombPowerUps[i].getUnityY(), 0.0f);
					bombPowerUpGFX[i].transform.Rotate(new Vector3(0.0f, 2.0f, 0.0f));
					
					// A bomb pickup adds one to playerShip.bombs.
					if(bombPowerUps[i].hitTest(playerShip)) {
						bombPowerUps[i].health = 0;
						playerShip.bombs = playerShip.bombs + 1;
					}
				}
			}
			
			for(i=0; i<totalLootPowerUps; i++) {
				if(lootPowerUps[i].health <= 0) {
					lootPowerUpGFX[i].SetActiveRecursively(false);
					lootPowerUps[i].alive = false;
				} else {
					lootPowerUps[i].updatePosition(timeElapsed);
					lootPowerUpGFX[i].transform.position = new Vector3(lootPowerUps[i].getUnityX(), lootPowerUps[i].getUnityY(), 0.0f);
					lootPowerUpGFX[i].transform.Rotate(new Vector3(0.0f, 2.0f, 0.0f));
					
					// Loot comes from MissionDataManager, is added to the pending inventory and
					// named in a readout; it is kept only when OK is pressed on a completed
					// mission.
					if(lootPowerUps[i].hitTest(playerShip)) {
						lootGetSoundPlayer.audio.Play();
						lootPowerUps[i].health = 0;
						string lootChoice = MissionDataManager.GetLootChoice();
						Inventory.AddPendingItem(lootChoice, 1);
						spawnRisingReadout(playerShip.x, playerShip.y, lootChoice);
					}
				}
			}
			
			for(i=0; i<totalSmallCoinPowerUps; i++) {
				if(smallCoinPowerUps[i].health <= 0) {
					smallCoinPowerUpGFX[i].SetActiveRecursively(false);
					smallCoinPowerUps[i].alive = false;
				} else {
					smallCoinPowerUps[i].updatePosition(timeElapsed);
					smallCoinPowerUpGFX[i].transform.position = new Vector3(smallCoinPowerUps[i].getUnityX(), smallCoinPowerUps[i].getUnityY(), 0.0f);
					smallCoinPowerUpGFX[i].transform.Rotate(new Vector3(0.0f, 0.0f, 2.0f));
					
					// A small coin gives 100 times the score multiplier unless the game is over,
					// and 1 times the money multiplier until the end panel appears.
					if(smallCoinPowerUps[i].hitTest(playerShip)) {
						smallCoinPowerUps[i].health = 0;
						if(!gameOver) {
							ScoreKeeper.score = ScoreKeeper.score + 100 * ShopSettings.getInstance().scoreMultiplier;
						}
						if(!startedGameOverFadeOut) {
							ScoreKeeper.moneyEarnedThisGame = ScoreKeeper.moneyEarnedThisGame + 1 * ShopSettings.getInstance().moneyMultiplier;
						}
						coinClipPlayer.audio.Play();
						spawnRisingReadout(playerShip.x, playerShip.y, (100 * ShopSettings.getInstance().scoreMultiplier).ToString());
					}
				}
			}
			
			for(i=0; i<totalBulletPowerUps; i++) {
				if(bulletPowerUps[i].health <= 0) {
					bulletPowerUpGFX[i].SetActiveRecursively(false);
					bulletPowerUps[i].alive = false;
				} else {
					bulletPowerUps[i].updatePosition(timeElapsed);
					bulletPowerUpGFX[i].transform.Rotate(new Vector3(0.0f, 2.0f, 0.0f));
					bulletPowerUpGFX[i].transform.position = new Vector3(bulletPowerUps[i].getUnityX(), bulletPowerUps[i].getUnityY(), 0.0f);
					
					if(bulletPowerUps[i].hitTest(playerShip)) {
						ammoClipPlayer.audio.Play();
						bulletPowerUps[i].health = 0;
						// Weapon level caps at 3. Reaching it reweights drops to health 0.1 and
						// coin 0.9 with bullet and bomb at 0, which moves loot's range to start at
						// 1.0.
						playerShip.weaponLevel = playerShip.weaponLevel + 1;
						if(playerShip.weaponLevel>3) {
							playerShip.weaponLevel = 3;
						}
						if(playerShip.weaponLevel==3) {
							coinPowerUpChance = 0.9f;
							healthPowerUpChance = 0.1f;
							bulletPowerUpChance = 0.0f;
							bombPowerUpChance = 0.0f;
						}
						spawnRisingReadout(playerShip.x, playerShip.y, "WEAPONS\nUPGRADE");
					}
				}
			}
			
			for(i=0; i<totalHealthPowerUps; i++) {
				if(healthPowerUps[i].health <= 0) {
					healthPowerUpGFX[i].SetActiveRecursively(false);
					healthPowerUps[i].alive = false;
				} else {
					healthPowerUps[i].updatePosition(timeElapsed);
					healthPowerUpGFX[i].transform.Rotate(new Vector3(0.0f, 2.0f, 0.0f));
					healthPowerUpGFX[i].transform.position = new Vector3(healthPowerUps[i].getUnityX(), healthPowerUps[i].getUnityY(), 0.0f);
					
					if(healthPowerUps[i].hitTest(playerShip)) {
						healthPowerUps[i].health = 0;
						// Health +1, capped at ScoreKeeper.startingHealth: at 5 of 5 the pickup
						// still plays its sound and readout, but health stays 5.
						playerShip.health = playerShip.health + 1;
						if(playerShip.health > ScoreKeeper.startingHealth) {
							playerShip.health = ScoreKeeper.startingHealth;
						}
						healthClipPlayer.audio.Play();
						spawnRisingReadout(playerShip.x, playerShip.y, "HEALTH + 1");
					}
				}
			}
			
			for(i=0; i<totalCoinPowerUps; i++) {
				if(coinPowerUps[i].health <= 0) {
					coinPowerUpGFX[i].SetActiveRecursively(false);
					coinPowerUps[i].alive = false;
				} else {
					coinPowerUps[i].updatePosition(timeElapsed);
					coinPowerUpGFX[i].transform.position = new Vector3(coinPowerUps[i].getUnityX(), coinPowerUps[i].getUnityY(), 0.0f);
					coinPowerUpGFX[i].transform.Rotate(new Vector3(0.0f, 0.0f, 2.0f));
					
					if(coinPowerUps[i].hitTest(playerShip)) {
						coinPowerUps[i].health = 0;
						if(!gameOver) {
							// A large coin gives 500 points and 10 coins, under the same game-over
							// and end-panel rules as a small coin.
							ScoreKeeper.score = ScoreKeeper.score + 500 * ShopSettings.getInstance().scoreMultiplier;
						}
						if(!startedGameOverFadeOut) {
							ScoreKeeper.moneyEarnedThisGame = ScoreKeeper.moneyEarnedThisGame + 10 * ShopSettings.getInstance().moneyMultiplier;
						}
						coinClipPlayer.audio.Play();
						spawnRisingReadout(playerShip.x, playerShip.y, (500 * ShopSettings.getInstance().scoreMultiplier).ToString());
					}
				}
			}
			
			// One shot sound per frame, however many enemies fired.
			if(enemyBulletFired) {
				enemyBulletClipPlayer.audio.Play();
			}
			
			explosionManager.update(timeElapsed); //nothing to do with hashes
			// The strings are cached here for OnGUI, which may run several times per frame.
			scoreString = ScoreKeeper.score.ToString();
			healthString = "HEALTH: " + playerShip.health;
		}
	}
	
	/// <summary>
	/// Plays the player-hit sound.
	/// </summary>
	public void playPlayerTakeHit() {
		playerHitClipPlayer.audio.Play();
	}
	
	/// <summary>
	/// Gives an enemy bullet slot, reset by init, showing the small graphic for a coin-convertible
	/// bullet and the large one otherwise. Each slot owns both graphics, and enemyBulletGFX[index]
	/// points at the one in use, so Update can move and hide it without knowing its size. A freed
	/// index is popped first; otherwise a slot is appended, both graphics are created and the
	/// unused one is hidden.
	/// </summary>
	private int allocateEnemyBulletIndex(bool convertToCoin=true) {
		int index=-1;
		if(totalFreeEnemyBulletIndices>0) {
			index = freeEnemyBulletIndices[totalFreeEnemyBulletIndices-1];
			enemyBullets[index].init();
			if(convertToCoin) {
				enemySmallBulletGFX[index].SetActiveRecursively(true);
				enemyBulletGFX[index] = enemySmallBulletGFX[index];
			} else {
				enemyLargeBulletGFX[index].SetActiveRecursively(true);
				enemyBulletGFX[index] = enemyLargeBulletGFX[index];
			}
			totalFreeEnemyBulletIndices--;
		} else {
			index = totalEnemyBullets;
			enemyBullets[index] = new Bullet();
			enemyBullets[index].init();
			enemySmallBulletGFX[index] = Instantiate(Resources.Load("Enemy Bullet")) as GameObject;
			enemySmallBulletGFX[index].transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
			enemyLargeBulletGFX[index] = Instantiate(Resources.Load("Enemy Large Bullet")) as GameObject;
			enemyLargeBulletGFX[index].transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
			if(convertToCoin) {
				enemyBulletGFX[index] = enemySmallBulletGFX[index];
				enemyLargeBulletGFX[index].SetActiveRecursively(false);
			} else {
				enemyBulletGFX[index] = enemyLargeBulletGFX[index];
				enemySmallBulletGFX[index].SetActiveRecursively(false);
			}
			totalEnemyBullets++;
		}
		return index;
	}
	
	/// <summary>
	/// Prepares the session in an order later steps rely on: sets instance, loads textures, adjusts
	/// drop weights by difficulty, arms the first-run tip, reads the music preference, starts the
	/// mission, sizes pools and hash buckets, seeds the clock, creates the player ship and wave
	/// manager, builds GUI styles and sound players, sets the theme's building sizes and then
	/// builds the grid, and finally starts the fade-in.
	/// </summary>
	void Start() {
		instance = this;
		
		eMedalTexture = Instantiate(Resources.Load("Medals/Green Medal")) as Texture2D;
		dMedalTexture = Instantiate(Resources.Load("Medals/Blue Medal")) as Texture2D;
		cMedalTexture = Instantiate(Resources.Load("Medals/Bronze Medal")) as Texture2D;
		bMedalTexture = Instantiate(Resources.Load("Medals/Silver Medal")) as Texture2D;
		aMedalTexture = Instantiate(Resources.Load("Medals/Gold Medal")) as Texture2D;
		facebookIconTexture = Instantiate(Resources.Load("Social/Facebook Icon")) as Texture2D;
		twitterIconTexture = Instantiate(Resources.Load("Social/Twitter Icon")) as Texture2D;
		
		// Higher difficulties trade health drops for coins: 2 gives health 0.2 and coin 0.4, 3
		// gives 0.1 and 0.5, 4 gives 0.0 and 0.6. Levels 0 and 1 keep the defaults.
		switch(ScoreKeeper.difficultyLevel) {
			case 0:
				break;
			case 1:
				break;
			case 2:
				coinPowerUpChance = 0.4f;
				healthPowerUpChance = 0.2f;
				break;
			case 3:
				coinPowerUpChance = 0.5f;
				healthPowerUpChance = 0.1f;
				break;
			case 4:
				coinPowerUpChance = 0.6f;
				healthPowerUpChance = 0.0f;
				break;
			default:
				break;
		}
		// The tip plays only in the first session on this device, because the preference is set as
		// soon as the tip is armed.
		if(PlayerPrefs.GetInt("SeenTipFlash", 0) == 0) {
			PlayerPrefs.SetInt("SeenTipFlash", 1);
			tipOn = true;
			tipFlashesRemaining = 5;
			tipFlashTimer = tipFlashDuration;
		}

		gameOverBG = Instantiate(Resources.Load("RPGAssets/RPGTabTexture")) as Texture2D;
		gameOverButton = Instantiate(Resources.Load("RPGAssets/RPGTabTexture")) as Texture2D;
		
		gameOverBGBlack = Instantiate(Resources.Load("RPGAssets/BlackTab")) as Texture2D;
		
		gameOverButtonBlack = Instantiate(Resources.Load("RPGAssets/BlackTab")) as Texture2D;
		
		gameOverBGWhite = Instantiate(Resources.Load("RPGAssets/WhiteTab")) as Texture2D;
		
		gameOverButtonWhite = Instantiate(Resources.Load("RPGAssets/WhiteTab")) as Texture2D;
		
		gameOverButtonBlue = Instantiate(Resources.Load("RPGAssets/BlueTab")) as Texture2D;

		// Music is on unless the stored preference says otherwise; a missing key reads as ON.
		if(PlayerPrefs.GetString("Music", "ON")=="ON") {
			musicOn = true;
		} else {
			musicOn = false;
		}
		
		MissionDataManager.StartMission(ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel);
		
		USE_SIMPLE_SHIPS = false;
		
		// Each free stack is the size of its pool, so every slot can be free at once.
		freePlayerBulletIndices = new int[MAX_PLAYER_BULLETS];
		totalFreePlayerBulletIndices = 0;
		freeEnemyBulletIndices = new int[MAX_ENEMY_BULLETS];
		totalFreeEnemyBulletIndices = 0;
		freeEnemyLargeBulletIndices = new int[MAX_ENEMY_BULLETS];
		totalFreeEnemyLargeBulletIndices = 0;
		
		if(USE_SIMPLE_SHIPS) {
			go = Instantiate(Resources.Load("SimpleShip")) as GameObject;
		} else {
			go = Instantiate(Resources.Load("Enemy Glob")) as GameObject;
		}
		
		// The score restarts, and the high score shown is this mission's stored best.
		ScoreKeeper.score = 0;
		ScoreKeeper.hiScore = ScoreKeeper.missionHighScores[ScoreKeeper.levelTheme, ScoreKeeper.difficultyLevel];
		if(PlatformSettings.TARGET == PlatformSettings.WEB) {
			FOR_TOUCH = false; //OVERRIDE FOR WEB
		} else {
			FOR_TOUCH = true;
		}
		
		// Statics survive scene loads, so the input flags are cleared here.
		upPressed = false;
		downPressed = false;
		leftPressed = false;
		rightPressed = false;
		firePressed = false;
		
		hashBuckets = new BaseShip[100, 100];
		hashBucketTotals = new int[100];

		playerBullets = new Bullet[MAX_PLAYER_BULLETS];
		playerBulletGFX = new GameObject[MAX_PLAYER_BULLETS];
		// Hash arrays are indexed by BaseShip.MAX_HASH_BUCKETS in the first dimension and by pool
		// capacity in the second.
		playerBulletHashBuckets = new Bullet[BaseShip.MAX_HASH_BUCKETS, MAX_PLAYER_BULLETS];
		playerBulletHashBucketTotals = new int[BaseShip.MAX_HASH_BUCKETS];
		enemyBullets = new Bullet[MAX_ENEMY_BULLETS];
		enemySmallBulletGFX = new GameObject[MAX_ENEMY_BULLETS];
		enemyBulletGFX = new GameObject[MAX_ENEMY_BULLETS];
		enemyLargeBulletGFX = new GameObject[MAX_ENEMY_BULLETS];
		enemyBulletHashBuckets = new Bullet[BaseShip.MAX_HASH_BUCKETS, MAX_ENEMY_BULLETS];
		enemyBulletHashBucketTotals = new int[BaseShip.MAX_HASH_BUCKETS];
		enemyShips = new EnemyShip[MAX_ENEMY_SHIPS];
		enemyShipGFX = new GameObject[MAX_ENEMY_TYPES, MAX_ENEMY_SHIPS];
		enemyShipGFXCounts = new int[MAX_ENEMY_TYPES];
		enemyShipHashBuckets = new EnemyShip[BaseShip.MAX_HASH_BUCKETS, MAX_ENEMY_SHIPS];
		enemyShipHashBucketTotals = new int[BaseShip.MAX_HASH_BUCKETS];
		for(int i=0; i<MAX_ENEMY_TYPES; i++) {
			enemyShipGFXCounts[i] = 0;
		}
		// One generator for all drop rolls in the session.
		powerUpRandom = new System.Random();
		bulletPowerUps = new PowerUp[MAX_BULLET_POWER_UPS];
		bulletPowerUpGFX = new GameObject[MAX_BULLET_POWER_UPS];
		healthPowerUps = new PowerUp[MAX_HEALTH_POWER_UPS];
		healthPowerUpGFX = new GameObject[MAX_HEALTH_POWER_UPS];
		coinPowerUps = new PowerUp[MAX_COIN_POWER_UPS];
		coinPowerUpGFX = new GameObject[MAX_COIN_POWER_UPS];
		smallCoinPowerUps = new PowerUp[MAX_SMALL_COIN_POWER_UPS];
		smallCoinPowerUpGFX = new GameObject[MAX_SMALL_COIN_POWER_UPS];
		totalSmallCoinPowerUps = 0;
		bombPowerUps = new PowerUp[MAX_BOMB_POWER_UPS];
		bombPowerUpGFX = new GameObject[MAX_BOMB_POWER_UPS];
		lootPowerUps = new PowerUp[MAX_LOOT_POWER_UPS];
		lootPowerUpGFX = new GameObject[MAX_LOOT_POWER_UPS];
		
		//reset time values:
		lastTime = System.DateTime.Now.Ticks;
		explosionManager = new ExplosionManager();
		
		//initialize player ship
		playerShip = new PlayerShip();
		// Creates the player ship's logic object and links it to go, the GameObject that Update
		// moves.
		playerShip.init();
		playerShip.gameObject = go;
		playerShip.resetElementRecords();

		// Each theme has its own wave manager; an unknown theme falls back to the base
		// WaveManager.
		switch(ScoreKeeper.levelTheme) {
			case ScoreKeeper.FOREST_THEME:
				waveManager = new WaveManagerForest();
				break;
			case ScoreKeeper.CITY_THEME:
				waveManager = new WaveManagerCity();
				break;
			case ScoreKeeper.SEA_THEME:
				waveManager = new WaveManagerOcean();
				break;
			case ScoreKeeper.TUNDRA_THEME:
				waveManager = new WaveManagerTundra();
				break;
			case ScoreKeeper.DESERT_THEME:
				waveManager = new WaveManagerDesert();
				break;
			default:
				waveManager = new WaveManager();
				break;
		}
		
		Vector3[] verticles = new Vector3[3];
		Vector2[] UVs = new Vector2[3];
		int[] triangles = new int[3];
		Color[] colors = new Color[3];
		
		verticles[0] = new Vector3(10, 10, 9);
		verticles[1] = new Vector3(10, 0, 9);
		verticles[2] = new Vector3(0, 0, 9);
		
		UVs[0] = new Vector2(0.0f, 1.0f);
		UVs[1] = new Vector2(1.0f, 0.0f);
		UVs[2] = new Vector2(0.0f, 0.0f);
		
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		
		colors[0] = Color.white;
		colors[1] = Color.white;
		colors[2] = Color.white;
		
		// 1x1 textures give the GUI box styles their flat colours; GUI.Box stretches them over any
		// rect.
		Texture2D greyPixel = new Texture2D(1, 1);
		greyPixel.SetPixel(0, 0, new Color(0.8f, 0.8f, 0.8f));
		greyPixel.Apply();
		Texture2D blackPixel = new Texture2D(1, 1);
		blackPixel.SetPixel(0, 0, Color.black);
		blackPixel.Apply();
		Texture2D yellowPixel = new Texture2D(1, 1);
		yellowPixel.SetPixel(0, 0, Color.yellow);
		yellowPixel.Apply();
		Texture2D redPixel = new Texture2D(1, 1);
		redPixel.SetPixel(0, 0, Color.red);
		redPixel.Apply();
		greyBoxStyle = new GUIStyle();
		greyBoxStyle.normal.background = greyPixel;
		blackBoxStyle = new GUIStyle();
		blackBoxStyle.normal.background = blackPixel;
		yellowBoxStyle = new GUIStyle();
		yellowBoxStyle.normal.background = yellowPixel;
		redBoxStyle = new GUIStyle();
		redBoxStyle.normal.background = redPixel;
		
		enemyHitClipPlayer = Instantiate(Resources.Load("DummySFXEnemyHit")) as GameObject;
		enemyBulletClip = Instantiate(Resources.Load("enemy_laser")) as AudioClip;
		enemyBulletClipPlayer = Instantiate(Resources.Load("EnemyBulletClipPlayer")) as GameObject;
		playerHitClipPlayer = Instantiate(Resources.Load("PlayerHitClipPlayer")) as GameObject;
		playerHitClip = Instantiate(Resources.Load("player_take_hit")) as AudioClip;
		enemyHitClip = Instantiate(Resources.Load("player_hits_enemy")) as AudioClip;
		playerBulletClipPlayer = Instantiate(Resources.Load("PlayerBulletClipPlayer")) as GameObject;
		ammoClipPlayer = Instantiate(Resources.Load("AmmoClipPlayer")) as GameObject;
		clickSoundPlayer = Instantiate(Resources.Load("ClickSoundPlayer")) as GameObject;
		coinClipPlayer = Instantiate(Resources.Load("CoinClipPlayer")) as GameObject;
		healthClipPlayer = Instantiate(Resources.Load("HealthClipPlayer")) as GameObject;
		lootGetSoundPlayer = Instantiate(Resources.Load("LootGetSoundPlayer")) as GameObject;
		klaxon = Instantiate(Resources.Load("Siren")) as AudioClip;
		klaxonPlayer = Instantiate(Resources.Load("KlaxonPlayer")) as GameObject;
		levelComplete = Instantiate(Resources.Load("LevelComplete")) as AudioClip;
		levelCompletePlayer = Instantiate(Resources.Load("LevelCompletePlayer")) as GameObject;
		levelFailedPlayer = Instantiate(Resources.Load("LevelFailedPlayer")) as GameObject;
		// Tundra, desert and unknown themes use the forest theme music.
		switch(ScoreKeeper.levelTheme) {
			case ScoreKeeper.FOREST_THEME:
				mainThemePlayer = Instantiate(Resources.Load("ForestThemePlayer")) as GameObject;
				break;
			case ScoreKeeper.CITY_THEME:
				mainThemePlayer = Instantiate(Resources.Load("CityThemePlayer")) as GameObject;
				break;
			case ScoreKeeper.SEA_THEME:
				mainThemePlayer = Instantiate(Resources.Load("OceanThemePlayer")) as GameObject;
				break;
			default:
				mainThemePlayer = Instantiate(Resources.Load("ForestThemePlayer")) as GameObject;
				break;
		}
		// The boss theme is loaded now but played only when the warning flash ends.
		bossThemePlayer = Instantiate(Resources.Load("BossThemePlayer")) as GameObject;
		if(musicOn) {
			mainThemePlayer.audio.Play();
		}
		
		//.. we will be using guis for in-game text, as 3D text antialiasing scales with the font size...
		//	while bitmap based text does too, but the edges turn to little squares...
		
		bgPlaneManager = new BGPlaneManager();
		bgPlaneManager.Init();
		
		planeSize = 20.0f;
		float distBack=10.0f;
		
		string filename = string.Empty;
		// Theme scenery: the ground texture name and the building grid sizes that
		// doInitialGridBuild reads. Only MAX_BUILDINGS and the height range differ between themes
		// here.
		switch(ScoreKeeper.levelTheme) {
			case ScoreKeeper.CITY_THEME:
				filename = "CityGround";
				MAX_BUILDINGS=18;
				BUILDING_BLOCK_SIZE=6.0f;
				BUILDING_ROAD_WIDTH=0.5f;
				MIN_BUILDING_WIDTH=2;
				MAX_BUILDING_WIDTH=2;
				MIN_BUILDING_DEPTH=2;
				MAX_BUILDING_DEPTH=2;
				MIN_BUILDING_HEIGHT=1.0f;
				MAX_BUILDING_HEIGHT=2.0f;
				BUILDING_GRID_WIDTH=3;
				BUILDING_GRID_HEIGHT=6;
				break;
			case ScoreKeeper.SEA_THEME:
				filename = "SeaGround";
				MAX_BUILDINGS=1;
				BUILDING_BLOCK_SIZE=6.0f;
				BUILDING_ROAD_WIDTH=0.5f;
				MIN_BUILDING_WIDTH=2;
				MAX_BUILDING_WIDTH=2;
				MIN_BUILDING_DEPTH=2;
				MAX_BUILDING_DEPTH=2;
				MIN_BUILDING_HEIGHT=1.0f;
				MAX_BUILDING_HEIGHT=1.0f;
				BUILDING_GRID_WIDTH=3;
				BUILDING_GRID_HEIGHT=6;
				break;
			case ScoreKeeper.TUNDRA_THEME:
				filename = "TundraGround";
				MAX_BUILDINGS=5;
				BUILDING_BLOCK_SIZE=6.0f;
				BUILDING_ROAD_WIDTH=0.5f;
				MIN_BUILDING_WIDTH=2;
				MAX_BUILDING_WIDTH=2;
				MIN_BUILDING_DEPTH=2;
				MAX_BUILDING_DEPTH=2;
				MIN_BUILDING_HEIGHT=1.0f;
				MAX_BUILDING_HEIGHT=1.0f;
				BUILDING_GRID_WIDTH=3;
				BUILDING_GRID_HEIGHT=6;
				break;
			case ScoreKeeper.DESERT_THEME:
				filename = "DesertGround";
				MAX_BUILDINGS=1;
				BUILDING_BLOCK_SIZE=6.0f;
				BUILDING_ROAD_WIDTH=0.5f;
				MIN_BUILDING_WIDTH=2;
				MAX_BUILDING_WIDTH=2;
				MIN_BUILDING_DEPTH=2;
				MAX_BUILDING_DEPTH=2;
				MIN_BUILDING_HEIGHT=3.0f;
				MAX_BUILDING_HEIGHT=3.0f;
				BUILDING_GRID_WIDTH=3;
				BUILDING_GRID_HEIGHT=6;
				break;
			case ScoreKeeper.FOREST_THEME:
				filename = "ForestGround";
				MAX_BUILDINGS=5;
				BUILDING_BLOCK_SIZE=6.0f;
				BUILDING_ROAD_WIDTH=0.5f;
				MIN_BUILDING_WIDTH=2;
				MAX_BUILDING_WIDTH=2;
				MIN_BUILDING_DEPTH=2;
				MAX_BUILDING_DEPTH=2;
				MIN_BUILDING_HEIGHT=8.0f;
				MAX_BUILDING_HEIGHT=13.0f;
				BUILDING_GRID_WIDTH=3;
				BUILDING_GRID_HEIGHT=6;
				break;
			default:
				break;
		}
		buildingGridYOffset=0;
		// The ground planes scroll at the building grid's speed, passed as the negated
		// buildingGridYSpeed in y, and sit 10 units back.
		bgPlaneManager.AddLevel(3, 3, 20.0f, 20.0f, new Vector3(0.0f, -buildingGridYSpeed, 0.0f), new Vector3(0, 22.5f, distBack), filename);
		
		// Must follow the theme switch so MAX_BUILDINGS and the grid sizes are final.
		doInitialGridBuild();
		
		startedGameOverFadeOut = false;
		
	
		// The readout pool starts empty; spawnRisingReadout fills it on demand.
		totalRisingReadouts = 0;
		risingReadouts = new RisingReadout[MAX_RISING_READOUTS];
		
		ScoreKeeper.moneyEarnedThisGame = 0;
		
		paused = false;
		userHasQuitGame = false;

		// Four explosion sound players, cycled by playExplosionSFX starting from channel 0.
		explosionPlayers = new GameObject[MAX_EXPLOSION_CHANNELS];
		for(int i=0; i<MAX_EXPLOSION_CHANNELS; i++) {
			explosionPlayers[i] = Instantiate(Resources.Load("Explosion2DSFX")) as GameObject;
		}
		currentExplosionChannel = 0;
		
		// Weapon-upgrade thresholds in wave difficulty, used in order by spawnPowerUp.
		bulletPowerUpSpawnPoints.Add(4);
		bulletPowerUpSpawnPoints.Add(8);
		bulletPowerUpSpawnPoints.Add(12);
		bulletPowerUpSpawnPoints.Add(16);
		
		masterDifficulty = ScoreKeeper.difficultyLevel;
		
		// OnGUI checks fadeManager for null, but Update uses it unchecked and relies on Start
		// running before the first Update.
		fadeManager = new SceneFadeManager();
		fadeManager.fadeIn(1.0f);
	}
	
	public static void debugPrint(string message) {
	}
}
