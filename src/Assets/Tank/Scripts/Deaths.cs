/*
 * Applies hits to the tank's Initialization state and stages its death. DamageTank shrinks a hit
 * by armorBlock while armor remains, wears the armor down by the raw hit, spawns floating numbers,
 * and passes the final damage to DeathCheck. DeathCheck runs once, when health first reaches zero.
 * It drops the tank from GameControl.tankList, chooses an impact, kill or extreme effect by cause
 * and hit size, then stops movement, shooting and aiming. Every effect starts from
 * SetDeadMaterial.
 */
using UnityEngine;

public class Deaths : MonoBehaviour
{
    public Material deadTexture;
    public GameObject damageNumber;
    /// <summary>
    /// Fraction of healthMax that a single tank-dealt killing hit must reach to trigger
    /// DeathExtreme.
    /// </summary>
    public float deathExtremeThreshold = 0.25f;
    private Initialization tank;
    private GameObject dmgNum;

    void Start()
    {
        tank = GetComponent<Initialization>();
    }

    public void DamageTank(float damageDealt, bool dealtByTank = true, bool ignoreArmor = false)
    {
        // Dead tanks take no further damage and show no further numbers.
        if (!tank.isDead)
        {
            int finalDamage;
            // Example: a 40-point hit with armorBlock 0.25 costs 30 health and 40 armor, and armor
            // is floored at 0; once no armor is left, the whole hit reaches health.
            if (tank.armorBlock > 0 && tank.armor > 0 && !ignoreArmor)
            {
                finalDamage = Mathf.RoundToInt(damageDealt * (1 - tank.armorBlock));
                tank.armor = tank.armor - Mathf.RoundToInt(damageDealt);
                if (tank.armor < 0)
                {
                    tank.armor = 0;
                }

                // The blue number shows the raw hit taken by the armor.
                dmgNum = Instantiate(damageNumber);
                dmgNum.GetComponent<TMPro.TextMeshPro>().color = Color.blue;
                dmgNum.transform.position = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
                dmgNum.SetActive(true);
                dmgNum.GetComponent<DamageNumber>().tank = tank;
                dmgNum.GetComponent<DamageNumber>().damage = Mathf.RoundToInt(damageDealt);
                // Random push: the int Random.Range gives -6 to 1, so the sideways and forward
                // parts range from -4 to 3, with 2 or 3 upward, applied as an instant velocity
                // change.
                dmgNum.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(Random.Range(-6, 2) + 2, Random.Range(2, 4), Random.Range(-6, 2) + 2), ForceMode.VelocityChange);
            }
            else
            {
                finalDamage = Mathf.RoundToInt(damageDealt);
            }
            // Health may go below zero here; DeathCheck treats any value at or under zero as
            // death.
            tank.healthCurrent = tank.healthCurrent - finalDamage;
            GetComponent<Deaths>().DeathCheck(finalDamage, dealtByTank);

            // A second number, without the blue tint, shows the health actually lost.
            dmgNum = Instantiate(damageNumber);
            dmgNum.transform.position = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
            dmgNum.SetActive(true);
            dmgNum.GetComponent<DamageNumber>().tank = tank;
            dmgNum.GetComponent<DamageNumber>().damage = Mathf.RoundToInt(finalDamage);
            dmgNum.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(Random.Range(-6, 2) + 2, Random.Range(2, 4), Random.Range(-6, 2) + 2), ForceMode.VelocityChange);
        }
    }

    public void DeathCheck(int damageDealt, bool dealtByTank = true)
    {
        // The isDead test keeps the death sequence to a single run even if DeathCheck is called
        // again.
        if (tank.healthCurrent <= 0 && !tank.isDead)
        {
            GameControl.tankList.Remove(GetComponent<Initialization>());
            // Damage not dealt by a tank always gives DeathImpact. Otherwise, with healthMax 200
            // and the default 0.25, a final hit of 50 or more gives DeathExtreme and a smaller one
            // gives DeathKill.
            if (!dealtByTank)
            {
                DeathImpact();
            }
            else if (damageDealt >= tank.healthMax * deathExtremeThreshold)
            {
                DeathExtreme();
            }
            else
            {
                DeathKill();
            }

            // After the effect, the hull is made heavy, its wheels are removed, and its movement
            // and shooting are disabled.
            tank.GetComponent<Rigidbody>().mass = 750;
            tank.isDead = true;
            tank.GetComponent<Movement>().DestroyWheels();
            transform.GetComponent<Movement>().enabled = false;
            transform.GetComponent<Shooting>().enabled = false;
            // Only tanks with a turret have their turret rotation flagged dead.
            if (tank.turret != Initialization.TurretParts.none)
            {
                tank.turretObject.GetComponent<TurretRotation>().isDead = true;
            }
            // The player's barrel stops following the aim and the scope is closed. Other tanks
            // lose their floating health and armor bars, and their name label is lowered to 1.75
            // to fill the space.
            if (tank.isPlayer)
            {
                tank.barrelObject.GetComponent<BarrelRotation>().isDead = true;
                tank.barrelObject.GetComponent<BarrelRotation>().ScopeOut();
            }
            else
            {
                Destroy(tank.healthDisplayBorder);
                Destroy(tank.healthDisplayBackground);
                Destroy(tank.healthDisplayBar);
                Destroy(tank.healthDisplayText);
                Destroy(tank.armorDisplayBorder);
                Destroy(tank.armorDisplayBackground);
                Destroy(tank.armorDisplayBar);
                Destroy(tank.armorDisplayText);
                tank.usernameDisplay.transform.localPosition = new Vector3(0, 1.75f, 0);
            }
        }
    }

    public void DeathImpact()
    {
        SetDeadMaterial();
    }

    /// <summary>
    /// Turretless tanks fling the barrel along transform.forward at 15 to 24. Otherwise the turret
    /// gets a random tilt of -25 to 24 degrees per axis, an upward launch of 10 to 19, and random
    /// spin, weighing 300 if closed and 250 if not.
    /// </summary>
    public void DeathKill()
    {
        SetDeadMaterial();
        if (tank.turret == Initialization.TurretParts.none)
        {
            tank.barrelObject.AddComponent<Rigidbody>();
            tank.barrelObject.GetComponent<Rigidbody>().AddRelativeForce(transform.forward * Random.Range(15, 25), ForceMode.VelocityChange);
            tank.barrelObject.GetComponent<Rigidbody>().mass = 100;
            return;
        }
        tank.turretObject.AddComponent<Rigidbody>();
        tank.turretObject.transform.localEulerAngles = new Vector3(Random.Range(-25, 25), Random.Range(-25, 25), Random.Range(-25, 25));
        tank.turretObject.GetComponent<Rigidbody>().AddRelativeForce(transform.up * Random.Range(10, 20), ForceMode.VelocityChange);
        tank.turretObject.GetComponent<Rigidbody>().AddRelativeTorque(transform.up * Random.Range(-15, 15), ForceMode.VelocityChange);
        tank.turretObject.GetComponent<Rigidbody>().AddRelativeTorque(transform.right * Random.Range(-15, 15), ForceMode.VelocityChange);
        if (tank.turret == Initialization.TurretParts.closed)
        {
            tank.turretObject.GetComponent<Rigidbody>().mass = 300;
            return;
        }
        tank.turretObject.GetComponent<Rigidbody>().mass = 250;
    }

    /// <summary>
    /// Breaks the tank apart: each listed part is retagged "Projectile", gets its mesh collider and
    /// a Rigidbody, and is blown outward from the tank's centre with radius 3.
    /// </summary>
    public void DeathExtreme()
    {
        SetDeadMaterial();
        foreach (GameObject w in tank.partList)
        {
            if (w != null)
            {
                w.tag = "Projectile";
                w.GetComponent<MeshCollider>().enabled = true;
                w.AddComponent<Rigidbody>();
                // ForceMode.VelocityChange ignores mass, so setting the mass afterwards affects
                // only later collisions; names not matched below keep Rigidbody's default mass of
                // 1.
                w.GetComponent<Rigidbody>().AddExplosionForce(Random.Range(10, 25), tank.transform.position, 3, 0, ForceMode.VelocityChange);
                if (w.name == "Armor - Back")
                {
                    w.GetComponent<Rigidbody>().mass = 75;
                }
                else if (w.name == "Armor - Front")
                {
                    w.GetComponent<Rigidbody>().mass = 75;
                }
                else if (w.name == "Armor - Left")
                {
                    w.GetComponent<Rigidbody>().mass = 25;
                }
                else if (w.name == "Armor - Right")
                {
                    w.GetComponent<Rigidbody>().mass = 25;
                }
                else if (w.name == "Armor - Front Corner L")
                {
                    w.GetComponent<Rigidbody>().mass = 20;
                }
                else if (w.name == "Armor - Front Corner R")
                {
                    w.GetComponent<Rigidbody>().mass = 20;
                }
                else if (w.name == "Armor - Lower Glacis Back")
                {
                    w.GetComponent<Rigidbody>().mass = 75;
                }
                else if (w.name == "Armor - Lower Glacis Front")
                {
                    w.GetComponent<Rigidbody>().mass = 75;
                }
                else if (w.name == "Armor - Top B")
                {
                    w.GetComponent<Rigidbody>().mass = 80;
                }
                else if (w.name == "Armor - Top F")
                {
                    w.GetComponent<Rigidbody>().mass = 30;
                }
                else if (w.name == "Armor - Top Corner L")
                {
                    w.GetComponent<Rigidbody>().mass = 25;
                }
                else if (w.name == "Armor - Top Corner R")
                {
                    w.GetComponent<Rigidbody>().mass = 25;
                }
                else if (w.name == "Armor - Top Full")
                {
                    w.GetComponent<Rigidbody>().mass = 150;
                }
                else if (w.name == "Barrel - Standard")
                {
                    w.GetComponent<Rigidbody>().mass = 100;
                }
                else if (w.name == "Barrel - Suppressed")
                {
                    w.GetComponent<Rigidbody>().mass = 100;
                }
                else if (w.name == "Girder - L" || w.name == "Girder - R" || w.name == "Girder - Side Skirt L" || w.name == "Girder - Side Skirt R")
                {
                    w.GetComponent<Rigidbody>().mass = 40;
                }
                else if (w.name == "Turret - Closed")
                {
                    w.GetComponent<Rigidbody>().mass = 200;
                }
                else if (w.name == "Turret - None")
                {
                    w.GetComponent<Rigidbody>().mass = 40;
                }
                else if (w.name == "Turret - Open")
                {
                    w.GetComponent<Rigidbody>().mass = 150;
                }
                else if (w.name == "Wheels - Bare L1" || w.name == "Wheels - Bare L2" || w.name == "Wheels - Bare L3" || w.name == "Wheels - Bare L4" || w.name == "Wheels - Bare L5" 
                      || w.name == "Wheels - Bare R1" || w.name == "Wheels - Bare R2" || w.name == "Wheels - Bare R3" || w.name == "Wheels - Bare R4" || w.name == "Wheels - Bare R5")
                {
                    w.GetComponent<Rigidbody>().mass = 10;
                }
                else if (w.name == "Wheels - L1" || w.name == "Wheels - L2" || w.name == "Wheels - L3" || w.name == "Wheels - L4" || w.name == "Wheels - L5" || w.name == "Wheels - LB" || w.name == "Wheels - LF" 
                      || w.name == "Wheels - R1" || w.name == "Wheels - R2" || w.name == "Wheels - R3" || w.name == "Wheels - R4" || w.name == "Wheels - R5" || w.name == "Wheels - RB" || w.name == "Wheels - RF")
                {
                    w.GetComponent<Rigidbody>().mass = 5;
                }
            }
        }
    }

    /// <summary>
    /// Null entries in partList are skipped here and in DeathExtreme, so destroyed parts do not
    /// stop the loop.
    /// </summary>
    public void SetDeadMaterial()
    {
        transform.GetComponent<Renderer>().material = deadTexture;
        foreach (GameObject w in tank.partList)
        {
            if (w != null)
            {
                w.GetComponent<Renderer>().material = deadTexture;
            }
        }
    }
}
