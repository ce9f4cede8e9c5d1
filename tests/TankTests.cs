/*
 * Checks how tanks are set up. ApplyControls writes key bindings to PlayerPrefs, and a new
 * GameControl then holds them. Spawned enemies get enemy colours, no cameras, and randomized parts
 * and positions, while the FiringRange prefab stays a player tank. Initialization turns the chosen
 * part enums into stats and a trimmed part hierarchy, and it mounts the barrel on the turret or,
 * with no turret, on the hull.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TankTests : Scene
{
	[Fact]
	public void ApplyControlsSavesTheBindingsThatTheNextStartReads()
	{
		GameControl.gc.forward = KeyCode.UpArrow;
		GameControl.gc.inventory = KeyCode.Tab;
		// Only forward and inventory were changed, so backward is expected to come back as its
		// default S.
		GameControl.ApplyControls();

		GameControl next = new GameObject().AddComponent<GameControl>();
		Assert.Equal("UpArrow", PlayerPrefs.GetString("forwardKey"));
		Assert.Equal(new[] { KeyCode.UpArrow, KeyCode.S, KeyCode.Tab }, new[] { next.forward, next.backward, next.inventory });
	}

	[Fact]
	public void SpawnTonkMakesARedEnemyWithRandomPartsAndLeavesThePrefabAlone()
	{
		// Six spawns give enough samples for random parts and positions to differ. One frame runs
		// before any check.
		Initialization[] enemies = Enumerable.Range(1, 6).Select(Spawn).ToArray();
		Engine.Run(1);

		Initialization enemy = enemies[0];
		Assert.False(enemy.isPlayer || enemy.isFriendly);
		Assert.Equal("Tonk", enemy.name);
		Assert.Equal("redLight", enemy.GetComponent<Renderer>().material.name);
		Assert.True(enemy.cameraThirdPerson == null && enemy.cameraAim == null);
		Assert.False(enemy.healthHUD.activeSelf || enemy.reloadBar.activeSelf);
		Assert.True(enemies.Select(e => (e.tracks, e.girders, e.armorLevel, e.turret, e.barrel)).Distinct().Count() > 3);
		Assert.True(enemies.Select(e => e.transform.position.x).Distinct().Count() > 3);
		// The prefab must still be a player tank with its aim camera, so spawning changes only the
		// copies.
		Assert.True(FiringRange.Tonk.GetComponent<Initialization>().isPlayer);
		Assert.NotNull(FiringRange.Tonk.transform.Find("Camera - Aim"));
	}

	[Fact]
	public void StartKeepsTheChosenPartsAndTakesTheirStats()
	{
		Initialization tank = Object.Instantiate(FiringRange.Tonk).GetComponent<Initialization>();
		(tank.tracks, tank.girders, tank.armorLevel, tank.turret, tank.barrel) = (Initialization.TrackParts.metal, Initialization.GirderParts.sideSkirts, Initialization.ArmorParts.heavy, Initialization.TurretParts.closed, Initialization.BarrelParts.smooth);
		Engine.Run(1);

		// Health starts full at healthMax. The float stats below are rounded to three decimals so
		// small float error in their derivation cannot fail the comparison.
		Assert.Equal((650, 650, 15f, 90f, 30f, 1810), (tank.healthMax, tank.healthCurrent, tank.accuracy, tank.turretRotationRate, tank.turnRate, tank.totalMass));
		Assert.Equal(new[] { 0.4f, 1.1f, 5.5f, 220f, 16.5f }, new[] { tank.armorBlock, tank.damageMod, tank.reloadSpeed, tank.acceleration, tank.maxSpeed }.Select(v => Mathf.Round(v * 1000) / 1000));
		Assert.Equal(34, tank.partList.Count);
		// Parts that were not chosen are gone from the hierarchy. Inside the heavy armour, only
		// the short top piece remains, not the full one.
		foreach (string gone in new[] { "Wheels - Bare", "Turret - Open", "Turret - None", "Barrel - Suppressed" }) Assert.Null(tank.transform.Find(gone));
		Assert.Null(tank.transform.Find("Armor - Heavy").Find("Armor - Top Full"));
		Assert.NotNull(tank.transform.Find("Armor - Heavy").Find("Armor - Top F"));
		// With a turret the chain runs turret, barrel, muzzle, and the barrel is told that a
		// turret exists.
		Assert.Equal(tank.turretObject.transform, tank.barrelObject.transform.parent);
		Assert.Equal(tank.barrelObject.transform, tank.muzzle.transform.parent);
		Assert.NotNull(tank.turretObject.GetComponent<TurretRotation>());
		Assert.True(tank.barrelObject.GetComponent<BarrelRotation>().isThereTurret);
		Assert.NotNull(tank.GetComponent<Shooting>());
		Assert.Equal("blueMid", tank.turretObject.GetComponent<Renderer>().material.name);
		Assert.False(tank.cameraAim.activeSelf);
	}

	[Fact]
	public void StartWithoutTurretPutsTheBarrelOnTheHull()
	{
		Initialization tank = Object.Instantiate(FiringRange.Tonk).GetComponent<Initialization>();
		(tank.tracks, tank.girders, tank.armorLevel, tank.turret, tank.barrel) = (Initialization.TrackParts.wheels, Initialization.GirderParts.none, Initialization.ArmorParts.light, Initialization.TurretParts.none, Initialization.BarrelParts.suppressed);
		Engine.Run(2);

		// Wheels, no girders, light armour, no turret and a suppressed barrel give 350 health, a
		// negative accuracy and 45 turret rate. Only 12 parts remain, against 34 in the heavier
		// build.
		Assert.Equal((350, -5f, 45f), (tank.healthMax, tank.accuracy, tank.turretRotationRate));
		// Without a turret the barrel is parented to the hull itself, and turretObject stays null.
		Assert.Equal(tank.transform, tank.barrelObject.transform.parent);
		Assert.Equal("Barrel - Suppressed", tank.barrelObject.name);
		Assert.False(tank.barrelObject.GetComponent<BarrelRotation>().isThereTurret);
		Assert.Null(tank.turretObject);
		foreach (string gone in new[] { "Wheels - Tracked", "Armor - Medium", "Armor - Heavy", "Girder - L", "Turret - Closed" }) Assert.Null(tank.transform.Find(gone));
		Assert.Equal(12, tank.partList.Count);
	}
}
