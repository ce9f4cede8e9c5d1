/*
 * Holds game-wide settings and helpers for a Unity tank game. On Awake it sets a static
 * self-reference, loads key bindings from PlayerPrefs with defaults, caches the scene's terrain
 * collider, caps the frame rate and loads weapon prefabs sorted by name. ApplyControls writes the
 * current bindings back to PlayerPrefs through gc, so a GameControl must have woken first.
 * DealDamage applies damage to any object with an Initialization component, and SpawnTonk
 * instantiates the prefab held in Tonk as a randomly built enemy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour
{

    /// <summary>
    /// Only the first instance to run Awake is stored here, but every instance still overwrites
    /// Tonk, terrain and WeaponList with its own values.
    /// </summary>
    public static GameControl gc;
    public KeyCode forward { get; set; }
    public KeyCode backward { get; set; }
    public KeyCode left { get; set; }
    public KeyCode right { get; set; }
    public KeyCode handBrake { get; set; }
    public KeyCode inventory { get; set; }
    public static bool friendlyFire = false;
    public static bool respawning = false;
    public static float respawnTime = 10f;
    public static int lives = 1;
    public static List<Initialization> tankList = new List<Initialization>();
    public GameObject displayTonk;
    static public GameModes gameMode;
    static public GameObject Tonk;
    public static GameObject[] WeaponList;
    public static TerrainCollider terrain;
    public enum Debuffs
    {
        Slowness,
        Blindness,
        Stun,
        Inverted,
        Slowloading,
        Inaccuracy,
        Weaponloss,
        Damagedampen,
        Deafen
    }

    public enum Buffs
    {
        Speed,
        Quickloading,
        Regeneration,
        Shield,
        Accuracy,
        Damageboost
    }

    public enum GameModes
    {
        FiringRange,
    }

    private void Awake()
    {
        if (gc == null)
        { // if the game control reference is empty, give a value
            gc = this;
        }

        // Enum.Parse throws if a saved string is not a KeyCode name; ApplyControls saves with
        // ToString, so its values parse back.
        forward = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("forwardKey", "W"));
        backward = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("backwardKey", "S"));
        left = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("leftKey", "A"));
        right = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rightKey", "D"));
        inventory = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("inventoryKey", "I"));
        handBrake = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("handBrakeKey", "Space"));
        Tonk = displayTonk;
        terrain = FindObjectOfType<TerrainCollider>();
        Application.targetFrameRate = 60;
        WeaponList = Resources.LoadAll<GameObject>("Weapons");
        // Every prefab under Resources/Weapons needs a WeaponBasic component, or reading
        // weaponName on the null result throws and the sort fails.
        WeaponList = WeaponList.OrderBy(x => x.GetComponent<WeaponBasic>().weaponName).ToArray(); //orders alphabetically by weapon name
    }

    public static void DealDamage(GameObject targetGameObject, float damageDealt, bool dealtByTank = true)
    {
        if (targetGameObject.GetComponent<Initialization>() == null)
        {
            return; //makes sure it's a tank being targeted
        }
        Initialization target = targetGameObject.GetComponent<Initialization>();
        int armorDamage;
        // Armor absorbs only while both block and armor are positive. With damageDealt 20,
        // armorBlock 0.25 and armor 10, health loses round(20 * 0.75) = 15, and armor drops by the
        // full 20 to -10 before being clamped to 0.
        if (target.armorBlock > 0 && target.armor > 0)
        {
            armorDamage = Mathf.RoundToInt(damageDealt * (1 - target.armorBlock));
            target.armor -= Mathf.RoundToInt(damageDealt);
            if (target.armor < 0) { target.armor = 0; }
        }
        else
        { armorDamage = Mathf.RoundToInt(damageDealt); }

        target.healthCurrent -= armorDamage;
        // DeathCheck receives the damage after armor reduction, not the raw amount.
        target.GetComponent<Deaths>().DeathCheck(armorDamage, dealtByTank);
    }

    public static void ApplyControls()
    {
        PlayerPrefs.SetString("forwardKey", gc.forward.ToString());
        PlayerPrefs.SetString("backwardKey", gc.backward.ToString());
        PlayerPrefs.SetString("leftKey", gc.left.ToString());
        PlayerPrefs.SetString("rightKey", gc.right.ToString());
        PlayerPrefs.SetString("inventoryKey", gc.inventory.ToString());
        PlayerPrefs.SetString("handBrakeKey", gc.handBrake.ToString());
    }

    public void SpawnTonk()
    {
        // Integer Random.Range excludes its upper bound, so x and z fall in -90..89 and yaw in
        // -180..179.
        Initialization tonk = Instantiate(Tonk, new Vector3(Random.Range(-90, 90), 1f, Random.Range(-90, 90)), Quaternion.Euler(0f, Random.Range(-180, 180), 0f)).GetComponent<Initialization>();
        tonk.isPlayer = false;
        tonk.isFriendly = false;
        tonk.name = "Tonk";
        // Random.Range(1, 4) returns 1, 2 or 3, so each of the three options below has a
        // one-in-three chance; the same draw is repeated for every part.
        int i = Random.Range(1, 4);
        if (i == 1) { tonk.tracks = Initialization.TrackParts.metal; }
        else if (i == 2) { tonk.tracks = Initialization.TrackParts.rubber; }
        else { tonk.tracks = Initialization.TrackParts.wheels; }
        i = Random.Range(1, 4);
        if (i == 1) { tonk.girders = Initialization.GirderParts.girder; }
        else if (i == 2) { tonk.girders = Initialization.GirderParts.sideSkirts; }
        else { tonk.girders = Initialization.GirderParts.none; }
        i = Random.Range(1, 4);
        if (i == 1) { tonk.armorLevel = Initialization.ArmorParts.light; }
        else if (i == 2) { tonk.armorLevel = Initialization.ArmorParts.medium; }
        else { tonk.armorLevel = Initialization.ArmorParts.heavy; }
        i = Random.Range(1, 4);
        if (i == 1) { tonk.turret = Initialization.TurretParts.closed; }
        else if (i == 2) { tonk.turret = Initialization.TurretParts.open; }
        else { tonk.turret = Initialization.TurretParts.none; }
        i = Random.Range(1, 4);
        if (i == 1) { tonk.barrel = Initialization.BarrelParts.rifled; }
        else if (i == 2) { tonk.barrel = Initialization.BarrelParts.smooth; }
        else { tonk.barrel = Initialization.BarrelParts.suppressed; }
    }
}
