using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreatorTests : Scene
{
	CustomWeaponCreation Creator => player.GetComponent<CustomWeaponCreation>();

	T Field<T>(string input) => ((GameObject)typeof(CustomWeaponCreation).GetField(input).GetValue(Creator)).GetComponent<T>();

	[Fact]
	public void UpdateWeaponReadsEveryInputWithItsRules()
	{
		FieldInfo[] inputs = typeof(CustomWeaponCreation).GetFields().Where(f => f.Name.EndsWith("Input")).ToArray();
		for (int i = 0; i < inputs.Length; i++)
		{
			GameObject input = (GameObject)inputs[i].GetValue(Creator);
			if (input.GetComponent<Slider>()) input.GetComponent<Slider>().value = i;
			if (input.GetComponent<Toggle>()) input.GetComponent<Toggle>().isOn = true;
			if (input.GetComponent<TMP_Dropdown>()) input.GetComponent<TMP_Dropdown>().value = i;
		}
		Field<Slider>("teleportMinYInput").value = 99;
		Creator.UpdateWeapon();

		Assert.Equal((false, true, false, true), (Creator.onHitBounce, Creator.explodeOnBounce, Creator.hitStick, Creator.hitStickTonk));
		Assert.Equal(Creator.teleportMax, Creator.teleportMin);
		foreach (FieldInfo input in inputs.Where(f => !new[] { "onHitBounceInput", "hitStickInput", "teleportMinYInput" }.Contains(f.Name)))
		{
			object value = typeof(CustomWeaponCreation).GetField(input.Name.Replace("MinYInput", "Min").Replace("MaxYInput", "Max").Replace("Input", "")).GetValue(Creator);
			Assert.Equal(value is bool ? true : (object)(float)System.Array.IndexOf(inputs, input), value);
		}

		Field<Toggle>("explodeOnBounceInput").isOn = false;
		Field<Toggle>("onHitBounceInput").isOn = true;
		Creator.UpdateWeapon();
		Assert.Equal((true, false), (Creator.onHitBounce, Creator.explodeOnBounce));
	}

	[Fact]
	public void TheExportedCodeImportsBackAndAMalformedFieldIsSkipped()
	{
		// Exported where numbers read "−2,5" and imported where "." groups thousands.
		(Field<Slider>("damageInput").value, Field<Toggle>("guidedInput").isOn, Field<Slider>("lifeTimeInput").value) = (40, true, -2.5f);
		Creator.UpdateWeapon();
		CultureInfo.CurrentCulture = new CultureInfo("sv-SE");
		Creator.ExportWeapon();
		string code = Field<TMP_InputField>("weaponCodeBox").text;
		Assert.StartsWith("40|0|100|1|0|1|2|1|0|1|0|False|False|0|False|False|False|False|0|0|False|False|False|False|False|True|False|0|100|", code);
		Assert.Equal(53, code.Count(c => c == '|'));

		(Field<Slider>("damageInput").value, Field<Toggle>("guidedInput").isOn, Field<Slider>("lifeTimeInput").value) = (1, false, 0);
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Creator.ImportWeapon("");
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Equal((40f, true, -2.5f), (Field<Slider>("damageInput").value, Field<Toggle>("guidedInput").isOn, Field<Slider>("lifeTimeInput").value));

		Creator.ImportWeapon("x|55|");
		Assert.Contains("Error: Unable to apply variable 1 to a non integer value (x)", Debug.logs);
		Assert.Equal((40f, 55f), (Field<Slider>("damageInput").value, Field<Slider>("damageRangeInput").value));
	}

	[Fact]
	public void NextAndPreviousPageSwitchThePagesAndButtons()
	{
		(bool, bool, bool, bool, bool, string) Shown() => (Creator.page1.activeSelf, Creator.page2.activeSelf, Creator.page3.activeSelf, Creator.previousPageButton.GetComponent<Button>().interactable, Creator.nextPageButton.GetComponent<Button>().interactable, Creator.pageNumberObject.text);
		Assert.Equal((true, false, false, false, true, "1 / 3"), Shown());
		Creator.NextPage();
		Assert.Equal((false, true, false, true, true, "2 / 3"), Shown());
		Creator.NextPage();
		Assert.Equal((false, false, true, true, false, "3 / 3"), Shown());
		Creator.PreviousPage();
		Creator.PreviousPage();
		Assert.Equal((true, false, false, false, true, "1 / 3"), Shown());
	}

	[Fact]
	public void ACustomWeaponPickedInTheInventoryFliesWithTheCreatorsValues()
	{
		Initialization enemy = Tank(new Vector3(30, 0.5f, 0));
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		(Field<Slider>("damageInput").value, Field<Slider>("speedInput").value, Field<Slider>("explosionSizeInput").value, Field<Toggle>("proximityExplodeInput").isOn) = (33, 80, 4, true);
		Creator.UpdateWeapon();
		Hold(KeyCode.I, 1);
		Engine.Run(1);
		All<InventoryWeapon>().Single(t => t.weaponName == "Custom Weapon").ClickOn();
		Reload();
		Fire(70);
		Engine.Run(1);

		WeaponBasic shot = Assert.Single(All<WeaponBasic>());
		Assert.Equal((33, 80f, 4f, true), (shot.damage, shot.speed, shot.explosionSize, shot.proximityExplode));
		Assert.Equal(80 - Creator.recoil, shot.GetComponent<Rigidbody>().velocity.magnitude, 0);
		Engine.Run(30);
		Assert.Equal(467, enemy.healthCurrent);

		// Split into the creator's number of the shooter's projectiles, which keep their own values; the shell and its explosion go.
		(Field<Toggle>("proximityExplodeInput").isOn, Field<Toggle>("onExplodeSplitInput").isOn) = (false, true);
		Creator.UpdateWeapon();
		Reload();
		Fire(70);
		RunUntil(() => All<WeaponBasic>().Length > 1);
		Engine.Run(4);
		Assert.Equal(Enumerable.Repeat(("Cannon(Clone)", player.gameObject, 60), 3), All<WeaponBasic>().Select(w => (w.name, w.parentTank, w.damage)));
	}
}
