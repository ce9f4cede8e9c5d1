using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InterfaceTests : Scene
{
	[Fact]
	public void TheHudShowsThePlayerAndTheOverheadDisplayShowsTheEnemy()
	{
		Initialization enemy = Tank(new Vector3(0, 0.5f, 20));
		(player.healthCurrent, player.armorBlock, player.armor, player.reloadTime) = (420, 0.25f, 80, 1.25f);
		player.GetComponent<Inventory>().WeaponCount[0] = 4;
		Engine.Run(1);

		Assert.Equal(new[] { "420/500", "80 ~ 25%", "0 / 30tm", "Cannon", "x4" }, new[] { player.healthText, player.armorText, player.speedText, player.weaponName, player.weaponAmount }.Select(Text));
		Assert.Equal(0.75f, player.reloadBar.GetComponent<Image>().fillAmount);
		Assert.True(player.armorBar.GetComponent<Image>().enabled);
		Assert.Equal(GameControl.WeaponList[0].GetComponent<WeaponBasic>().image, player.weaponImage.GetComponent<Image>().sprite);
		Assert.Equal("500/500", Text(enemy.healthDisplayText));
		Assert.False(enemy.armorDisplayBar.GetComponent<SpriteRenderer>().enabled);

		Reload();
		Input.SetMouseButton(0, true);
		Engine.Run(30);
		Assert.Equal(0.5f, player.powerBar.GetComponent<Image>().fillAmount, 1);
	}

	[Fact]
	public void EscapePausesAndResumeGameResumes()
	{
		Reload();
		Input.SetMouseButton(1, true);
		Input.SetMouseButton(0, true);
		Engine.Run(10);
		Input.SetMouseButton(1, false);
		Hold(KeyCode.Escape, 1);
		Assert.True(player.paused && player.transform.Find("Escape Menu").gameObject.activeSelf);
		Assert.Equal(0, player.GetComponent<Shooting>().power);
		Assert.False(player.barrelObject.GetComponent<BarrelRotation>().isAiming);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);

		player.GetComponent<UIController>().ResumeGame();
		Assert.False(player.paused || player.transform.Find("Escape Menu").gameObject.activeSelf);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
	}

	[Fact]
	public void OnlyTheFirstLaunchOrAForcedResetSetsTheDefaults()
	{
		Assert.Equal("Main Menu", SceneManager.loadedScene);
		Assert.Equal((5f, 1f, "Press and Click", "Alphabetical", "Space"), (PlayerPrefs.GetFloat("sensitivity"), PlayerPrefs.GetFloat("sensitivityScoped"), PlayerPrefs.GetString("Inventory Preference"), PlayerPrefs.GetString("AutoWeaponSelect"), PlayerPrefs.GetString("handBrakeKey")));

		PlayerPrefs.SetFloat("sensitivity", 2);
		SceneManager.loadedScene = null;
		PreferenceSettings settings = new GameObject().AddComponent<PreferenceSettings>();
		Engine.Run(1);
		Assert.Equal("Didn't reset variables - already launched before", Debug.logs.Last());
		Assert.Equal((2f, null), (PlayerPrefs.GetFloat("sensitivity"), SceneManager.loadedScene));

		settings.forceResetVariables = true;
		Engine.Run(1);
		Assert.Equal((5f, "Main Menu", "Reset variables - force reset"), (PlayerPrefs.GetFloat("sensitivity"), SceneManager.loadedScene, Debug.logs.Last()));
	}

	[Fact]
	public void TheSettingButtonsSwitchTheirSettingAndTextFromTheSavedOne()
	{
		AutoWeaponSelection auto = Object.FindObjectOfType<AutoWeaponSelection>();
		InventoryPreferenceButtons inventory = Object.FindObjectOfType<InventoryPreferenceButtons>();
		GameObject autoText = auto.transform.parent.Find("Auto Weapon Selection Text").gameObject, inventoryText = auto.transform.parent.Find("Inventory Preference Text").gameObject;
		Assert.Equal(("Alphabetical", "Press and Click"), (Text(autoText), Text(inventoryText)));

		auto.ChangeSetting();
		inventory.ChangeSetting();
		Assert.Equal(("Random", "Random", "Hold and Release", "Hold and Release"), (PlayerPrefs.GetString("AutoWeaponSelect"), Text(autoText), PlayerPrefs.GetString("Inventory Preference"), Text(inventoryText)));
		auto.ChangeSetting();
		Assert.Equal(("Alphabetical", "Alphabetical"), (PlayerPrefs.GetString("AutoWeaponSelect"), Text(autoText)));

		GameObject slider = auto.transform.parent.Find("Sensitivity Slider").gameObject;
		slider.GetComponent<Slider>().value = 0.456f;
		Engine.Run(1);
		Assert.Equal("0.46", Text(slider.transform.Find("Value").gameObject));

		Fresh();
		PlayerPrefs.SetInt("Launched Before", 1);
		PlayerPrefs.SetString("AutoWeaponSelect", "Random");
		Build();
		Transform menu = Object.FindObjectOfType<AutoWeaponSelection>().transform.parent;
		Assert.Equal(("Random", "Hold and Release"), (Text(menu.Find("Auto Weapon Selection Text").gameObject), Text(menu.Find("Inventory Preference Text").gameObject)));
	}
}
