/*
 * Holds a custom weapon as public fields, copies them to and from UI sliders, toggles and
 * dropdowns, and turns them into a pipe-separated text code and back. UpdateWeapon first forces
 * some pairs of controls to agree, then copies every control into its field. ExportWeapon builds
 * the code from the fields alone, so the code matches the controls as they were at the last
 * UpdateWeapon call. ImportWeapon goes the other way: it writes each parsed value straight into
 * its control and leaves the fields as they are until UpdateWeapon runs again. The field order in
 * ExportWeapon is the numbering ImportWeapon uses, so the two must change together. The rest of
 * the class pages the editor across three panels: Start sets the first view, and CheckButtons
 * keeps the buttons and panels in step with the page number.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CustomWeaponCreation : MonoBehaviour
{
	/// <summary>
	/// NextPage, PreviousPage and Start read and change page, and CheckButtons turns it into the
	/// one visible panel and the two button states.
	/// </summary>
	[Header("Information (Read Only)")]
	public int page = 1;

	/// <summary>
	/// CheckButtons sets these buttons' Button.interactable and switches page1 to page3 with
	/// SetActive, and the label shows text such as "2 / 3".
	/// </summary>
	public GameObject nextPageButton;
	public GameObject previousPageButton;
	public TextMeshProUGUI pageNumberObject;
	public GameObject page1, page2, page3;

	/// <summary>
	/// Must carry a TMP_InputField: ExportWeapon writes the code into it, and ImportWeapon reads it
	/// when it is called with an empty code.
	/// </summary>
	public GameObject weaponCodeBox;
	/// <summary>
	/// Each input object below must carry the component it is read through: a Slider for numbers, a
	/// Toggle for flags, and a TMP_Dropdown for instantiateObjectInput and debuffInput.
	/// GetComponent runs on every access, so a missing component throws a NullReferenceException
	/// when UpdateWeapon or ImportWeapon reaches it.
	/// </summary>
	public GameObject damageInput;
	public GameObject damageRangeInput;
	public GameObject speedInput;
	public GameObject explosionSizeInput;
	public GameObject explosionSizeVarianceInput;
	public GameObject explosionPowerInput;
	public GameObject recoilInput;
	public GameObject volleysInput;
	public GameObject volleyDelayInput;
	public GameObject projectilesInput;
	public GameObject spreadInput;
	public GameObject onHitInstantiateInput;
	public GameObject onExplodeInstantiateInput;
	public GameObject instantiateObjectInput;
	public GameObject onHitSplitInput;
	public GameObject onExplodeSplitInput;
    public GameObject onHitBounceInput;
    public GameObject explodeOnBounceInput;
    public GameObject bounceNumberInput;
    public GameObject bounceDamageBoostInput;
    public GameObject onApexInput;
	public GameObject onApexStopInput;
	public GameObject onApexExplodeInput;
	public GameObject onApexShootInput;
	public GameObject onApexSplitInput;
	public GameObject guidedInput;
	public GameObject trackingInput;
	public GameObject trackingRangeInput;
	public GameObject gravityModInput;
	public GameObject accelerationInput;
	public GameObject ignoresGroundInput;
	public GameObject ignoresArmorInput;
    public GameObject proximityExplodeInput;
    public GameObject teleportDistanceInput;
    /// <summary>
    /// These two sliders feed the fields teleportMin and teleportMax. UpdateWeapon lowers the min
    /// slider to the max slider's value whenever the min is higher.
    /// </summary>
    public GameObject teleportMinYInput;
    public GameObject teleportMaxYInput;
    public GameObject nearbyDistanceInput;
    public GameObject nearbyLimitInput;
    public GameObject debuffInput;
    public GameObject debuffStrengthInput;
    public GameObject debuffDurationInput;
    public GameObject DOTHitsInput;
    public GameObject DOTDamageInput;
    public GameObject DOTDelayInput;
    public GameObject teleportSelfToHitInput;
    public GameObject hitWithoutYInput;
    public GameObject hitWithoutYSpeedInput;
    public GameObject hitStickInput;
    public GameObject hitStickTonkInput;
    public GameObject lifeTimeInput;
    public GameObject startLifeTimeOnHitInput;
    public GameObject startLifeTimeOnStickInput;
    public GameObject explodeOnExpireInput;

    /// <summary>
    /// UpdateWeapon overwrites every initializer below on its first call, and ExportWeapon writes
    /// these fields out in a fixed order.
    /// </summary>
    [Header("Variables")]
	public float damage = 10f;
	public float damageRange;
	public float speed = 100f;
	public float explosionSize = 1f;
	public float explosionSizeVariance;
	public float explosionPower = 1f;
	public float recoil = 2f;
	public float volleys = 1f;
	public float volleyDelay;
	public float projectiles = 1f;
	public float spread;
	public bool onHitInstantiate;
	public bool onExplodeInstantiate;
	/// <summary>
	/// instantiateObject and debuff each hold a dropdown's selected index as a float. Export writes
	/// it as a whole number, and import casts it back to int.
	/// </summary>
	public float instantiateObject;
	public bool onHitSplit;
	public bool onExplodeSplit;
	public float splitNumber;
	public float splitObject;
    /// <summary>
    /// UpdateWeapon's exclusivity check reads explodeOnBounce before reassigning it, so at that
    /// moment the field still holds the toggle's state from the previous call.
    /// </summary>
    public bool onHitBounce;
    public bool explodeOnBounce;
    public float bounceNumber;
    public float bounceDamageBoost;
    public bool onApex;
	public bool onApexStop;
	public bool onApexExplode;
	public bool onApexShoot;
	public bool onApexSplit;
	public bool guided;
	public bool tracking;
	public float trackingRange;
	public float gravityMod = 1f;
	public float acceleration;
	private string currentVar = "";
	public bool ignoresGround;
	public bool ignoresArmor;
    public bool proximityExplode;
    public float teleportDistance;
    public float teleportMin;
    public float teleportMax;
    public float nearbyDistance;
    public float nearbyLimit;
    public bool inflictDebuff;
    public float debuff;
    public float debuffStrength;
    public float debuffDuration;
    public bool damageOverTime;
    public float DOTHits;
    public float DOTDamage;
    public float DOTDelay;
    public bool teleportSelfToHit;
    public bool hitWithoutY;
    public float hitWithoutYSpeed;
    public bool hitStick;
    public bool hitStickTonk;
    public float lifeTime;
    public bool startLifeTimeOnHit;
    public bool startLifeTimeOnStick;
    public bool explodeOnExpire;

    /// <summary>
    /// Scratch values for ImportWeapon. convertedVar holds the current field parsed as a float, and
    /// boolVar holds the same text parsed as a bool once the float parse has failed.
    /// </summary>
    private float convertedVar;
	private bool boolVar;

	public void UpdateWeapon()
	{
        //Teleport minimum Y cannot be above teleport maximum Y
        if (teleportMinYInput.GetComponent<Slider>().value > teleportMaxYInput.GetComponent<Slider>().value)
        {
            // Example: with min at 5 and max at 3, both end up at 3. This runs before the fields
            // are read below, so the teleportMin read there is never above teleportMax.
            teleportMinYInput.GetComponent<Slider>().value = teleportMaxYInput.GetComponent<Slider>().value;
        }

        //Classes cannot both bounce and explode on bounce
        if (explodeOnBounceInput.GetComponent<Toggle>().isOn == true && !explodeOnBounce)
        {
            // The explodeOnBounce field still holds last call's state, so this branch runs only
            // when explode-on-bounce has just been switched on, and it clears bounce so the newer
            // choice wins. If explode was already on and bounce is then switched on, this test
            // fails and the next branch clears explode instead.
            onHitBounceInput.GetComponent<Toggle>().isOn = false;
        }
        else if (onHitBounceInput.GetComponent<Toggle>().isOn == true)
        {
            explodeOnBounceInput.GetComponent<Toggle>().isOn = false;
        }

        //Classes cannot both tonk and stick
        if (hitStickTonkInput.GetComponent<Toggle>().isOn == true)
        {
            // Unlike the bounce pair, this pair checks no previous state: when both toggles are
            // on, tonk always wins, and stick can stay on only while tonk is off.
            hitStickInput.GetComponent<Toggle>().isOn = false;
        }
        else if (hitStickInput.GetComponent<Toggle>().isOn == true)
        {
            hitStickTonkInput.GetComponent<Toggle>().isOn = false;
        }

        //"damage"
        damage = damageInput.GetComponent<Slider>().value;
        //"damageRange"
        damageRange = damageRangeInput.GetComponent<Slider>().value;
        //"speed"
        speed = speedInput.GetComponent<Slider>().value;
        //"explosionSize"
        explosionSize = explosionSizeInput.GetComponent<Slider>().value;
        //"explosionSizeVariance"
        explosionSizeVariance = explosionSizeVarianceInput.GetComponent<Slider>().value;
        //"explosionPower"
        explosionPower = explosionPowerInput.GetComponent<Slider>().value;
        //"recoil"
        recoil = recoilInput.GetComponent<Slider>().value;
        //"volleys"
        volleys = volleysInput.GetComponent<Slider>().value;
        //"volleyDelay"
        volleyDelay = volleyDelayInput.GetComponent<Slider>().value;
        //"projectiles"
        projectiles = projectilesInput.GetComponent<Slider>().value;
        //"spread"
        spread = spreadInput.GetComponent<Slider>().value;
        //"onHitInstantiate"
        onHitInstantiate = onHitInstantiateInput.GetComponent<Toggle>().isOn;
        //"onExplodeInstantiate"
        onExplodeInstantiate = onExplodeInstantiateInput.GetComponent<Toggle>().isOn;
        //"instantiateObject"
        instantiateObject = instantiateObjectInput.GetComponent<TMP_Dropdown>().value;
        //"onHitSplit"
        onHitSplit = onHitSplitInput.GetComponent<Toggle>().isOn;
        //"onExplodeSplit"
        onExplodeSplit = onExplodeSplitInput.GetComponent<Toggle>().isOn;
        //"onHitBounce"
        onHitBounce = onHitBounceInput.GetComponent<Toggle>().isOn;
        //"explodeOnBounce"
        explodeOnBounce = explodeOnBounceInput.GetComponent<Toggle>().isOn;
        //"bounceNumber"
        bounceNumber = bounceNumberInput.GetComponent<Slider>().value;
        //"bounceDamageBoost"
        bounceDamageBoost = bounceDamageBoostInput.GetComponent<Slider>().value;
        //"onApex"
        onApex = onApexInput.GetComponent<Toggle>().isOn;
        //"onApexStop"
        onApexStop = onApexStopInput.GetComponent<Toggle>().isOn;
        //"onApexExplode"
        onApexExplode = onApexExplodeInput.GetComponent<Toggle>().isOn;
        //"onApexShoot"
        onApexShoot = onApexShootInput.GetComponent<Toggle>().isOn;
        //"onApexSplit"
        onApexSplit = onApexSplitInput.GetComponent<Toggle>().isOn;
        //"guided"
        guided = guidedInput.GetComponent<Toggle>().isOn;
        //"tracking"
        tracking = trackingInput.GetComponent<Toggle>().isOn;
        //"trackingRange"
        trackingRange = trackingRangeInput.GetComponent<Slider>().value;
        //"gravityMod"
        gravityMod = gravityModInput.GetComponent<Slider>().value;
        //"acceleration"
        acceleration = accelerationInput.GetComponent<Slider>().value;
        //"ignoresGround"
        ignoresGround = ignoresGroundInput.GetComponent<Toggle>().isOn;
        //"ignoresArmor"
        ignoresArmor = ignoresArmorInput.GetComponent<Toggle>().isOn;
        //"proximityExplode"
        proximityExplode = proximityExplodeInput.GetComponent<Toggle>().isOn;
        //"teleportDistance"
        teleportDistance = teleportDistanceInput.GetComponent<Slider>().value;
        //"teleportMin"
        teleportMin = teleportMinYInput.GetComponent<Slider>().value;
        //"teleportMax"
        teleportMax = teleportMaxYInput.GetComponent<Slider>().value;
        //"nearbyDistance"
        nearbyDistance = nearbyDistanceInput.GetComponent<Slider>().value;
        //"nearbyLimit"
        nearbyLimit = nearbyLimitInput.GetComponent<Slider>().value;
        //"debuff"
        debuff = debuffInput.GetComponent<TMP_Dropdown>().value;
        //"debuffStrength"
        debuffStrength = debuffStrengthInput.GetComponent<Slider>().value;
        //"debuffDuration"
        debuffDuration = debuffDurationInput.GetComponent<Slider>().value;
        //"DOTHits"
        DOTHits = DOTHitsInput.GetComponent<Slider>().value;
        //"DOTDamage"
        DOTDamage = DOTDamageInput.GetComponent<Slider>().value;
        //"DOTDelay"
        DOTDelay = DOTDelayInput.GetComponent<Slider>().value;
        //"teleportSelfToHit"
        teleportSelfToHit = teleportSelfToHitInput.GetComponent<Toggle>().isOn;
        //"hitWithoutY"
        hitWithoutY = hitWithoutYInput.GetComponent<Toggle>().isOn;
        //"hitWithoutYSpeed"
        hitWithoutYSpeed = hitWithoutYSpeedInput.GetComponent<Slider>().value;
        //"hitStick"
        hitStick = hitStickInput.GetComponent<Toggle>().isOn;
        //"hitStickTonk"
        hitStickTonk = hitStickTonkInput.GetComponent<Toggle>().isOn;
        //"lifeTime"
        lifeTime = lifeTimeInput.GetComponent<Slider>().value;
        //"startLifeTimeOnHit"
        startLifeTimeOnHit = startLifeTimeOnHitInput.GetComponent<Toggle>().isOn;
        //"startLifeTimeOnStick"
        startLifeTimeOnStick = startLifeTimeOnStickInput.GetComponent<Toggle>().isOn;
        //"explodeOnExpire"
        explodeOnExpire = explodeOnExpireInput.GetComponent<Toggle>().isOn;
    }

	/// <summary>
	/// Run UpdateWeapon first so the fields match the controls. All 53 values are written in a
	/// fixed order, each followed by "|", the last one included. That final separator matters
	/// because ImportWeapon applies a value only when it reaches a "|".
	/// </summary>
	public void ExportWeapon()
	{
		Debug.Log("Attempting to export weapon...");

		//The code reads the same on every machine: numbers are written as in the invariant culture
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Concatenating a float formats it with the current culture, so under a decimal-comma
		// culture 2.5 would become "2,5". The previous culture is saved in culture and restored
		// once the string is built.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Flags are written through bool.ToString as "True" or "False", which bool.TryParse
		// accepts on import. With the initial field values the code would begin
		// "10|0|100|1|0|1|2|1|0|1|0|False|".
		string message =
		  damage + "|"
		+ damageRange + "|"
		+ speed + "|"
		+ explosionSize + "|"
        + explosionSizeVariance + "|"
		+ explosionPower + "|"
		+ recoil + "|"
		+ volleys + "|"
        + volleyDelay + "|"
		+ projectiles + "|"
        + spread + "|"

		+ onHitInstantiate.ToString() + "|"
		+ onExplodeInstantiate.ToString() + "|"
		+ instantiateObject + "|"

		+ onHitSplit.ToString() + "|"
		+ onExplodeSplit.ToString() + "|"

        + onHitBounce.ToString() + "|"
        + explodeOnBounce.ToString() + "|"
        + bounceNumber + "|"
        + bounceDamageBoost + "|"

        + onApex.ToString() + "|"
		+ onApexStop.ToString() + "|"
		+ onApexExplode.ToString() + "|"
		+ onApexShoot.ToString() + "|"
		+ onApexSplit.ToString() + "|"

		+ guided.ToString() + "|"
		+ tracking.ToString() + "|"
		+ trackingRange + "|"
		+ gravityMod + "|"
		+ acceleration + "|"
		+ ignoresGround.ToString() + "|"
		+ ignoresArmor.ToString() + "|"
		+ proximityExplode.ToString() + "|"

        + teleportDistance + "|"
        + teleportMin + "|"
        + teleportMax + "|"

        + nearbyDistance + "|"
        + nearbyLimit + "|"

        + debuff + "|"
        + debuffStrength + "|"
        + debuffDuration + "|"
        + DOTHits + "|"
        + DOTDamage + "|"
        + DOTDelay + "|"

        + teleportSelfToHit.ToString() + "|"
        + hitWithoutY.ToString() + "|"
        + hitWithoutYSpeed + "|"
        + hitStick.ToString() + "|"
        + hitStickTonk.ToString() + "|"

        + lifeTime + "|"
        + startLifeTimeOnHit.ToString() + "|"
        + startLifeTimeOnStick.ToString() + "|"
        + explodeOnExpire.ToString() + "|";
        // The invariant culture is in effect only while this one string is being built.
        CultureInfo.CurrentCulture = culture;

        Debug.Log("Weapon Code: " + message);
		// Whatever is placed in the code box here can be read back by calling ImportWeapon with an
		// empty argument.
		weaponCodeBox.GetComponent<TMP_InputField>().text = message;
	}

	/// <summary>
	/// Parses a code into the controls, not into the fields. Each field is the text between
	/// separators, and field n goes to the control at position n in ExportWeapon's order. A field
	/// is applied as soon as its closing "|" is read, so a shortened code still updates the leading
	/// controls, and text after the last "|" is ignored.
	/// </summary>
	public void ImportWeapon(string code)
	{
		// A null or empty argument falls back to the code box text, and any other string is used
		// as given.
		if (string.IsNullOrEmpty(code))
		{
			code = weaponCodeBox.GetComponent<TMP_InputField>().text;
		}
		else
		{
			Debug.Log("ImportWeapon(code) string 'code' already exists, using that:\n" + code);
		}

		Debug.Log("Attempting to import weapon " + code + "...");

		// The 1-based position of the field being read. It advances after every separator, whether
		// or not the field was applied.
		int currentInput = 1;
		string currentValue = "";

		foreach (char c in code)
		{
			if (c.ToString() != "|")
			{
				currentValue = currentValue + c;
			}
			else
			{
				try
				{
					// Commas become dots first, so "2,5" from a decimal-comma culture still reads
					// as 2.5. A flag such as "True", or an empty field, makes float.Parse throw,
					// and the catch block then tries it as a bool.
					convertedVar = float.Parse(currentValue.Replace(',', '.'), CultureInfo.InvariantCulture);

					// The numeric positions are 1 to 11, 14, 19, 20, 28 to 30, 34 to 44, 47 and
					// 50. Unity clamps a Slider's value to its range, so an out-of-range number
					// lands on the nearest end.
					if (currentInput == 1)
					{
						damageInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 2)
					{
						damageRangeInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 3)
					{
						speedInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 4)
					{
						explosionSizeInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 5)
					{
						explosionSizeVarianceInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 6)
					{
						explosionPowerInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 7)
					{
						recoilInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 8)
					{
						volleysInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 9)
					{
						volleyDelayInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 10)
					{
						projectilesInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 11)
					{
						spreadInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 14)
					{
						// The cast truncates toward zero, so 2 stays index 2 and 2.7 would also
						// become 2.
						instantiateObjectInput.GetComponent<TMP_Dropdown>().value = (int)convertedVar;
					}
					else if (currentInput == 19)
					{
						bounceNumberInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 20)
					{
						bounceDamageBoostInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 28)
					{
						trackingRangeInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 29)
					{
						gravityModInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 30)
					{
						accelerationInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 34)
					{
						teleportDistanceInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 35)
					{
						teleportMinYInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 36)
					{
						teleportMaxYInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 37)
					{
						nearbyDistanceInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 38)
					{
						nearbyLimitInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 39)
					{
						debuffInput.GetComponent<TMP_Dropdown>().value = (int)convertedVar;
					}
					else if (currentInput == 40)
					{
						debuffStrengthInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 41)
					{
						debuffDurationInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 42)
					{
						DOTHitsInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 43)
					{
						DOTDamageInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 44)
					{
						DOTDelayInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 47)
					{
						hitWithoutYSpeedInput.GetComponent<Slider>().value = convertedVar;
					}
					else if (currentInput == 50)
					{
						lifeTimeInput.GetComponent<Slider>().value = convertedVar;
					}
					else
					{
						// Reached when a number sits in a flag position such as 12, or in a
						// position past 53. The field is logged and skipped, and parsing goes on.
						Debug.LogError("Unable to apply variable " + currentInput + " to an integer value (" + convertedVar + ")");
					}
				}
				catch
				{
					// The flag positions are 12, 13, 15 to 18, 21 to 27, 31 to 33, 45, 46, 48, 49
					// and 51 to 53. bool.TryParse accepts "True" and "False" in any letter case.
					if (!bool.TryParse(currentValue, out boolVar))
					{
						// The text is neither a number nor a bool, for example the empty field
						// between "||". It is logged and skipped.
						Debug.LogError("Unable to apply variable " + currentInput + " to a non integer value (" + currentValue + ")");
					}
					else if (currentInput == 12)
					{
						onHitInstantiateInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 13)
					{
						onExplodeInstantiateInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 15)
					{
						onHitSplitInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 16)
					{
						onExplodeSplitInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 17)
					{
						onHitBounceInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 18)
					{
						explodeOnBounceInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 21)
					{
						onApexInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 22)
					{
						onApexStopInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 23)
					{
						onApexExplodeInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 24)
					{
						onApexShootInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 25)
					{
						onApexSplitInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 26)
					{
						guidedInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 27)
					{
						trackingInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 31)
					{
						ignoresGroundInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 32)
					{
						ignoresArmorInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 33)
					{
						proximityExplodeInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 45)
					{
						teleportSelfToHitInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 46)
					{
						hitWithoutYInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 48)
					{
						hitStickInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 49)
					{
						hitStickTonkInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 51)
					{
						startLifeTimeOnHitInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 52)
					{
						startLifeTimeOnStickInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else if (currentInput == 53)
					{
						explodeOnExpireInput.GetComponent<Toggle>().isOn = boolVar;
					}
					else
					{
						// Reached when a bool sits in a numeric position, or in a position past
						// 53.
						Debug.LogError("Unable to apply variable " + currentInput + " to a non integer value (" + currentValue + ")");
					}
				}
				// Both of these run even after an error, so one bad field does not shift the
				// positions of the fields after it.
				currentInput++;
				currentValue = "";
			}
		}
	}

	/// <summary>
	/// Advances one page, updates the "n / 3" label, then lets CheckButtons refresh the buttons and
	/// panels.
	/// </summary>
	public void NextPage()
	{
		//There are three pages in total, 1, 2, and 3
		if (page <= 3)
		{
			page++;
			pageNumberObject.text = page.ToString() + " / 3";
		}

		// On page 3, CheckButtons makes the next button non-interactable, so the next button alone
		// cannot take the user past the last panel.
		CheckButtons();
	}

	/// <summary>
	/// Goes back one page and refreshes the label, and CheckButtons makes the previous button
	/// non-interactable again once page 1 is reached.
	/// </summary>
	public void PreviousPage()
	{
		//There are three pages in total, 1, 2, and 3
		if (page >= 1)
		{
			page--;
			pageNumberObject.text = page.ToString() + " / 3";
		}

		CheckButtons();
	}

	/// <summary>
	/// Works out the whole navigation state from page alone: whether each button is interactable
	/// and which single panel is active. Example: page 2 leaves both buttons usable and shows only
	/// page2.
	/// </summary>
	private void CheckButtons()
	{
		//Check previous button

		//Is this page the first?
		if (page == 1)
		{
			//Make button non-interactable
			previousPageButton.GetComponent<Button>().interactable = false;
		}
		else
		{
			//Make button interactable
			previousPageButton.GetComponent<Button>().interactable = true;
		}

		//Check next button

		//Is this page the last?
		if (page == 3)
		{
			//Make button non-interactable
			nextPageButton.GetComponent<Button>().interactable = false;
		}
		else
		{
			//Make button interactable
			nextPageButton.GetComponent<Button>().interactable = true;
		}

		//Update correct page object

		//Is this page page 1?
		if (page == 1)
		{
			//Make page 1 object visible
			page1.SetActive(true);
			//Make page 2 and 3 objects hidden
			page2.SetActive(false);
			page3.SetActive(false);
		}
		//Is this page page 2?
		else if (page == 2)
		{
			//Make page 2 object visible, page 1 and 3 objects hidden
			page1.SetActive(false);
			page2.SetActive(true);
			page3.SetActive(false);
		}
		//Is this page page 3?
		else if (page == 3)
		{
			//Make page 3 object visible, page 1 and 2 objects hidden
			page1.SetActive(false);
			page2.SetActive(false);
			page3.SetActive(true);
		}
	}

	// Start is called before the first frame update
	private void Start()
	{
		//Set page number
		pageNumberObject.text = page.ToString() + " / 3";

		//Set pages to correct default values

		//Set page 1 visible
		page1.SetActive(true);

		//Set hide 2 and 3
		page2.SetActive(false);
		// Start hides the other panels directly instead of calling CheckButtons, so the next
		// button keeps its scene setting until the first page change.
		page3.SetActive(false);

		//Because the button starts on page 1, we can make previous button non-interactable on start
		previousPageButton.GetComponent<Button>().interactable = false;
	}
}
