using System.Linq;
using UnityEngine;
using Xunit;

public class DeathTests : Scene
{
	[Fact]
	public void AKilledEnemyStopsAndLosesItsTurretAndOverheadDisplay()
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 30));
		enemy.healthCurrent = 10;
		Reload();
		Fire(70);
		Engine.Run(30);

		Assert.True(enemy.isDead);
		Assert.DoesNotContain(enemy, GameControl.tankList);
		Assert.False(enemy.GetComponent<Movement>().enabled || enemy.GetComponent<Shooting>().enabled);
		Assert.True(enemy.GetComponent<Movement>().trackInfos[0].leftWheel == null);
		Assert.Equal(("Dead", "Dead"), (enemy.GetComponent<Renderer>().material.name, enemy.partList[0].GetComponent<Renderer>().material.name));
		Assert.Equal((750f, 300f), (enemy.GetComponent<Rigidbody>().mass, enemy.turretObject.GetComponent<Rigidbody>().mass));
		Assert.True(enemy.turretObject.GetComponent<TurretRotation>().isDead);
		Assert.True(enemy.healthDisplayText == null && enemy.armorDisplayBar == null);
		Assert.Equal(new Vector3(0, 1.75f, 0), enemy.usernameDisplay.transform.localPosition);
	}

	[Theory]
	[InlineData(false, 10, "impact")]
	[InlineData(true, 100, "kill")]
	[InlineData(true, 125, "extreme")]
	public void HowATankDiesDependsOnWhatKilledItAndHowHard(bool byTank, int damage, string death)
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 20));
		enemy.healthCurrent = 10;
		enemy.GetComponent<Deaths>().DamageTank(damage, byTank);
		GameObject armour = enemy.transform.Find("Armor - Medium").Find("Armor - Back").gameObject;

		Assert.Equal(death != "impact", enemy.turretObject.GetComponent<Rigidbody>() != null);
		Assert.Equal(death == "extreme", armour.GetComponent<Rigidbody>() != null);
		if (death != "extreme") return;
		Assert.Equal((75f, 200f, "Projectile", true), (armour.GetComponent<Rigidbody>().mass, enemy.turretObject.GetComponent<Rigidbody>().mass, armour.tag, armour.GetComponent<MeshCollider>().enabled));
		Engine.Run(5);
		Assert.True(enemy.partList.All(p => p.GetComponent<Rigidbody>().velocity != Vector3.zero));
	}

	[Fact]
	public void WithoutTurretTheKillThrowsTheBarrel()
	{
		Initialization enemy = Object.Instantiate(FiringRange.Tonk, new Vector3(0, 0.5f, 20), Quaternion.identity).GetComponent<Initialization>();
		(enemy.name, enemy.isPlayer, enemy.turret) = ("Tonk", false, Initialization.TurretParts.none);
		Engine.Run(1);
		enemy.GetComponent<Deaths>().DamageTank(enemy.healthCurrent);
		Assert.Equal(100, enemy.barrelObject.GetComponent<Rigidbody>().mass);
	}

	[Fact]
	public void TheDeadPlayerScopesOutAndCannotAim()
	{
		Click(1);
		player.GetComponent<Deaths>().DamageTank(1000);

		BarrelRotation barrel = player.barrelObject.GetComponent<BarrelRotation>();
		Assert.True(barrel.isDead && !barrel.isAiming && player.cameraThirdPerson.activeSelf);

		// The mouse still turns the camera, and the aim direction with it.
		Input.SetAxis("Mouse X", 2);
		Engine.Run(1);
		Assert.Equal(350, player.aimCameraDirection.transform.eulerAngles.z, 1);
	}
}
