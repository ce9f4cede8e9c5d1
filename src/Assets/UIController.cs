/*
 * Drives the tank's interface from the shared Initialization state. For the player, it refreshes
 * the screen HUD every frame and opens the pause menu on Escape; for any other tank, it turns the
 * floating world-space display toward the main camera and updates it. PauseGame and ResumeGame set
 * tank.paused, the escape menu and the cursor lock together, and both close the inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIController : MonoBehaviour
{
	public Initialization tank;

	public void ResumeGame()
	{
		tank.paused = false;
		transform.Find("Escape Menu").gameObject.SetActive(false);
		GetComponent<Inventory>().CloseInventory();
		Cursor.lockState = CursorLockMode.Locked;
	}

	public void PauseGame()
	{
		tank.paused = true;
		tank.barrelObject.GetComponent<BarrelRotation>().ScopeOut();
		transform.Find("Escape Menu").gameObject.SetActive(true);
		GetComponent<Inventory>().CloseInventory();
		Cursor.lockState = CursorLockMode.None;
		GetComponent<Shooting>().power = 0;
	}

	/// <summary>
	/// Awake runs before Start, so tank is taken from this object before Start and Update read it,
	/// replacing any Inspector value.
	/// </summary>
	private void Awake()
	{
		tank = GetComponent<Initialization>();
	}

	private void Start()
	{
		// The player's own floating world-space display is hidden; other tanks keep theirs.
		if (tank.isPlayer)
		{
			tank.healthDisplayBorder.SetActive(false);
			tank.healthDisplayBackground.SetActive(false);
			tank.healthDisplayBar.SetActive(false);
			tank.healthDisplayText.SetActive(false);
			tank.armorDisplayBorder.SetActive(false);
			tank.armorDisplayBackground.SetActive(false);
			tank.armorDisplayBar.SetActive(false);
			tank.armorDisplayText.SetActive(false);
			tank.usernameDisplay.SetActive(false);
		}
	}

	private void Update()
	{
		if (tank.isPlayer)
		{
			tank.healthText.GetComponent<TextMeshProUGUI>().text = tank.healthCurrent + "/" + tank.healthMax;
			// Slides the bar left by the missing share of 284.5 units: 50/100 health gives x =
			// -142.25 and full health gives 0. The clamp holds x between -284.5 and 0 if health
			// leaves that range.
			tank.healthBar.transform.localPosition = new Vector3(-284.5f + Mathf.Clamp(284.5f * ((float)tank.healthCurrent / tank.healthMax), 0, 284.5f), 0, 0);

			tank.armorText.GetComponent<TextMeshProUGUI>().text = tank.armor + " ~ " + (tank.armorBlock * 100) + "%";
			if (tank.armor == 0 || tank.armorBlock == 0)
			{
				tank.armorBar.GetComponent<Image>().enabled = false;
			}
			else
			{
				tank.armorBar.GetComponent<Image>().enabled = true;
			}

			tank.speedText.GetComponent<TextMeshProUGUI>().text = System.Math.Round(tank.velocity) + " / " + System.Math.Ceiling(tank.maxSpeed) + "tm";
			// The bar and the limit move in opposite directions over 381 units: at half of
			// maxSpeed the bar sits at -190.5 and the limit at 190.5, and both reach 0 at full
			// speed.
			tank.speedometerBar.transform.localPosition = new Vector3(0, Mathf.Clamp(-381 + 381 * (tank.velocity / tank.maxSpeed), -381, 0), 0);
			tank.speedometerLimit.transform.localPosition = new Vector3(0, Mathf.Clamp(381 + (-381) * (tank.velocity / tank.maxSpeed), 0, 381), 0);

			// While a shot is in progress, both power bars keep their last fill.
			if (!tank.isCurrentlyShooting)
			{
				tank.powerBar.GetComponent<Image>().fillAmount = tank.power;
				tank.aimPowerBar.GetComponent<Image>().fillAmount = tank.power;
			}
			tank.weaponImage.GetComponent<Image>().sprite = GameControl.WeaponList[GetComponent<Shooting>().weapon].GetComponent<WeaponBasic>().image;
			tank.weaponName.GetComponent<TextMeshProUGUI>().text = GameControl.WeaponList[GetComponent<Shooting>().weapon].GetComponent<WeaponBasic>().weaponName;
			// A count above -1 is shown as x followed by the count; -1 or less shows a blank
			// space.
			if (GetComponent<Inventory>().WeaponCount[GetComponent<Shooting>().weapon] > -1)
			{
				tank.weaponAmount.GetComponent<TextMeshProUGUI>().text = "x" + GetComponent<Inventory>().WeaponCount[GetComponent<Shooting>().weapon];
			}
			else
			{
				tank.weaponAmount.GetComponent<TextMeshProUGUI>().text = " ";
			}
			if (tank.reloadTime > 0)
			{
				// The fill grows as reloadTime falls: 1.5 remaining of a reloadSpeed of 2 gives
				// 0.25.
				float reload = 1 - (tank.reloadTime / tank.reloadSpeed);
				tank.reloadBar.GetComponent<Image>().fillAmount = reload;
				tank.aimReloadBar.GetComponent<Image>().fillAmount = reload;
			}
			else
			{
				tank.reloadBar.GetComponent<Image>().fillAmount = 1;
				tank.aimReloadBar.GetComponent<Image>().fillAmount = 1;
			}

			
			if (Input.GetKeyDown(KeyCode.Escape) && !tank.paused)
			{
				PauseGame();
			}
		}
		else
		{
			// The display is turned to face the main camera every frame, even after the tank is
			// dead.
			tank.displayParent.transform.rotation = Quaternion.Euler(0, 0, 0);
			tank.displayParent.transform.LookAt(Camera.main.transform);
			if (!tank.isDead)
			{
				tank.healthDisplayText.GetComponent<TextMeshPro>().text = tank.healthCurrent + "/" + tank.healthMax;
				// This bar moves right by the missing share of 5 units: full health gives 0 and no
				// health gives 5.
				tank.healthDisplayBar.transform.localPosition = new Vector3(5f - Mathf.Clamp(5f * ((float)tank.healthCurrent / tank.healthMax), 0, 5f), 0, 0);

				tank.armorDisplayText.GetComponent<TextMeshPro>().text = tank.armor + " ~ " + (tank.armorBlock * 100) + "%";
				if (tank.armor == 0 || tank.armorBlock == 0)
				{
					tank.armorDisplayBar.GetComponent<SpriteRenderer>().enabled = false;
				}
				else
				{
					tank.armorDisplayBar.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
		}
	}
}
