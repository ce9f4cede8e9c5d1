/*
 * Exercises WeaponBasic projectiles directly. The Shot helper spawns the first entry of
 * GameControl.WeaponList at a point, with a set velocity and the player as owner, skipping
 * charging and reloading. Each test then switches on one behaviour field and runs frames. A tank
 * falling from 500 to 440 health marks one 60-damage blast; other values trace bounces, splits,
 * damage over time and armour. Comparing a shot with == null uses Unity's destroyed-object
 * equality, so it reads true once the projectile is gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Scene
{
	/// <summary>
	/// Setting parentTank marks the player as the shooter, which the friendly-fire and split tests
	/// check.
	/// </summary>
	WeaponBasic Shot(Vector3 at, Vector3 velocity)
	{
		WeaponBasic shot = Object.Instantiate(GameControl.WeaponList[0], at, Quaternion.identity).GetComponent<WeaponBasic>();
		shot.parentTank = player.gameObject;
		shot.GetComponent<Rigidbody>().velocity = velocity;
		return shot;
	}

	[Fact]
	public void TheShotExplodesOnAnEnemyAndDamagesItOnce()
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 30));
		Reload();
		Fire(70);
		WeaponBasic shell = Assert.Single(All<WeaponBasic>());
		Engine.Run(30);

		Assert.Equal(440, enemy.healthCurrent);
		// hitList holds the enemy's instance id exactly once, so the blast counted it a single
		// time.
		Assert.Equal(new[] { enemy.transform.GetInstanceID() }, shell.hitList);
		Assert.True(shell == null);
	}

	[Fact]
	public void TheBlastSparesFriendsUnlessFriendlyFireButNotTheShooter()
	{
		Initialization friend = Tank(new Vector3(4, 0.5f, 0), true);
		// The shell lands between the player and the friend at x 4. With friendly fire off, only
		// the shooter loses 60.
		Shot(new Vector3(2, 1, 0), Vector3.down * 10);
		Engine.Run(10);
		Assert.Equal((440, 500), (player.healthCurrent, friend.healthCurrent));

		// With friendlyFire on, the friend also takes 60, and the player loses a second 60, down
		// to 380.
		GameControl.friendlyFire = true;
		Shot(new Vector3(2, 1, 0), Vector3.down * 10);
		Engine.Run(10);
		Assert.Equal((380, 440), (player.healthCurrent, friend.healthCurrent));
	}

	[Fact]
	public void ABounceCountsDownAndAddsDamageBeforeTheExplosion()
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 10));
		WeaponBasic shot = Shot(new Vector3(0, 0.6f, 7), Vector3.forward * 30);
		(shot.onHitBounce, shot.bounceNumber, shot.bounceDamageBoost) = (true, 1, 5);
		Engine.Run(8);
		Assert.Equal((65, 0, false, 500), (shot.damage, shot.bounceNumber, shot.onHitBounce, enemy.healthCurrent));

		Engine.Run(40);
		// The next impact explodes for the boosted 65, leaving 500 - 65 = 435.
		Assert.Equal(435, enemy.healthCurrent);
	}

	[Theory]
	[InlineData(nameof(WeaponBasic.onExplodeSplit), 4)]
	[InlineData(nameof(WeaponBasic.apexSplit), 4)]
	[InlineData(nameof(WeaponBasic.apexShoot), 3)]
	[InlineData(nameof(WeaponBasic.onHitSplit), 4)]
	public void SplitsSpawnTheirProjectilesForTheShooter(string behaviour, int projectiles)
	{
		WeaponBasic shot = Shot(new Vector3(0, 1, 10), new Vector3(0, 5, 10));
		typeof(WeaponBasic).GetField(behaviour).SetValue(shot, true);
		(shot.splitNumber, shot.apexShootSplitCount) = (3, 3);
		if (behaviour == nameof(WeaponBasic.onHitSplit)) (shot.onHitBounce, shot.bounceNumber) = (true, 1);
		shot.splitObjects.Add(GameControl.WeaponList[0]);
		shot.apexShootSplitObjects.Add(GameControl.WeaponList[0]);
		// Frames run until a second projectile exists, so the counts describe the first split.
		// Every projectile must carry the player as parentTank.
		RunUntil(() => All<WeaponBasic>().Length > 1);

		Assert.Equal(projectiles, All<WeaponBasic>().Length);
		Assert.All(All<WeaponBasic>(), w => Assert.Equal(player.gameObject, w.parentTank));
	}

	/// <summary>
	/// With onHitSplit and 3 splits the enemy ends at 260, which is 500 less four times 60: the
	/// shell plus three split shells. With onExplodeSplit and 0 splits, one blast leaves 440.
	/// </summary>
	[Theory]
	[InlineData(nameof(WeaponBasic.onHitSplit), 3, 260)]
	[InlineData(nameof(WeaponBasic.onExplodeSplit), 0, 440)]
	public void ASplitShotThatExplodesWithoutBouncingSplitsAndGoes(string behaviour, int split, int health)
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 10));
		WeaponBasic shot = Shot(new Vector3(0, 0.6f, 7), Vector3.forward * 30);
		typeof(WeaponBasic).GetField(behaviour).SetValue(shot, true);
		shot.splitNumber = split;
		shot.splitObjects.Add(GameControl.WeaponList[0]);
		Engine.Run(30);
		Assert.True(shot == null);
		Assert.Equal(health, enemy.healthCurrent);
	}

	[Fact]
	public void AShotExplodesOnBounceWhenSetAndOnceNoBouncesAreLeft()
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 10)), other = Tank(new Vector3(10, 0.5f, 10));
		WeaponBasic shot = Shot(new Vector3(0, 0.6f, 7), Vector3.forward * 30), spent = Shot(new Vector3(10, 0.6f, 7), Vector3.forward * 30);
		(shot.onHitBounce, shot.explodeOnBounce, shot.bounceNumber, shot.bounceDamageBoost) = (true, true, 1, 5);
		(spent.onHitBounce, spent.bounceNumber) = (true, 0);
		// shot explodes on its bounce, and spent, with no bounces left, explodes outright. Each
		// enemy loses 60, yet shot survives its bounce.
		Engine.Run(8);
		Assert.Equal((440, 440), (enemy.healthCurrent, other.healthCurrent));
		Assert.False(shot == null);
		Engine.Run(5);
		// After its bounce the shot carries the boosted 65 damage and has no bounces left.
		Assert.Equal((0, 65), (shot.bounceNumber, shot.damage));
		RunUntil(() => shot == null);
		Assert.True(shot == null);
	}

	[Fact]
	public void AtTheApexTheShotStopsOrExplodes()
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 12));
		WeaponBasic stop = Shot(new Vector3(-20, 1, 0), new Vector3(10, 5, 0));
		stop.apexStop = true;
		// This shot rises straight up 2 units from the enemy, so only a blast at its apex can
		// reach it.
		Shot(new Vector3(0, 1, 10), new Vector3(0, 2, 0)).apexExplode = true;
		Engine.Run(40);

		// apexStop zeroes the horizontal velocity at the top of the arc, leaving the shot's x
		// inside the asserted band.
		Assert.Equal(0, stop.GetComponent<Rigidbody>().velocity.x);
		Assert.InRange(stop.transform.position.x, -16.5f, -15);
		Assert.Equal(440, enemy.healthCurrent);
	}

	[Fact]
	public void AStickyShotSticksToWhatItHitsOrOnlyToTanks()
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 10));
		WeaponBasic any = Shot(new Vector3(-10, 1, 0), Vector3.down * 10), tanksOnly = Shot(new Vector3(10, 1, 0), Vector3.down * 10), onTank = Shot(new Vector3(0, 0.5f, 7), Vector3.forward * 30);
		foreach (WeaponBasic shot in new[] { any, tanksOnly, onTank }) (shot.onHitBounce, shot.bounceNumber) = (true, 1);
		(any.onHitStick, tanksOnly.onlyStickTonk, onTank.onlyStickTonk) = (true, true, true);
		// any sticks to the terrain and loses its Rigidbody. tanksOnly also lands on terrain but
		// may stick only to tanks, so it keeps its Rigidbody and has no parent. onTank becomes a
		// child of the enemy.
		Engine.Run(10);

		Assert.Equal(("Terrain", null), (any.transform.parent.name, any.GetComponent<Rigidbody>()));
		Assert.Null(tanksOnly.transform.parent);
		Assert.NotNull(tanksOnly.GetComponent<Rigidbody>());
		Assert.Equal(enemy.transform, onTank.transform.parent);
	}

	[Theory]
	[InlineData("launch", true)]
	[InlineData("launch", false)]
	[InlineData("hit", true)]
	[InlineData("stick", true)]
	public void ALifetimeEndsTheShotByExplodingOrVanishing(string start, bool explode)
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 3));
		WeaponBasic shot = Shot(new Vector3(0, 0.5f, 0.5f), Vector3.forward * 20);
		(shot.onHitBounce, shot.bounceNumber, shot.onHitStick, shot.lifeTime, shot.explodeOnExpire) = (true, 5, true, 1, explode);
		(shot.startLifeTimeOnHit, shot.startLifeTimeOnStick) = (start == "hit", start == "stick");
		// After 65 frames, a lifetime started at launch has run out, while one started on hit or
		// stick is still running. Five bounces and sticking keep the impact itself from exploding.
		Engine.Run(65);
		Assert.Equal(start != "launch", shot != null);

		Engine.Run(30);
		Assert.True(shot == null);
		// explodeOnExpire decides the damage: an expiring explosion costs 60, and vanishing costs
		// nothing.
		Assert.Equal(explode ? 440 : 500, enemy.healthCurrent);
	}

	[Fact]
	public void AProximityShotExplodesOnceNearEnemiesWithoutTouchingThem()
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 10)), other = Tank(new Vector3(4, 0.5f, 10));
		// The shot passes 2.5 up, midway between two enemies 4 apart, and touches neither.
		// Proximity triggers one blast that hits both for 60.
		WeaponBasic shot = Shot(new Vector3(2, 2.5f, 0), Vector3.forward * 20);
		shot.proximityExplode = true;
		RunUntil(() => enemy.healthCurrent < 500);
		Engine.Run(1);
		Assert.Equal((440, 440), (enemy.healthCurrent, other.healthCurrent));
		Assert.Single(shot.transform.Cast<Transform>());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheBlastTeleportsItsTarget(bool onlyUp)
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 10));
		WeaponBasic shot = Shot(new Vector3(0, 0.5f, 7), Vector3.forward * 30);
		(shot.teleportHit, shot.teleportSpecific, shot.teleportDistance, shot.teleportYMinimum, shot.teleportYMaximum) = (true, onlyUp, 4, 5, 6);
		RunUntil(() => enemy.healthCurrent < 500);

		Vector3 moved = enemy.transform.position - new Vector3(0, 0.5f, 10);
		// With teleportSpecific set, only y changes, by 5 to 6 (the lower bound is relaxed to
		// 4.9). Otherwise the offset stays within a few units in any direction but is never zero.
		if (onlyUp) Assert.Equal((0, 0), (moved.x, moved.z));
		Assert.InRange(moved.y, onlyUp ? 4.9f : -4, onlyUp ? 6 : 4);
		Assert.InRange(moved.magnitude, 0.01f, 7);
	}

	[Fact]
	public void AShockReachesTheNearestOtherEnemiesUpToItsLimit()
	{
		Initialization hit = Tank(new Vector3(0, 0.5f, 10)), near = Tank(new Vector3(6, 0.5f, 10)), far = Tank(new Vector3(-9, 0.5f, 10));
		WeaponBasic shot = Shot(new Vector3(0, 0.5f, 7), Vector3.forward * 30);
		(shot.hitsNearby, shot.nearbyDistance, shot.nearbyLimit) = (true, 20, 1);
		// With a range of 20 and a limit of 1, the shock jumps from the hit tank to the nearer one
		// at 6 units, not the one at 9. The limit counts down to 0.
		Engine.Run(20);
		Assert.Equal((440, 440, 500, 0), (hit.healthCurrent, near.healthCurrent, far.healthCurrent, shot.nearbyLimit));
	}

	[Fact]
	public void TheHitCanDebuffDamageOverTimeIgnoreArmourAndBringTheShooter()
	{
		Initialization debuffed = Tank(new Vector3(-10, 0.5f, 10)), burning = Tank(new Vector3(0, 0.5f, 10)), armoured = Tank(new Vector3(10, 0.5f, 10));
		armoured.armorBlock = 0.5f;
		WeaponBasic debuff = Shot(new Vector3(-10, 0.5f, 7), Vector3.forward * 30), dot = Shot(new Vector3(0, 0.5f, 7), Vector3.forward * 30), pierce = Shot(new Vector3(10, 0.5f, 7), Vector3.forward * 30);
		(debuff.inflictDebuff, debuff.debuff, debuff.debuffStrength, debuff.debuffDuration) = (true, GameControl.Debuffs.Stun, 2, 0.5f);
		(dot.damageOverTime, dot.DOTHits, dot.DOTDamage, dot.DOTDelay) = (true, 3, 10, 0.2f);
		(pierce.ignoresArmor, pierce.teleportSelfToHit) = (true, true);
		// The burning tank ends at 470, which is 500 - 3 × 10, so its impact adds no 60 here.
		// ignoresArmor lets the full 60 through despite armorBlock 0.5 and leaves armor at 100.
		// teleportSelfToHit moves the player to the hit near x 10.
		Engine.Run(10);

		Assert.Contains("Applied Stun at 2 strength for 0.5 seconds.", Debug.logs);
		Assert.Equal(490, burning.healthCurrent);
		Assert.Equal((440, 100), (armoured.healthCurrent, armoured.armor));
		Assert.Equal(10, player.transform.position.x, 0);
		Engine.Run(40);
		Assert.Equal(470, burning.healthCurrent);
		// Once the damage over time ends, its tracker child is gone from the tank.
		Assert.DoesNotContain(burning.transform.Cast<Transform>(), t => t.GetComponent<DamageOverTimeTracker>() != null);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(20)]
	public void AShotWithoutYHitsTheEnemyBelowIt(float speed)
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 10));
		WeaponBasic shot = Shot(new Vector3(0, 6, 0), Vector3.forward * 20);
		(shot.hitWithoutYAxis, shot.hitWithoutYSpeed) = (true, speed);
		// At either hitWithoutYSpeed, the shot starting 6 units up reaches the enemy at z 10 and
		// deals its 60.
		Engine.Run(60);
		Assert.Equal(440, enemy.healthCurrent);
	}

	[Fact]
	public void TrackingTurnsTheShotToTheNearestEnemyInRange()
	{
		Initialization near = Tank(new Vector3(10, 0.5f, 10)), far = Tank(new Vector3(-20, 0.5f, 10));
		WeaponBasic shot = Shot(new Vector3(0, 3, 3), Vector3.zero);
		(shot.tracking, shot.trackingRange, shot.accelerates) = (true, 30, 3);
		// Both enemies lie inside the range of 30. The shot starts at rest and turns to the nearer
		// one at x 10.
		Engine.Run(90);
		Assert.Equal((440, 500), (near.healthCurrent, far.healthCurrent));
	}

	[Fact]
	public void AGuidedShotFliesWhereThePlayerAims()
	{
		Initialization enemy = Tank(new Vector3(10, 0.5f, 20));
		// Pointing the aim camera at the enemy is what steers the guided shot onto it.
		player.cameraAim.transform.LookAt(enemy.transform);
		WeaponBasic shot = Shot(new Vector3(0, 3, 3), Vector3.forward * 10);
		(shot.guided, shot.accelerates) = (true, 3);
		Engine.Run(90);
		Assert.Equal(440, enemy.healthCurrent);
	}

	[Fact]
	public void GravityAccelerationAndIgnoringTheGroundShapeTheFlight()
	{
		WeaponBasic heavy = Shot(new Vector3(-20, 80, 0), Vector3.zero), rocket = Shot(new Vector3(20, 80, 0), Vector3.forward * 10), ghost = Shot(new Vector3(0, 1, 20), Vector3.down * 20);
		(heavy.gravityModifier, rocket.accelerates, ghost.ignoresGround) = (2, 1, true);
		// After 60 frames, doubled gravity gives a fall speed near 21.6. Acceleration 1 raises the
		// rocket from 10 to between 60 and 71. The ground-ignoring shot falls through the terrain
		// without exploding.
		Engine.Run(60);

		Assert.Equal(-21.6f, heavy.GetComponent<Rigidbody>().velocity.y, 0);
		Assert.InRange(rocket.GetComponent<Rigidbody>().velocity.z, 60, 71);
		Assert.True(ghost.transform.position.y < -10 && !ghost.exploded);
		Engine.Run(200);
		// The ground-ignoring shot is still removed later, here within 200 more frames.
		Assert.True(ghost == null);
	}
}
