/*
 * Charges and fires the player tank's selected weapon. Holding the left mouse button raises power
 * toward 1. Releasing at 0.1 or more starts ShootProjectiles, which fires volleyCount volleys of
 * staggerCount projectiles each, scaled by the charge, then clears canShoot. Update sees that and
 * starts Reloading, which counts tank.reloadTime down before canShoot returns. Stats come from the
 * prefab's WeaponBasic, or from CustomWeaponCreation when the prefab is named "Custom Weapon".
 * Each shot takes one from Inventory.WeaponCount, and NewWeapon picks another weapon when a count
 * reaches zero.
 */
using System.Collections;
using UnityEngine;

public class Shooting : MonoBehaviour
{
    //Necessary to shoot any weapon
    public int weapon;
    /// <summary>
    /// Refreshed every Update from WeaponList[weapon].
    /// </summary>
    GameObject projectile;
    /// <summary>
    /// Last spawned projectile; it also supplies volleyDelay for non-custom weapons.
    /// </summary>
    GameObject projectilePhysical;
    /// <summary>
    /// Copied when the trigger is released, before ShootProjectiles starts.
    /// </summary>
    int volleyCount;
    int staggerCount;
    Initialization tank;
    GameObject barrel;
    GameObject muzzleFlash;

    /// <summary>
    /// Starts false, so the first Update runs Reloading before the first shot is allowed.
    /// </summary>
    bool canShoot;
    bool reloading;
    /// <summary>
    /// Charge from 0 to 1. Inventory.OpenInventory zeroes it.
    /// </summary>
    public float power;

    float extraSpread;

    //Gets a new weapon index, usually after changing weapons
    public void NewWeapon()
    {
        bool loop = true;

        // Random mode retries random indices until one has a nonzero count. The other mode takes
        // the lowest such index. Both accept -1 (unlimited).
        if (PlayerPrefs.GetString("AutoWeaponSelect") == "Random")
        {
            while (loop)
            {
                int newWeapon = UnityEngine.Random.Range(0, GameControl.WeaponList.GetLength(0));

                if (GetComponent<Inventory>().WeaponCount[newWeapon] != 0)
                {
                    weapon = newWeapon;
                    loop = false;
                }
            }
        }
        else
        {
            while (loop)
            {
                for (int i = 0; i < GameControl.WeaponList.GetLength(0); i++)
                {
                    if (GetComponent<Inventory>().WeaponCount[i] != 0)
                    {
                        weapon = i;
                        loop = false;
                        break;

                    }
                }
            }
        }
    }

    void Start()
    {
        tank = GetComponent<Initialization>();
        muzzleFlash = tank.muzzleFlash;
        barrel = tank.barrelObject;
    }

    void Update()
    {
        // Refreshed every frame so a new selection applies to the next shot.
        projectile = GameControl.WeaponList[weapon];

        //Power buildup
        if (Input.GetMouseButton(0) && canShoot == true && reloading == false && tank.isPlayer == true && power < 1 && tank.paused == false && tank.inventoryOpen == false)
        {
            // Grows by elapsed seconds: held 0.5 s gives 0.5. Any overshoot past 1 is clipped on a
            // later frame by the branch below.
            power += Time.deltaTime;
        }
        else if (power > 1)
        {
            power = 1;
        }

        // Releasing below 0.1 discards the charge, so a short tap never fires.
        if (!Input.GetMouseButton(0) && power < .1f)
        {
            power = 0;
        }

        // Mirrored to tank.power, which ShootProjectiles uses for recoil and launch force.
        tank.power = power;

        //Shooting logic
        if (Input.GetMouseButtonUp(0) && canShoot == true && reloading == false && tank.isPlayer == true && power >= .1f && tank.paused == false && tank.inventoryOpen == false && tank.isCurrentlyShooting == false)
        {
            // Set before the coroutine starts, so opening the inventory is refused from this frame
            // on.
            tank.isCurrentlyShooting = true;

            //custom weapon stats assignment
            if (GameControl.WeaponList[weapon].name == "Custom Weapon")
            {
                // The casts drop the fraction: 2.9 volleys become 2.
                volleyCount = (int)GetComponent<CustomWeaponCreation>().volleys;
                staggerCount = (int)GetComponent<CustomWeaponCreation>().projectiles;
                extraSpread = GetComponent<CustomWeaponCreation>().spread;
            }
            else
            {
                volleyCount = GameControl.WeaponList[weapon].GetComponent<WeaponBasic>().volleyCount;
                staggerCount = GameControl.WeaponList[weapon].GetComponent<WeaponBasic>().projectileCount;
                extraSpread = GameControl.WeaponList[weapon].GetComponent<WeaponBasic>().spread;
            }
            // The coroutine runs at once up to its first yield and copies weapon and projectile.
            // So the NewWeapon call below does not change the sequence already fired.
            StartCoroutine("ShootProjectiles");

            //Weapon inventory logic
            if (GetComponent<Inventory>().WeaponCount[weapon] > -1)
            {
                GetComponent<Inventory>().WeaponCount[weapon]--;
            }

            if (GetComponent<Inventory>().WeaponCount[weapon] == 0)
            {
                NewWeapon();
            }

        }

        // The reloading flag keeps a second Reloading from starting while one is running.
        if (canShoot == false && reloading == false)
        {
            StartCoroutine("Reloading");
        }
    }

