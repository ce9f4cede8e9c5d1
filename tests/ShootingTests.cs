/*
 * Drives the player's Shooting component through the Scene helpers. It checks that nothing fires
 * before the reload ends or on a very short click, that holding charges power and releasing
 * launches, that volleys spread, and that per-weapon counts switch the selected weapon once they
 * reach zero.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests : Scene
{
	Shooting Gun => player.GetComponent<Shooting>();

	[Fact]
	public void NothingFiresBeforeTheReloadEnds()
	{
		Fire(30);
		Assert.Empty(All<WeaponBasic>());
		Assert.Equal(0, Gun.power);
	}

	[Fact]
	public void PowerChargesWhileHeldAndTheReleaseFiresTheWeapon()
	{
		Reload();
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		player.damageMod = 2;
		// Holding the button charges power: 0.5 after 30 frames, and capped at 1 after 90 more.
		Input.SetMouseButton(0, true);
		Engine.Run(30);
		Assert.Equal(0.5f, player.power, 2);
		Engine.Run(60);
		Assert.Equal(1, player.power);
		Input.SetMouseButton(0, false);
		Engine.Run(1);

		WeaponBasic shell = Assert.Single(All<WeaponBasic>());
		// Damage 120 is the doubled result of damageMod 2, which matches the 60 a plain blast
		// deals in the weapon tests.
		Assert.Equal((player.gameObject, 120, 100f), (shell.parentTank, shell.damage, shell.speed));
		Assert.True(Vector3.Dot(shell.GetComponent<Rigidbody>().velocity, player.barrelObject.transform.forward) > 95);
		// A negative dot product means the tank itself is pushed back against the barrel's facing
		// as the shell leaves.
		Assert.True(Vector3.Dot(player.GetComponent<Rigidbody>().velocity, player.barrelObject.transform.forward) < -1.5f);
		Assert.Equal(player.reloadSpeed, player.reloadTime, 1);
		Engine.Run(1);
		Assert.Equal(0, Gun.power);
		Assert.False(player.isCurrentlyShooting);
	}

	[Fact]
	public void AVolleyFiresItsProjectilesEachTime()
	{
		GameControl.WeaponList[2].GetComponent<WeaponBasic>().volleyCount = 2;
		Gun.weapon = 2;
		// The last round: the selection moves on to the Custom Weapon at once, the volleys and their shells stay Scatter.
		player.GetComponent<Inventory>().WeaponCount = new[] { 0, -1, 1 };
		Reload();
		Fire(70);
		Assert.Equal(5, All<WeaponBasic>().Length);
		// Five distinct forward.x values show that one volley's five shells spread apart. The
		// second volley adds five more a frame later, making ten.
		Assert.Equal(5, All<WeaponBasic>().Select(w => w.transform.forward.x).Distinct().Count());
		Engine.Run(1);
		Assert.Equal(1, Gun.weapon);
		Assert.Equal(Enumerable.Repeat(("Scatter(Clone)", 15), 10), All<WeaponBasic>().Select(w => (w.name, w.damage)));
	}

	[Fact]
	public void ATooShortClickFiresNothing()
	{
		Reload();
		Fire(3);
		Assert.Empty(All<WeaponBasic>());
		Assert.Equal(0, Gun.power);
	}

	[Theory]
	[InlineData("Alphabetical", 1)]
	[InlineData("Random", 2)]
	public void ALimitedWeaponIsCountedAndTheNextOneIsPickedAtZero(string selection, int next)
	{
		PlayerPrefs.SetString("AutoWeaponSelect", selection);
		Inventory inventory = player.GetComponent<Inventory>();
		// Entries of -1 are never decremented. Weapon 0 drops from 2 to 1 and stays selected, then
		// hits 0, and AutoWeaponSelect picks the next weapon.
		inventory.WeaponCount = new[] { 2, -1, -1 };
		Reload();
		Fire(70);
		Assert.Equal((1, 0), (inventory.WeaponCount[0], Gun.weapon));

		Reload();
		// Seeding Unity's random generator makes the Random mode land on weapon 2 on every run.
		Random.InitState(2);
		Fire(70);
		Assert.Equal(new[] { 0, -1, -1 }, inventory.WeaponCount);
		Assert.Equal(next, Gun.weapon);
	}
}
