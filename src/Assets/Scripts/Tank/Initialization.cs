/*
 * Assembles a configurable tank when the scene starts and derives its combat and movement stats
 * from the chosen parts. Start registers the tank in GameControl.tankList, reads mouse
 * sensitivities from PlayerPrefs and, for non-player tanks, removes both cameras and hides the
 * general HUD. It then works through the track, girder, armor, turret and barrel choices in that
 * order. For each one it destroys the child objects of the variants not chosen, collects the kept
 * pieces in partList, and reparents the aim camera, muzzle flash, barrel and muzzle so they follow
 * the chosen turret and barrel. Finally it sums per-part stat modifiers, applies them to the base
 * fields and attaches a Shooting component.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The public stat fields hold inspector-set base values only until Start runs. Start then
/// overwrites healthMax, armorBlock, damageMod, accuracy, reloadSpeed, turretRotationRate,
/// acceleration, maxSpeed, turnRate, totalMass and healthCurrent with part-adjusted results.
/// </summary>
public class Initialization : MonoBehaviour
{
    /// <summary>
    /// Each part choice decides which child objects of the tank survive Start and which stat
    /// modifiers are added to the accumulators.
    /// </summary>
    public enum ArmorParts { light, medium, heavy };
    public enum BarrelParts { rifled, smooth, suppressed };
    public enum GirderParts { girder, sideSkirts, none };
    public enum TrackParts { rubber, metal, wheels };
    public enum TurretParts { closed, open, none };

    [Header("Teams")]
    public bool isFriendly = true;
    public bool isPlayer = true;

    [Header("Health")]
    public int healthMax = 500;
    public int healthCurrent = 500;
    public int armor = 100;
    public bool isDead = false;
    /// <summary>
    /// Acts as a base that Start adds the summed armor modifiers to. With the default 0, heavy
    /// armor plus side skirts on rubber tracks gives 0.2 + 0.15 = 0.35.
    /// </summary>
    public float armorBlock = 0;
    public float maxSpeed = 30;
    public float damageThreshold = 0.75f;
    public float maxSpeedDamage = 0.25f;
    public float turnRate = 45;

    [Header("Turret")]
    public float turretRotationRate = 90f;
    public float verticalClampTopTurret = -45f;
    public float verticalClampBottomTurret = 10;
    public float verticalClampTopNoTurret = -45;
    public float verticalClampBottomNoTurret = 5;
    public float horizontalClamp = 30f;

    [Header("Movement")]
    public float velocity;

    [Header("Sensitivity")]
    public float sensitivity;
    public float sensitivityScoped;
    public float sensitivityCurrent;

    [Header("Shooting Stats")]
    public float accuracy = 10f;
    public float reloadSpeed = 5f;
    /// <summary>
    /// Set to the final part-adjusted reloadSpeed at the end of Start.
    /// </summary>
    public  float reloadTime;
    public float damageMod = 1f;
    public ArmorParts armorLevel = ArmorParts.medium;

    [Header("Read Only")]
    public int totalMass = 750;
    /// <summary>
    /// Base value that Start multiplies by the summed acceleration multiplier and then by 2.
    /// </summary>
    public float acceleration = 200f;
    public float power;
    
    [Header("Part List")]
    readonly bool temp;

    public TrackParts tracks;
    public GirderParts girders;
    public TurretParts turret;
    public BarrelParts barrel;

    /// <summary>
    /// Filled during Start with the GameObjects of the kept part pieces, in the order tracks,
    /// girders, armor, turret, barrel. Pieces destroyed in Start are never added, so light armor
    /// and the none girder contribute nothing.
    /// </summary>
    public List<GameObject> partList = new List<GameObject>();


    [Header("HUD - General")]

    public GameObject healthHUD;
    public GameObject healthBar;
    public GameObject healthText;
    public GameObject armorHUD;
    public GameObject armorBar;
    public GameObject armorText;
    public GameObject powerHUD;
    public GameObject powerBar;
    public GameObject weaponName;
    public GameObject weaponImage;
    public GameObject weaponAmount;
    public GameObject speedHUD;
    public GameObject speedText;
    public GameObject speedometerHUD;
    public GameObject speedometerBar;
    public GameObject speedometerLimit;
    public GameObject reloadHUD;
    public GameObject reloadBar;

    [Header("HUD - Aim")]

    public GameObject aimCornerTL;
    public GameObject aimCornerTR;
    public GameObject aimCornerBL;
    public GameObject aimCornerBR;
    public GameObject aimWallT;
    public GameObject aimWallB;
    public GameObject aimWallL;
    public GameObject aimWallR;
    public GameObject aimGuidelineL;
    public GameObject aimGuidelineR;
    public GameObject aimPowerHUD;
    public GameObject aimPowerBar;
    public GameObject aimReloadHUD;
    public GameObject aimReloadBar;
    public GameObject aimDot;
    public GameObject aimChasseDirection;
    public GameObject aimTurretDirection;
    public GameObject aimCameraDirection;

    [Header("HUD - Third Person")]

    public GameObject displayParent;
    public GameObject healthDisplayBorder;
    public GameObject healthDisplayBackground;
    public GameObject healthDisplayBar;
    public GameObject healthDisplayText;
    public GameObject armorDisplayBorder;
    public GameObject armorDisplayBackground;
    public GameObject armorDisplayBar;
    public GameObject armorDisplayText;
    public GameObject usernameDisplay;

    public bool paused;
    public bool inventoryOpen;
    public bool isCurrentlyShooting;
    public GameObject barrelObject;
    public GameObject turretObject;
    public GameObject cameraThirdPerson;
    public GameObject cameraAim;
    public GameObject muzzleFlash;
    public GameObject muzzle;

    /// <summary>
    /// Per-stat modifier accumulators. As fields they start at 0, each part branch adds to them,
    /// and a base of 1 is added to the multiplicative ones before they are applied.
    /// </summary>
    float healthMaxT;
    float armorBlockT;
    float damageModT;
    float accuracyT;
    float reloadSpeedT;
    float turretRotationRateT;
    float accelerationT;
    float maxSpeedT;
    float turnRateT;



    /// <summary>
    /// Runs once. Every transform.Find here needs the named child to exist: a missing child makes
    /// Find return null, and the following .gameObject access then throws. Find with a plain name
    /// only searches direct children, so each part must still sit directly under this transform
    /// when it is looked up.
    /// </summary>
    void Start()
    {
        // Adds this tank to the static list held by GameControl before any part setup happens.
        GameControl.tankList.Add(this);
        if(isPlayer)
        {
            // Only the player's tank locks the cursor.
            Cursor.lockState = CursorLockMode.Locked;
        }

        // Sensitivities are stored negated. PlayerPrefs.GetFloat returns 0 for a missing key, so
        // an unset preference yields zero sensitivity.
        sensitivity = -PlayerPrefs.GetFloat("sensitivity");
        sensitivityScoped = -PlayerPrefs.GetFloat("sensitivityScoped");
        sensitivityCurrent = sensitivity;
        // These references are cached before the part selection below reparents Camera - Aim and
        // MuzzleFlash. Reparenting moves the objects, so the cached references still point at them
        // afterwards.
        cameraThirdPerson = transform.Find("Camera - Third Person").gameObject;
        cameraAim = transform.Find("Camera - Aim").gameObject;
        muzzleFlash = transform.Find("MuzzleFlash").gameObject;
        muzzle = transform.Find("Muzzle").gameObject;
        GetComponent<TankColorSwap>().ChangeColor(isFriendly);


        // AI tanks lose both cameras and every general HUD element. Destroy is deferred until the
        // end of the frame, so the later Find of Camera - Aim and the cameraAim.SetActive call
        // still reach the object during this Start.
        if (!isPlayer)
        {
            Destroy(cameraThirdPerson);
            Destroy(cameraAim);
            healthHUD.SetActive(false);
            healthBar.SetActive(false);
            healthText.SetActive(false);
            armorHUD.SetActive(false);
            armorBar.SetActive(false);
            armorText.SetActive(false);
            powerHUD.SetActive(false);
            powerBar.SetActive(false);
            weaponName.SetActive(false);
            weaponImage.SetActive(false);
            weaponAmount.SetActive(false);
            speedHUD.SetActive(false);
            speedText.SetActive(false);
            speedometerHUD.SetActive(false);
            speedometerBar.SetActive(false);
            speedometerLimit.SetActive(false);
            reloadHUD.SetActive(false);
            reloadBar.SetActive(false);
        }

        

        // Track part selection 
        if (tracks == TrackParts.rubber || tracks == TrackParts.metal)
        {
            // Rubber and metal tracks share the tracked wheel set. The bare set is removed and the
            // sixteen tracked pieces, wheels plus both track belts, are kept.
            Destroy(transform.Find("Wheels - Bare").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - L1").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - L2").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - L3").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - L4").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - L5").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - LB").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - LF").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - R1").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - R2").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - R3").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - R4").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - R5").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - RB").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - RF").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - Tracks L").gameObject);
            partList.Add(transform.Find("Wheels - Tracked").Find("Wheels - Tracks R").gameObject);

        }
        else
        {
            // Any other track value keeps the ten bare wheels and removes the tracked set.
            Destroy(transform.Find("Wheels - Tracked").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare L1").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare L2").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare L3").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare L4").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare L5").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare R1").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare R2").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare R3").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare R4").gameObject);
            partList.Add(transform.Find("Wheels - Bare").Find("Wheels - Bare R5").gameObject);
        }


        // Girder part selection
        if (girders != GirderParts.girder && girders != GirderParts.sideSkirts)
        {
            // The none girder option removes both girders and both side skirts and adds nothing to
            // partList.
            Destroy(transform.Find("Girder - L").gameObject);
            Destroy(transform.Find("Girder - R").gameObject);
            Destroy(transform.Find("Girder - Side Skirt L").gameObject);
            Destroy(transform.Find("Girder - Side Skirt R").gameObject);
        }
        else if (girders != GirderParts.sideSkirts)
        {
            // A plain girder drops the side skirts and keeps only the two girders.
            Destroy(transform.Find("Girder - Side Skirt L").gameObject);
            Destroy(transform.Find("Girder - Side Skirt R").gameObject);
            partList.Add(transform.Find("Girder - L").gameObject);
            partList.Add(transform.Find("Girder - R").gameObject);
        }
        else
        {
            // Side skirts keep all four pieces, the girders included.
            partList.Add(transform.Find("Girder - L").gameObject);
            partList.Add(transform.Find("Girder - R").gameObject);
            partList.Add(transform.Find("Girder - Side Skirt L").gameObject);
            partList.Add(transform.Find("Girder - Side Skirt R").gameObject);
        }


        // Armor part selection
        if (armorLevel != ArmorParts.medium && armorLevel != ArmorParts.heavy)
        {
            // Light armor destroys the four medium plates and their parent. The next check then
            // removes the heavy set, so light armor lists no armor pieces.
            Destroy(transform.Find("Armor - Medium").Find("Armor - Back").gameObject);
            Destroy(transform.Find("Armor - Medium").Find("Armor - Front").gameObject);
            Destroy(transform.Find("Armor - Medium").Find("Armor - Left").gameObject);
            Destroy(transform.Find("Armor - Medium").Find("Armor - Right").gameObject);
            Destroy(transform.Find("Armor - Medium").gameObject);
        }
        if (armorLevel != ArmorParts.heavy)
        {
            // Both light and medium drop the heavy set. Only medium lists its four plates, because
            // light already destroyed them above.
            Destroy(transform.Find("Armor - Heavy").gameObject);
            if (armorLevel == ArmorParts.medium)
            {
                partList.Add(transform.Find("Armor - Medium").Find("Armor - Back").gameObject);
                partList.Add(transform.Find("Armor - Medium").Find("Armor - Front").gameObject);
                partList.Add(transform.Find("Armor - Medium").Find("Armor - Left").gameObject);
                partList.Add(transform.Find("Armor - Medium").Find("Armor - Right").gameObject);
            }
        }
        // The heavy top plating depends on the turret. With a turret, the split Top F and Top B
        // plates are kept and Top Full is destroyed; without one, Top Full is kept instead.
        if (armorLevel == ArmorParts.heavy && turret != TurretParts.none)
        {
            Destroy(transform.Find("Armor - Heavy").Find("Armor - Top Full").gameObject);
            partList.Add(transform.Find("Armor - Heavy").Find("Armor - Top F").gameObject);
            partList.Add(transform.Find("Armor - Heavy").Find("Armor - Top B").gameObject);
        }
        else if (armorLevel == ArmorParts.heavy)
        {
            Destroy(transform.Find("Armor - Heavy").Find("Armor - Top F").gameObject);
            Destroy(transform.Find("Armor - Heavy").Find("Armor - Top B").gameObject);
            partList.Add(transform.Find("Armor - Heavy").Find("Armor - Top Full").gameObject);
        }
        if (armorLevel == ArmorParts.heavy)
        {
            // Heavy armor builds on the medium plates. It keeps and lists the four medium pieces
            // together with six more heavy pieces.
            partList.Add(transform.Find("Armor - Medium").Find("Armor - Back").gameObject);
            partList.Add(transform.Find("Armor - Medium").Find("Armor - Front").gameObject);
            partList.Add(transform.Find("Armor - Medium").Find("Armor - Left").gameObject);
            partList.Add(transform.Find("Armor - Medium").Find("Armor - Right").gameObject);
            partList.Add(transform.Find("Armor - Heavy").Find("Armor - Front Corner L").gameObject);
            partList.Add(transform.Find("Armor - Heavy").Find("Armor - Front Corner R").gameObject);
            partList.Add(transform.Find("Armor - Heavy").Find("Armor - Lower Glacis Back").gameObject);
            partList.Add(transform.Find("Armor - Heavy").Find("Armor - Lower Glacis Front").gameObject);
            partList.Add(transform.Find("Armor - Heavy").Find("Armor - Top Corner L").gameObject);
            partList.Add (transform.Find("Armor - Heavy").Find("Armor - Top Corner R").gameObject);
        }


        // Turret part selection
        if (turret == TurretParts.closed)
        {
            // Closed and open turrets get a TurretRotation component at runtime. The none choice
            // gets no TurretRotation, and Start does not assign turretObject for it.
            turretObject = transform.Find("Turret - Closed").gameObject;
            turretObject.AddComponent<TurretRotation>();
            Destroy(transform.Find("Turret - Open").gameObject);
            Destroy(transform.Find("Turret - None").gameObject);
            partList.Add(transform.Find("Turret - Closed").gameObject);
        }
        else if (turret == TurretParts.open)
        {
            turretObject = transform.Find("Turret - Open").gameObject;
            turretObject.AddComponent<TurretRotation>();
            Destroy(transform.Find("Turret - Closed").gameObject);
            Destroy(transform.Find("Turret - None").gameObject);
            partList.Add(transform.Find("Turret - Open").gameObject);
        }
        else
        {
            // Turretless: both turret meshes are removed and only Turret - None is listed.
            Destroy(transform.Find("Turret - Closed").gameObject);
            Destroy(transform.Find("Turret - Open").gameObject);
            partList.Add(transform.Find("Turret - None").gameObject);
        }


        // Barrel part selection
        if (barrel != BarrelParts.suppressed)
        {
            // The aim camera is parented to the kept barrel before that barrel is moved under the
            // turret further down. The camera therefore ends up following both the barrel and the
            // turret.
            transform.Find("Camera - Aim").parent = transform.Find("Barrel - Standard");
            Destroy(transform.Find("Barrel - Suppressed").gameObject);
            // BarrelRotation has to be added here, because the turretless branch below reads it
            // with GetComponent to clear isThereTurret.
            transform.Find("Barrel - Standard").gameObject.AddComponent<BarrelRotation>();
            partList.Add(transform.Find("Barrel - Standard").gameObject);
        }
        else
        {
            transform.Find("Camera - Aim").parent = transform.Find("Barrel - Suppressed");
            Destroy(transform.Find("Barrel - Standard").gameObject);
            transform.Find("Barrel - Suppressed").gameObject.AddComponent<BarrelRotation>();
            partList.Add(transform.Find("Barrel - Suppressed").gameObject);
        }


        // Rifled and smooth share the standard barrel, so only the suppressed choice moves the
        // muzzle flash onto the suppressed barrel.
        if (barrel == BarrelParts.rifled || barrel == BarrelParts.smooth)
        {
            transform.Find("MuzzleFlash").parent = transform.Find("Barrel - Standard");
        }
        else
        {
            transform.Find("MuzzleFlash").parent = transform.Find("Barrel - Suppressed");
        }


        // Final set up - aligns components properly
        if (turret != TurretParts.none)
        {
            // The kept barrel is stored as barrelObject and moved under the kept turret. The
            // lookup by name still works here because the barrel remains a direct child of this
            // transform until this move.
            if (turret == TurretParts.closed)
            {
                if (barrel == BarrelParts.rifled || barrel == BarrelParts.smooth)
                {
                    barrelObject = transform.Find("Barrel - Standard").gameObject;
                    barrelObject.transform.parent = transform.Find("Turret - Closed");
                }
                else
                {
                    barrelObject = transform.Find("Barrel - Suppressed").gameObject;
                    barrelObject.transform.parent = transform.Find("Turret - Closed");
                }
            }
            else
            {
                if (barrel == BarrelParts.rifled || barrel == BarrelParts.smooth)
                {
                    barrelObject = transform.Find("Barrel - Standard").gameObject;
                    barrelObject.transform.parent = transform.Find("Turret - Open");
                }
                else
                {
                    barrelObject = transform.Find("Barrel - Suppressed").gameObject;
                    barrelObject.transform.parent = transform.Find("Turret - Open");
                }
            }
            
        }
        else
        {
            // Without a turret the barrel stays on the hull, and its BarrelRotation is told there
            // is no turret.
            if (barrel == BarrelParts.rifled || barrel == BarrelParts.smooth)
            {
                barrelObject = transform.Find("Barrel - Standard").gameObject;
            }
            else
            {
                barrelObject = transform.Find("Barrel - Suppressed").gameObject;
            }
            barrelObject.GetComponent<BarrelRotation>().isThereTurret = false;
        }

        // Every branch above assigns barrelObject, so the muzzle can be parented to it
        // unconditionally.
        muzzle.transform.parent = barrelObject.transform;

        #region stats

        // Per-part stat modifiers. Most fractional values become multipliers once the base of 1 is
        // added. Accuracy and turn-rate entries are raw amounts added to the base stat, and
        // armorBlock entries are raw fractions added the same way.
        if (tracks == TrackParts.rubber)
        {
            healthMaxT += 0f;
            armorBlockT += 0f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT += 0f;
            maxSpeedT += 0f;
            turnRateT += 0;
            totalMass += 170;
        }
        else if (tracks == TrackParts.metal)
        {
            healthMaxT += 0.1f;
            armorBlockT += 0.05f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT -= 0.15f;
            maxSpeedT -= 0.15f;
            turnRateT += 0;
            totalMass += 170;
        }
        else
        {
            healthMaxT -= 0.05f;
            armorBlockT += 0f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT += 0.1f;
            maxSpeedT += 0.1f;
            turnRateT += 0;
            totalMass += 100;
        }
        
        if (girders == GirderParts.girder)
        {
            healthMaxT += 0f;
            armorBlockT += 0f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT += 0f;
            maxSpeedT += 0f;
            turnRateT += 0;
            totalMass += 80;
        }
        else if (girders == GirderParts.sideSkirts)
        {
            healthMaxT += 0.05f;
            armorBlockT += 0.15f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT -= 0.1f;
            maxSpeedT -= 0.1f;
            turnRateT -= 15;
            totalMass += 80;
        }
        else
        {
            // The none girder adds no mass, while the girder and side-skirt choices each add 80.
            healthMaxT -= 0.05f;
            armorBlockT += 0f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT += 0.1f;
            maxSpeedT += 0.1f;
            turnRateT += 0f;
        }

        // Medium armor is the neutral reference and changes only mass.
        if (armorLevel == ArmorParts.medium)
        {
            healthMaxT += 0f;
            armorBlockT += 0f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT += 0f;
            maxSpeedT += 0f;
            turnRateT += 0f;
            totalMass += 200;
        }
        else if (armorLevel == ArmorParts.heavy)
        {
            healthMaxT += 0.15f;
            armorBlockT += 0.2f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT -= 0.2f;
            maxSpeedT -= 0.2f;
            turnRateT += 0;
            totalMass += 510;
        }
        else
        {
            // Light armor takes 20% off health, adds 30% to acceleration and top speed, and adds
            // no mass.
            healthMaxT -= 0.2f;
            armorBlockT += 0f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT += 0.3f;
            maxSpeedT += 0.3f;
            turnRateT += 0f;
        }

        if (turret == TurretParts.closed)
        {
            healthMaxT += 0f;
            armorBlockT += 0f;
            damageModT += 0f;
            accuracyT += 0f;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT += 0f;
            maxSpeedT += 0f;
            turnRateT += 0;
            totalMass += 200;
        }
        else if (turret == TurretParts.none)
        {
            // A turretless tank takes 0.5 off the turret rotation multiplier, halving that rate,
            // and loses 10 accuracy points.
            healthMaxT += 0f;
            armorBlockT += 0f;
            damageModT += 0.05f;
            accuracyT -= 10;
            reloadSpeedT += 0f;
            turretRotationRateT -= 0.5f;
            accelerationT += 0f;
            maxSpeedT += 0f;
            turnRateT += 0;
            totalMass += 40;
        }
        else
        {
            healthMaxT -= 0.1f;
            armorBlockT += 0f;
            damageModT += 0f;
            accuracyT -= 5;
            reloadSpeedT -= 0.1f;
            turretRotationRateT += 0.1f;
            accelerationT += 0f;
            maxSpeedT += 0f;
            turnRateT += 0;
            totalMass += 150;
        }

        // Rifled is the neutral barrel. Smooth and suppressed shift damage, accuracy and reload by
        // equal amounts in opposite directions.
        if (barrel == BarrelParts.rifled)
        {
            healthMaxT += 0f;
            armorBlockT += 0f;
            damageModT += 0f;
            accuracyT += 0;
            reloadSpeedT += 0f;
            turretRotationRateT += 0f;
            accelerationT += 0f;
            maxSpeedT += 0f;
            turnRateT += 0;
        }
        else if (barrel == BarrelParts.smooth)
        {
            healthMaxT += 0f;
            armorBlockT += 0f;
            damageModT += 0.1f;
            accuracyT += 5;
            reloadSpeedT += 0.1f;
            turretRotationRateT += 0f;
            accelerationT += 0f;
            maxSpeedT += 0f;
            turnRateT += 0;
        }
        else
        {
            healthMaxT += 0f;
            armorBlockT += 0f;
            damageModT -= 0.1f;
            accuracyT -= 5;
            reloadSpeedT -= 0.1f;
            turretRotationRateT += 0f;
            accelerationT += 0f;
            maxSpeedT += 0f;
            turnRateT += 0;
        }

        //Tank default values

        healthMaxT += 1;
        armorBlockT += 0f;
        damageModT += 1;
        accuracyT += 0f;
        reloadSpeedT += 1;
        turretRotationRateT += 1;
        accelerationT += 1;
        maxSpeedT += 1;
        turnRateT += 0;
        totalMass += 100;

        // healthMax is scaled and rounded to an int. With the default 500 and healthMaxT = 1 + 0.1
        // (metal tracks) + 0.05 (side skirts) + 0.15 (heavy armor) = 1.3, it becomes 650.
        healthMax = Mathf.RoundToInt(healthMax * healthMaxT);
        armorBlock = armorBlock + armorBlockT;
        damageMod = damageMod * damageModT;
        // Accuracy and turnRate take their modifiers additively. A turretless tank with a smooth
        // barrel gets 10 - 10 + 5 = 5 accuracy, and side skirts take the turn rate from 45 to 30.
        accuracy = accuracy +  accuracyT;
        // As an example, an open turret with a suppressed barrel gives reloadSpeedT = 1 - 0.1 -
        // 0.1 = 0.8, so the reload becomes 5 × 0.8 = 4.
        reloadSpeed = reloadSpeed * reloadSpeedT;
        turretRotationRate =  turretRotationRate * turretRotationRateT;

        // Acceleration carries an extra factor of 2. Metal tracks, side skirts and heavy armor
        // give accelerationT = 1 - 0.15 - 0.1 - 0.2 = 0.55, so the result is 200 × 0.55 × 2 = 220.
        acceleration = acceleration * accelerationT*2;
        maxSpeed = maxSpeed * maxSpeedT;
        turnRate = turnRate + turnRateT;

        #endregion

        // The reload timer starts at the final reload value.
        reloadTime = reloadSpeed;
        muzzleFlash.GetComponent<MeshRenderer>().enabled = false;
        // Shooting is attached only after every stat and the barrel and muzzle parenting are
        // final.
        gameObject.AddComponent<Shooting>();
        // This also works for AI tanks, because their destroyed aim camera still exists until the
        // frame ends.
        cameraAim.SetActive(false);
        // Current health is reset to the scaled maximum, replacing the inspector value.
        healthCurrent = healthMax;
    }
}
