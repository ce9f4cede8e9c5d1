using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : Scene
{
	Inventory Bag => player.GetComponent<Inventory>();
	Transform Items => Bag.inventoryScreen.transform.Find("Background").Find("Item List");
	/// <summary>
	/// Each child of Item List is a row divider that holds tiles. Flattening the rows in order
	/// makes a tile's index equal to its weapon index, which the clicks below rely on.
	/// </summary>
	InventoryWeapon[] Tiles => Items.Cast<Transform>().SelectMany(divider => divider.Cast<Transform>()).Select(t => t.GetComponent<InventoryWeapon>()).ToArray();

	/// <summary>
	/// The extra frame after the release lets the key-up be handled before the test checks state.
	/// </summary>
	void Press(KeyCode key)
	{
		Hold(key, 1);
		Engine.Run(1);
	}

	[Fact]
	public void PressAndClickOpensTheTilesAndAClickPicksTheWeapon()
	{
		// Only Scatter gets a positive count, so only its tile shows "x3".
		Bag.WeaponCount[2] = 3;
		Press(KeyCode.I);
		Assert.True(Bag.open && player.inventoryOpen && Bag.inventoryScreen.activeSelf);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.Equal(new[] { "Cannon", "Custom Weapon", "Scatter" }, Tiles.Select(t => Text(t.transform.Find("Name").gameObject)));
		Assert.Equal(new[] { "", "", "x3" }, Tiles.Select(t => Text(t.transform.Find("Count").gameObject)));

		Tiles[2].ClickOn();
		Engine.Run(1);
		Assert.Equal(2, player.GetComponent<Shooting>().weapon);
		Assert.False(Bag.open || Bag.inventoryScreen.activeSelf);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

		Press(KeyCode.I);
		Press(KeyCode.I);
		Assert.False(Bag.open);
	}

	[Fact]
	public void HoldAndReleasePicksTheHoveredWeapon()
	{
		PlayerPrefs.SetString("Inventory Preference", "Hold and Release");
		Input.SetKey(KeyCode.I, true);
		Engine.Run(2);
		Assert.True(Bag.open);
		Tiles[1].HoverOver();
		Input.SetKey(KeyCode.I, false);
		Engine.Run(1);
		Assert.Equal((1, false), (player.GetComponent<Shooting>().weapon, Bag.open));
	}

	[Fact]
	public void ItDoesNotOpenWhilePausedOrShooting()
	{
		player.paused = true;
		Press(KeyCode.I);
		Assert.False(Bag.open);
		(player.paused, player.isCurrentlyShooting) = (false, true);
		Press(KeyCode.I);
		Assert.False(Bag.open);
	}

	[Fact]
	public void TilesGoInRowsOfTenAndTheListScrollsWithinItsBounds()
	{
		Fresh();
		for (int i = 0; i < 22; i++) Resources.Add("Weapons", FiringRange.Weapon("Weapon " + i, 1, 1));
		Build();
		// 3 weapons plus 22 added make 25. A zero count hides one, leaving 24 tiles in rows of 10,
		// 10 and 4.
		Bag.WeaponCount[4] = 0;
		Press(KeyCode.I);
		Assert.Equal(new[] { 10, 10, 4 }, Items.Cast<Transform>().Select(divider => divider.Cast<Transform>().Count()));
		Assert.Equal(-277.5f, Items.Cast<Transform>().Last().localPosition.y);

		Input.mouseScrollDelta = new Vector2(0, -1);
		Engine.Run(20);
		// 160 after 20 frames is 8 per frame. The list stops at 200 however long the wheel keeps
		// turning.
		Assert.Equal(160, Items.localPosition.y);
		Engine.Run(40);
		Assert.Equal(200, Items.localPosition.y);
		Input.mouseScrollDelta = new Vector2(0, 0);
		InventoryScroll up = Items.parent.Find("Scroll Up").GetComponent<InventoryScroll>();
		up.Scroll(true);
		Engine.Run(10);
		up.Scroll(false);
		Engine.Run(10);
		// Holding the up button, then running on after its release, brings the list back by 25,
		// from 200 to 175.
		Assert.Equal(175, Items.localPosition.y);
	}
}
