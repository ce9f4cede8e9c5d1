using System.Linq;
using UnityEngine;
using Xunit;

public class GameControlTests : Scene
{
	[Fact]
	public void AwakeReadsSavedBindingsAndLoadsTheWeaponsByName()
	{
		Fresh();
		PlayerPrefs.SetString("forwardKey", "UpArrow");
		PlayerPrefs.SetString("handBrakeKey", "B");
		Build();

		GameControl gc = GameControl.gc;
		Assert.Equal(new[] { KeyCode.UpArrow, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.I, KeyCode.B }, new[] { gc.forward, gc.backward, gc.left, gc.right, gc.inventory, gc.handBrake });
		Assert.Equal(new[] { "Cannon", "Custom Weapon", "Scatter" }, GameControl.WeaponList.Select(w => w.GetComponent<WeaponBasic>().weaponName));
		Assert.Equal("Terrain", GameControl.terrain.name);
	}
}