    IEnumerator MuzzleFlashDelay()
    {
        //muzzle flash unless suppressed
        if (tank.barrel != Initialization.BarrelParts.suppressed)
        {
            // Integer Range excludes the max, so the flash turns between 15 and 344 degrees around
            // z.
            muzzleFlash.transform.Rotate(0, 0, UnityEngine.Random.Range(15, 345));
            muzzleFlash.GetComponent<MeshRenderer>().enabled = true;
        }

        // The flash stays visible for 0.05 s.
        yield return new WaitForSeconds(.05f);

        if (tank.barrel != Initialization.BarrelParts.suppressed)
        {
            muzzleFlash.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    IEnumerator Reloading()
    {
        reloading = true;

        // Counts down once per frame until reloadTime goes below zero. For reloadSpeed 2 that is
        // about 2 s after the sequence ends.
        while (tank.reloadTime >= 0)
        {
            tank.reloadTime -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        canShoot = true;

        reloading = false;
    }
        
    IEnumerator ShootProjectiles()
    {
        //Every volley fires the weapon that was fired, even when the selection moves on meanwhile
        int weapon = this.weapon;
        GameObject projectile = this.projectile;
        // Reload length is set at the start of each sequence, but it only counts down once
        // Reloading runs.
        tank.reloadTime = tank.reloadSpeed;
        tank.isCurrentlyShooting = true;

        for (int j = 0; j < volleyCount; j++)
        {
            //recoil
            if (GameControl.WeaponList[weapon].name == "Custom Weapon")
            {
                // Recoil is applied once per volley, opposite the barrel, scaled by recoil and
                // charge, whatever the projectile count.
                GetComponent<Rigidbody>().AddForce(-barrel.transform.forward * GetComponent<CustomWeaponCreation>().recoil * tank.power, ForceMode.VelocityChange);
            }
            else
            {
                GetComponent<Rigidbody>().AddForce(-barrel.transform.forward * projectile.GetComponent<WeaponBasic>().recoil * tank.power, ForceMode.VelocityChange);
            }

            for (int i = 0; i < staggerCount; i++)
            {
                // Each projectile starts a flash coroutine; overlapping ones share the same
                // renderer.
                StartCoroutine("MuzzleFlashDelay");
                 
                //stats
                float spread = tank.accuracy * ((tank.velocity / tank.maxSpeed) * 0.5f) / 2;

                if (spread > tank.accuracy / 2)
                {
                    spread = tank.accuracy / 2;
                }
                spread += extraSpread / 2;

                float x = UnityEngine.Random.Range(-spread, spread);
                float y = UnityEngine.Random.Range(-spread, spread);

                //Creates projectile and its stats
                projectilePhysical = Instantiate(projectile);
                projectilePhysical.transform.position = tank.muzzle.transform.position;
                projectilePhysical.transform.rotation = tank.muzzle.transform.rotation;
                // Random pitch and yaw offsets, in degrees, within ±spread.
                projectilePhysical.transform.Rotate(x, y, 0);

                // The projectile starts with the tank's velocity, so launch speed adds to the
                // tank's motion.
                projectilePhysical.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity;

                projectilePhysical.GetComponent<WeaponBasic>().parentTank = this.gameObject;

                //Damage calculation - damage
                if (GameControl.WeaponList[weapon].name == "Custom Weapon")
                {
                    // RoundToInt sends halves to the even neighbour: 27.5 becomes 28.
                    projectilePhysical.GetComponent<WeaponBasic>().damage = Mathf.RoundToInt(GetComponent<CustomWeaponCreation>().damage * tank.damageMod);
                    projectilePhysical.GetComponent<Rigidbody>().AddForce(projectilePhysical.transform.forward * GetComponent<CustomWeaponCreation>().speed * tank.power, ForceMode.VelocityChange);
                    projectilePhysical.GetComponent<WeaponBasic>().speed = GetComponent<CustomWeaponCreation>().speed * power;
                }
                else
                {
                    // Scales the instance's own damage, which starts as the prefab's value.
                    projectilePhysical.GetComponent<WeaponBasic>().damage = Mathf.RoundToInt(projectilePhysical.GetComponent<WeaponBasic>().damage * tank.damageMod);
                    // Launch change is the prefab speed times the charge. For example, speed 50 at
                    // power 0.6 adds 30 along the muzzle.
                    projectilePhysical.GetComponent<Rigidbody>().AddForce(projectilePhysical.transform.forward * projectile.GetComponent<WeaponBasic>().speed * tank.power, ForceMode.VelocityChange);
                    projectilePhysical.GetComponent<WeaponBasic>().speed = projectilePhysical.GetComponent<WeaponBasic>().speed * power;
                }
            }

            // Waits only between volleys, never after the last one.
            if (j < volleyCount - 1 && GameControl.WeaponList[weapon].name == "Custom Weapon")
            {
                yield return new WaitForSeconds(GetComponent<CustomWeaponCreation>().volleyDelay);
            }
            else if (j < volleyCount - 1)
            {
                yield return new WaitForSeconds(projectilePhysical.GetComponent<WeaponBasic>().volleyDelay);
            }
        }

        // canShoot false makes the next Update start Reloading. Clearing isCurrentlyShooting lets
        // the inventory open again.
        power = 0f;
        tank.isCurrentlyShooting = false;
        canShoot = false;
    }
}
