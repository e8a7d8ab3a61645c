/*
 * Tests level logic apart from the frame loop. Wave managers are built directly and stepped with
 * Advance, while paths, path sets, bullets, ships and power-ups are created one at a time and
 * updated with chosen tick counts. The constructor loads the test scene after the warning scene so
 * that a Main exists. Advance sets Main's warning and message flags, and the stage test reads
 * Main's masterDifficulty and the message it draws.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules the level rests on: wave order, paths and their bullets, ship health, aiming, hit boxes and hashes.
public class LevelRulesTests : GameTest
{
	readonly Main main;

	public LevelRulesTests()
	{
		Load("warning scene");
		ScoreKeeper.levelTheme = ScoreKeeper.FOREST_THEME;
		Load("test scene");
		main = Engine.Find<Main>();
	}

	// ends the current wave (its ships gone, a warning or message over) and lets the manager choose the next
	string Advance(WaveManager waves)
	{
		// totalPathSets 0 stands as the wave's ships being gone; the two Main flags keep the
		// manager from waiting on a warning or a message.
		Set(Get(waves, "thisWave"), "totalPathSets", 0);
		main.warningFinished = true;
		main.interLevelMessageFinished = true;
		waves.update(1000);
		return Get(waves, "thisWave").GetType().Name;
	}

	[Theory]
	[InlineData(typeof(WaveManagerForest), "WaveForestBoss")]
	[InlineData(typeof(WaveManagerCity), "WaveCityBoss")]
	[InlineData(typeof(WaveManagerOcean), "WaveOceanBoss")]
	public void WarningThenBossThenTheStageMessageThenTheNextStage(Type manager, string boss)
	{
		WaveManager waves = (WaveManager)Activator.CreateInstance(manager);
		Set(waves, "difficulty", 19);
		// From 19, one step gives a full wave at 20, and the next gives a plain Wave at 21 that
		// clears warningFinished for the boss warning.
		Assert.NotEqual("Wave", Advance(waves));
		Assert.Equal("Wave", Advance(waves));
		Assert.Equal(21, waves.Difficulty);
		Assert.False(main.warningFinished);
		Assert.Equal(boss, Advance(waves));
		// The boss is followed by a plain Wave at 23 that draws the stage message. After it, the
		// manager starts again at WaveBasic with difficulty 0, and masterDifficulty rises to 1.
		Assert.Equal("Wave", Advance(waves));
		Assert.Equal(23, waves.Difficulty);
		Engine.Frame();
		Assert.True(Drawn("STAGE 1 COMPLETE!"));
		Assert.Equal("WaveBasic", Advance(waves));
		Assert.Equal(0, waves.Difficulty);
		Assert.Equal(1, main.masterDifficulty);
	}

	[Theory]
	[InlineData(0, 21)]
	[InlineData(1, 15)]
	[InlineData(2, 10)]
	[InlineData(4, 0)]
	public void HigherZonesRepeatWavesOnceBeforeTheBoss(int zone, int repeatFrom)
	{
		ScoreKeeper.difficultyLevel = zone;
		WaveManager waves = new WaveManagerForest();
		Set(waves, "difficulty", 20);
		Advance(waves);
		// On the first pass from 20, zone 0 goes on to 21, while zones 1, 2 and 4 go back to 15,
		// 10 and 0. On the second pass from 20 every zone goes on to 21, so each repeat happens
		// only once.
		Assert.Equal(repeatFrom, waves.Difficulty);
		Set(waves, "difficulty", 20);
		Advance(waves);
		Assert.Equal(21, waves.Difficulty);
	}

	[Fact]
	public void PathsMoveOnTimeAfterTheirDelayAndReleaseBullets()
	{
		EnemyPath path = new EnemyPath();
		path.init(0f, 300f, 100f, 100f, 1f, 0.5f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		path.update(4000000);
		// After 4,000,000 ticks the path has not moved at all.
		Assert.Equal(0f, path.x);
		path.update(2000000); // the delay is over
		Assert.Equal(0f, path.x);
		path.update(1500000);
		// 1,500,000 ticks after the delay, x has moved from 0 to 15 and y from 300 to 270. After a
		// further 8,500,000 ticks x reaches 100, and residualTime reads 1.
		Assert.Equal(15f, path.x, 3);
		Assert.Equal(270f, path.y, 3);
		path.update(8500000);
		Assert.Equal(100f, path.x);
		Assert.Equal(1f, path.residualTime);

		EnemyPath shooter = new EnemyPath();
		shooter.init(0f, 300f, 0f, 0f, 3f, 0f, EnemyPath.STRAIGHT, EnemyPath.X_AXIS);
		shooter.addStandardCustomBullet(0.2f, (float)Math.PI);
		shooter.addStandardCustomBullet(0.3f, 0f);
		// The bullets are released in the order they were added: π at 2,500,000 ticks and 0 at
		// 3,500,000. The count stays at 1, so only the newly released bullet is pending.
		shooter.update(1000000);
		Assert.False(shooter.bulletReleasePending);
		shooter.update(1500000);
		Assert.True(shooter.bulletReleasePending);
		Assert.Equal(1, shooter.numBulletsPending);
		Assert.Equal((float)Math.PI, shooter.pendingBulletInstructions[0].direction);
		shooter.update(1000000);
		Assert.Equal(1, shooter.numBulletsPending);
		Assert.Equal(0f, shooter.pendingBulletInstructions[0].direction);
	}

	[Theory]
	[InlineData(0, 5, 30, 500, 15000000)]
	[InlineData(2, 7, 70, 1000, 11000000)]
	[InlineData(4, 9, 90, 1500, 10000000)]
	public void ShipHealthAndFireRateFollowTheZone(int zone, int plain, int tough, int boss, float fireTicks)
	{
		ScoreKeeper.difficultyLevel = zone;
		EnemyPathSet set = new EnemyPathSet();
		set.init(0);
		// In zones 0, 2 and 4, a plain ship has 5, 7 or 9 health, a type-1 ship 30, 70 or 90, and
		// the type-4 boss 500, 1000 or 1500. Ships fire at intervals of 15,000,000, 11,000,000 or
		// 10,000,000 ticks.
		Assert.Equal(plain, set.ship.maxHealth);
		Assert.Equal(fireTicks, set.ship.timeBetweenBullets);
		set = new EnemyPathSet();
		set.healthOverride = 0;
		set.init(1);
		Assert.Equal(tough, set.ship.health);
		set = new EnemyPathSet();
		set.init(4);
		Assert.Equal(boss, set.ship.health);
		Assert.True(set.ship.getBossStatus());
	}

	[Fact]
	public void ASideToSideShipCrossesOnceAndIsGone()
	{
		Wave wave = new WaveSideToSide();
		wave.setupByDifficulty(0, 0, 1, 0);
		wave.pathSets[0].update(30000000); // the whole 3 s pass
		// After one pass, the path set is no longer alive.
		Assert.False(wave.pathSets[0].alive);
	}

	[Fact]
	public void AimedBulletsHeadForTheirTarget()
	{
		Bullet bullet = new Bullet();
		bullet.init();
		// The bullet sits at 200, 150. Directions are in radians measured anticlockwise from the
		// +x axis, in the range 0 to 2π, so a target below and to the right gives 7π/4 rather than
		// -π/4.
		bullet.setTarget(300, 250);
		Assert.Equal(Math.PI / 4, bullet.direction, 5);
		bullet.setTarget(300, 150);
		Assert.Equal(0f, bullet.direction);
		bullet.setTarget(300, 50);
		Assert.Equal(Math.PI * 7 / 4, bullet.direction, 5);
		bullet.setTarget(200, 0);
		Assert.Equal(Math.PI * 1.5, bullet.direction, 5);
		bullet.setTarget(100, 50);
		Assert.Equal(Math.PI * 5 / 4, bullet.direction, 5);
		// The third argument is added to the aimed angle: π + 0.5.
		bullet.setTarget(0, 150, 0.5f);
		Assert.Equal(Math.PI + 0.5, bullet.direction, 5);
		bullet.setTarget(100, 250);
		Assert.Equal(Math.PI * 3 / 4, bullet.direction, 5);
		bullet.setTarget(200, 300);
		Assert.Equal(Math.PI / 2, bullet.direction, 5);
		bullet.updatePosition(100000);
		// Aimed straight up at π/2, the bullet moves one unit in 100,000 ticks, from y 150 to 151.
		Assert.Equal(151f, bullet.y, 3);
		bullet.y = -11;
		// A y of -11 is past the edge, so even a zero-tick update sets health to 0.
		bullet.updatePosition(0);
		Assert.Equal(0, bullet.health);
	}

	[Fact]
	public void HitBoxesOverlapAndHashIntoTheGrid()
	{
		Bullet a = new Bullet(), b = new Bullet();
		a.init();
		b.init();
		a.x = 40;
		a.y = 40;
		b.x = 49;
		b.y = 31;
		// The boxes overlap when they are 9 apart on each axis but not when they are 11 apart on
		// one of them.
		Assert.True(a.hitTest(b));
		b.x = 51;
		Assert.False(a.hitTest(b));
		b.x = 40;
		b.y = 51;
		Assert.False(b.hitTest(a));
		a.updateHashes();
		// The corners of a box at 40, 40 fall in buckets 0, 1, 10 and 11, so each row of the grid
		// is 10 buckets wide.
		Assert.Equal(new[] { 0, 1, 10, 11 }, new[] { a.bottomLeftHash, a.bottomRightHash, a.topLeftHash, a.topRightHash });
		a.x = -30;
		a.y = -30;
		a.updateHashes();
		// Positions off the grid are clamped: negative ones to bucket 0, large ones to the last
		// bucket.
		Assert.Equal(0, a.bottomLeftHash);
		a.x = 1000;
		a.y = 1000;
		a.updateHashes();
		Assert.Equal(BaseShip.MAX_HASH_BUCKETS - 1, a.topRightHash);
	}

	[Fact]
	public void AShipCountsEachBulletOnceAFrame()
	{
		EnemyShip ship = new EnemyShip();
		ship.init();
		ship.setInitialHealth(5);
		Bullet bullet = new Bullet();
		bullet.init();
		ship.takeHit(bullet);
		// The same bullet twice in one frame counts as one hit, while a null hit always counts.
		ship.takeHit(bullet);
		Assert.Equal(4, ship.health);
		ship.takeHit(null);
		Assert.Equal(3, ship.health);
		ship.updateHashes(); // a new frame
		ship.takeHit(bullet);
		Assert.Equal(2, ship.health);
		ship.startBossDying();
		// Once the boss has started dying, hits are ignored.
		ship.takeHit(null);
		Assert.Equal(2, ship.health);
	}

	[Fact]
	public void PowerUpsDriftDownAndGoOffTheBottom()
	{
		PowerUp powerUp = new PowerUp();
		powerUp.init();
		powerUp.x = 100;
		powerUp.y = 100;
		powerUp.updatePosition(10000000);
		Assert.Equal(100f, powerUp.x, 3);
		// The power-up falls 50 units in 10,000,000 ticks. After 20,000,000 more it would be 50
		// below the bottom, so its health drops to 0.
		Assert.Equal(50f, powerUp.y, 3);
		Assert.Equal(1, powerUp.health);
		powerUp.updatePosition(20000000);
		Assert.Equal(0, powerUp.health);
	}
}
