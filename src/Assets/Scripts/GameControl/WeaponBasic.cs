/*
 * A projectile's whole life. Start loads its settings, copying them from the parent tank's
 * CustomWeaponCreation when the weapon is named "Custom Weapon", then shrinks it to a tenth of its
 * size. Each FixedUpdate grows it back, adds gravity, steers it, speeds it up and checks for the
 * apex, nearby tanks and tanks straight above or below. Collisions, the apex, proximity and the
 * lifetime timer all lead to Explode. Explode either spends a bounce or draws a sphere, damages
 * the tanks inside it through ExplosionDamage and starts ExplosionDelay. ExplosionDelay splits,
 * waits for waitSplit to clear and destroys the projectile once no bounces remain. hitList is
 * shared across every explosion, so each tank is damaged at most once per projectile.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponBasic : MonoBehaviour
{
    /// <summary>
    /// FixedUpdate destroys the projectile once its world y drops below this value.
    /// </summary>
    public int cleanupHeight = -100;

    public bool obtainable = true;
    [Header("General")]
    public Sprite image;
    public string weaponName;
    public int damage;
    public Material explosionColor;
    public float explosionSize;
    /// <summary>
    /// Explode adds a random amount between 0 and this value to explosionSize for one detonation
    /// only; size 3 with variance 1 gives a radius between 3 and 4 for both the visual and the
    /// damage sphere.
    /// </summary>
    public float explosionSizeVariance;
    /// <summary>
    /// Split launches child projectiles at half of this value, so 100 gives children a velocity
    /// change of 50.
    /// </summary>
    public float speed = 100;
    public float volleyDelay;
    /// <summary>
    /// Velocity change given to each damaged tank through AddExplosionForce, with explosionSize as
    /// the radius.
    /// </summary>
    public float explosionPower = 2;
    public float recoil = 2;
    public float spread;

    [Header("Multishot/Volleys")]
    public int volleyCount = 1;
    public int projectileCount = 1;

    [Space(10)]
    [Header("Special")]
    public bool onHitInstantiate;
    public bool onExplodeInstantiate;
    public GameObject instantiateObject;

    [Space(5)]
    public bool onHitSplit;
    public bool onExplodeSplit;
    /// <summary>
    /// Number of children each Split spawns, each picked at random from splitObjects, so the list
    /// needs at least one entry whenever this is above zero.
    /// </summary>
    public int splitNumber;
    public List<GameObject> splitObjects = new List<GameObject>();

    [Space(5)]
    public bool onHitBounce;
    public bool explodeOnBounce;
    /// <summary>
    /// Bounces left. Explode counts it down without detonating, while with explodeOnBounce
    /// ExplosionDelay counts it down after each detonation; the projectile is destroyed only when
    /// it is zero.
    /// </summary>
    public int bounceNumber;
    /// <summary>
    /// Added to damage on every bounce.
    /// </summary>
    public int bounceDamageBoost;

    [Space(5)]
    public bool onApex;
    public bool apexStop;
    public bool apexExplode;
    public bool apexShoot;
    public bool apexSplit;
    /// <summary>
    /// Children spawned by apexShoot or apexSplit, picked from apexShootSplitObjects.
    /// </summary>
    public int apexShootSplitCount;
    public List<GameObject> apexShootSplitObjects = new List<GameObject>();

    [Space(5)]
    public float lifeTime = -1;
    public bool startLifeTimeOnHit;
    public bool startLifeTimeOnStick;
    public bool explodeOnExpire = true;

    [Space(5)]
    public bool onHitStick;
    /// <summary>
    /// Enables sticking by itself, but only to tanks; onHitStick alone sticks to anything it hits.
    /// </summary>
    public bool onlyStickTonk;

    [Space(5)]
    public int damageRange;

    [Space(5)]
    public bool guided;
    public float guidedRotateSpeed;

    [Space(5)]
    public bool tracking;
    /// <summary>
    /// Tanks farther away than this are never locked onto.
    /// </summary>
    public float trackingRange;
    public float trackingRotateSpeed;
    /// <summary>
    /// Distance recorded when the current target was locked. A new tank is taken only if it is at
    /// most this close, and the value resets only when the target is destroyed.
    /// </summary>
    private float trackingMinDistance = 999999;

    [Space(5)]
    public float gravityModifier = 1;

    [Space(5)]
    public float accelerates = -1;

    [Space(5)]
    public bool ignoresGround;

    [Space(5)]
    public bool ignoresArmor;

    [Space(5)]
    public bool proximityExplode;

    [Space(5)]
    public bool teleportHit;
    public float teleportDistance;
    public bool teleportSpecific;
    public float teleportYMinimum;
    public float teleportYMaximum;

    [Space(5)]
    public bool hitsNearby;
    public float nearbyDistance;
    /// <summary>
    /// -1 means no limit. Each tank damaged through the nearby chain lowers a positive limit by
    /// one, and 0 stops the chain.
    /// </summary>
    public int nearbyLimit = -1;

    [Space(5)]
    public bool inflictDebuff;
    public GameControl.Debuffs debuff;
    public float debuffStrength;
    public float debuffDuration;

    [Space(5)]
    public bool damageOverTime;
    /// <summary>
    /// This and the two fields below are handed to a DamageOverTimeTracker instead of dealing
    /// damage at once.
    /// </summary>
    public int DOTHits;
    public int DOTDamage;
    public float DOTDelay;

    [Space(5)]
    public bool teleportSelfToHit;

    [Space(5)]
    public bool hitWithoutYAxis;
    public float hitWithoutYSpeed;
    /// <summary>
    /// Lets the vertical hit fire only once.
    /// </summary>
    private bool canHitWithoutY = true;

    [Space(10)]
    [Header("Read Only")]
    public GameObject parentTank;
    /// <summary>
    /// Captured in Start before the projectile is shrunk, and used as the target for growing it
    /// back.
    /// </summary>
    public Vector3 finalScale;
    /// <summary>
    /// Instance IDs of the root tanks already damaged. The list is not cleared in this class, so
    /// bounces and repeated colliders cannot damage a tank twice.
    /// </summary>
    public List<int> hitList = new List<int>();
    public bool exploded;
    /// <summary>
    /// Set in Start when any split is enabled and cleared by Split; ExplosionDelay waits on it
    /// before destroying the projectile.
    /// </summary>
    bool waitSplit;
    /// <summary>
    /// Height in the previous physics step, compared with the current height to find the apex.
    /// </summary>
    float previousApexY;
    /// <summary>
    /// Stays true while the projectile falls, so the apex fires once per climb; it resets when the
    /// projectile rises again.
    /// </summary>
    bool apexActivated;
    Transform trackingTarget;

    RaycastHit hitWithoutYHit;

    void Explode()
    {
        // Bounce branch: with bounceNumber 2, boost 5 and damage 10, the first hit leaves 1 bounce
        // and damage 15, the second leaves 0 and damage 20 and turns bouncing off, and the third
        // detonates.
        if (onHitBounce && bounceNumber > 0 && !explodeOnBounce)
        {
            bounceNumber -= 1;
            damage += bounceDamageBoost;

            if (bounceNumber == 0)
            {
                onHitBounce = false;
            }

            if (onHitSplit)
            {
                Split(splitObjects, splitNumber);
            }
        }

        else
        {
            if (onHitInstantiate)
            {
                // Spawned under the projectile to take its position, then unparented so it
                // outlives the projectile.
                Instantiate(instantiateObject, transform).transform.parent = null;
            }

            //An on hit split that no bounce has made yet happens on this hit
            if (onHitSplit && waitSplit)
            {
                Split(splitObjects, splitNumber);
            }

            if (teleportSelfToHit)
            {
                parentTank.transform.position = transform.position;
            }

            // Visual only: shadows are off and the collider is removed, so later overlap checks
            // don't find the sphere and it doesn't block anything; it is parented to the
            // projectile so it follows it.
            GameObject explosion = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            explosion.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            Destroy(explosion.GetComponent<SphereCollider>());
            explosion.transform.parent = transform;
            explosion.transform.position = transform.position;
            explosion.GetComponent<Renderer>().material = explosionColor;
            float sizeVariance = Random.Range(0, explosionSizeVariance);
            explosionSize += sizeVariance;
            explosion.transform.localScale = new Vector3(explosionSize, explosionSize, explosionSize);

            // A tank with several colliders shows up once per collider; ExplosionDamage's hitList
            // keeps it from being damaged more than once.
            Collider[] overlappingColliders = Physics.OverlapSphere(transform.position, explosionSize);
            for (int i = 0; i < overlappingColliders.Length; i++)
            {
                // Only objects whose root is named "Tonk" count as tanks.
                if (overlappingColliders[i].transform.root.name == "Tonk")
                {
                    // The collider's own GameObject, not its root, is compared with parentTank
                    // here.
                    if (!overlappingColliders[i].transform.root.GetComponent<Initialization>().isFriendly || overlappingColliders[i].gameObject == parentTank) //AI Hitting player
                    {
                        ExplosionDamage(overlappingColliders[i]);
                    }
                    else if (overlappingColliders[i].transform.root.GetComponent<Initialization>().isFriendly && GameControl.friendlyFire) //Friendly Fire
                    {
                        ExplosionDamage(overlappingColliders[i]);
                    }

                    // Runs for every tank collider in the blast, but hitList and the shrinking
                    // nearbyLimit stop repeat damage.
                    if (hitsNearby && nearbyLimit != 0)
                    {
                        // Sorted nearest first, so a limited chain goes to the closest tanks.
                        Collider[] shockColliders = (from x in Physics.OverlapSphere(transform.position, nearbyDistance)
                                                     let distance = Vector3.Distance(this.transform.position, x.transform.position)
                                                     orderby distance
                                                     select x).ToArray();

                        for (int j = 0; j < shockColliders.Length; j++)
                        {
                            // nearbyLimit is checked again for every collider, so the chain stops
                            // as soon as it reaches 0; a value of -1 never reaches it.
                            if (shockColliders[j].transform.root.name == "Tonk" && nearbyLimit != 0)
                            {
                                Initialization shockedTank = shockColliders[j].transform.root.GetComponent<Initialization>();

                                // Unlike the direct blast, the nearby chain has no friendly-fire
                                // case.
                                if (!shockedTank.isFriendly || shockedTank.gameObject == parentTank)
                                {
                                    ExplosionDamage(shockColliders[j], true);
                                }
                            }
                        }
                    }
                }
            }
            // Restores the base size so the random variance doesn't build up over bounces and
            // later explosions.
            explosionSize -= sizeVariance;

            StartCoroutine("ExplosionDelay", explosion);
        }
    }

    void ExplosionDamage(Collider hit, bool shock = false)
    {
        // Deduplicates by root instance ID, so every collider of a tank maps to one entry.
        if (!hitList.Contains(hit.transform.root.GetInstanceID()))
        {
            hitList.Add(hit.transform.root.GetInstanceID());
            Initialization initialization = hit.transform.root.GetComponent<Initialization>();
            hit.transform.root.GetComponent<Rigidbody>().AddExplosionForce(explosionPower, transform.position, explosionSize, -1f, ForceMode.VelocityChange);

            if (damageOverTime)
            {
                // The tracker lives on a new child of the tank's root, so it moves and is
                // destroyed with the tank. With damage over time there is no immediate DamageTank
                // call.
                DamageOverTimeTracker damageOverTimeTracker = new GameObject
                {
                    transform =
                    {
                       parent = hit.transform.root
                    }
                }.AddComponent<DamageOverTimeTracker>();

                damageOverTimeTracker.delayHits = DOTHits;
                damageOverTimeTracker.damageRate = DOTDamage;
                damageOverTimeTracker.damageDelay = DOTDelay;
                damageOverTimeTracker.ignoreArmor = ignoresArmor;
                damageOverTimeTracker.damageRange = damageRange;
            }

            else if (ignoresArmor)
            {
                initialization.GetComponent<Deaths>().DamageTank(damage + Random.Range(0, damageRange), true, true);
            }

            else
            {
                initialization.GetComponent<Deaths>().DamageTank(damage + Random.Range(0, damageRange), true, false);
            }

            if (teleportHit)
            {
                if (teleportSpecific)
                {
                    // Specific mode moves the tank only up or down, by an amount between
                    // teleportYMinimum and teleportYMaximum.
                    hit.transform.root.position += new Vector3(0, Random.Range(teleportYMinimum, teleportYMaximum), 0);
                }
                else
                {
                    // Otherwise each axis is moved by up to teleportDistance in either direction.
                    hit.transform.root.position += new Vector3(Random.Range(-teleportDistance, teleportDistance), Random.Range(-teleportDistance, teleportDistance), Random.Range(-teleportDistance, teleportDistance));
                }
            }

            if (inflictDebuff)
            {
                hit.transform.root.GetComponent<ModifierHandler>().ApplyDebuff(debuff, debuffStrength, debuffDuration);
            }

            // Only chain hits use up the limit, and only a positive limit, so -1 stays unlimited.
            if (shock && nearbyLimit > 0)
            {
                nearbyLimit -= 1;
            }
            
        }
    }

    /// <summary>
    /// Each child copies parentTank and has its own prefab damage scaled by the tank's damageMod;
    /// RoundToInt rounds 7 * 1.5 = 10.5 to 10. It gets a random rotation within its own spread on
    /// each axis, relative to this projectile because it is still a child at that point. Then it is
    /// unparented, its inherited velocity is cleared and it is launched forward at half this
    /// projectile's speed.
    /// </summary>
    void Split(List<GameObject> gameObjects, int numberOfProjectiles)
    {
        for (int i = 0; i < numberOfProjectiles; i++)
        {
            GameObject instantiatedObject = Instantiate(gameObjects[UnityEngine.Random.Range(0, gameObjects.Count)], transform);

            instantiatedObject.GetComponent<WeaponBasic>().parentTank = parentTank;
            instantiatedObject.GetComponent<WeaponBasic>().damage = Mathf.RoundToInt(instantiatedObject.GetComponent<WeaponBasic>().damage * parentTank.GetComponent<Initialization>().damageMod);

            instantiatedObject.transform.localRotation = Quaternion.Euler(Random.Range(-instantiatedObject.GetComponent<WeaponBasic>().spread, instantiatedObject.GetComponent<WeaponBasic>().spread), Random.Range(-instantiatedObject.GetComponent<WeaponBasic>().spread, instantiatedObject.GetComponent<WeaponBasic>().spread), Random.Range(-instantiatedObject.GetComponent<WeaponBasic>().spread, instantiatedObject.GetComponent<WeaponBasic>().spread));
            instantiatedObject.transform.SetParent(null);
            instantiatedObject.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            instantiatedObject.transform.GetComponent<Rigidbody>().AddForce(instantiatedObject.transform.forward * (speed / 2), ForceMode.VelocityChange);
        }
        // Clearing this lets ExplosionDelay go on to destroy the projectile.
        waitSplit = false;
    }

    private void FixedUpdate()
    {
        //Scales up to right size on instantiation
        if (transform.localScale.x < finalScale.x)
        {
            // Adds a tenth of finalScale each step, so from the 10% set in Start it reaches full
            // size in about nine physics steps.
            transform.localScale += finalScale * 0.1f;
        }

        //Delete if too low
        if (transform.position.y < cleanupHeight)
        {
            // Destroy takes effect at the end of the frame, so the rest of this step still runs.
            Destroy(gameObject);
        }

        if (GetComponent<Rigidbody>())
        {
            //Projectile Gravity
            transform.GetComponent<Rigidbody>().AddForce(Vector3.down * gravityModifier, ForceMode.Acceleration);

            //Look at velocity - makes it so the angle looks more accurate for the actual trajectory for the projectile, but when it explodes we don't want that
            if (!exploded && (Quaternion.LookRotation(GetComponent<Rigidbody>().velocity) != Quaternion.Euler(Vector3.zero)))
            {
                transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity);
            }

            //Guided Weapons - Where the player is aiming
            if (guided)
            {
                // Needs parentTank's cameraAim to carry a Camera. Only the rotation changes; the
                // velocity stays the same and the next step turns the projectile back to face its
                // velocity, so the new heading changes its path only through the accelerates
                // force.
                Camera camera = parentTank.GetComponent<Initialization>().cameraAim.GetComponent<Camera>();

                RaycastHit hit;
                if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    transform.LookAt(hit.point);
                }
            }

            //Tracking - Locks to closest player
            if (tracking)
            {
                //A destroyed target frees the lock for the next closest
                if (trackingTarget == null)
                {
                    trackingMinDistance = 999999;
                }
                // Scans for enemy tanks; with <= a tank at exactly the recorded distance takes
                // over, so ties go to the later tank in the list.
                foreach (Initialization Tank in GameControl.tankList)
                {
                    if (Tank != null)
                    {
                        if (!Tank.isFriendly)
                        {
                            float distanceBetween = Vector3.Distance(Tank.transform.position, transform.position);
                            if (distanceBetween <= trackingMinDistance)
                            {
                                if (distanceBetween <= trackingRange)
                                {
                                    trackingTarget = Tank.transform;
                                    trackingMinDistance = Vector3.Distance(Tank.transform.position, transform.position);
                                }
                            }
                        }
                    }
                }
                // Like guided steering, this turns only the rotation, which affects the path
                // through the accelerates force.
                transform.LookAt(trackingTarget);
            }

            //Accelerates - Constant Acceleration over time
            if (accelerates > 0)
            {
                transform.GetComponent<Rigidbody>().AddForce(transform.forward * accelerates, ForceMode.VelocityChange);
            }
        }

        //Apex Detonation
        if (!apexActivated && previousApexY > transform.position.y) //Triggers at the apex of the shot - when previous position was higher than it is now
        {
            apexActivated = true;
            if (apexStop && transform.GetComponent<Rigidbody>() != null)
            {
                // Clears the velocity so the projectile drops from the apex under gravity.
                transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (apexExplode)
            {
                Explode();
            }

            if (apexShoot)
            {
                // Apex shoot replaces the projectile with its children, while apex split below
                // keeps it flying.
                Split(apexShootSplitObjects, apexShootSplitCount);
                Destroy(gameObject);
            }

            if (apexSplit)
            {
                Split(apexShootSplitObjects, apexShootSplitCount);
            }
        }
        else if (apexActivated && previousApexY < transform.position.y)
        {
            apexActivated = false;
        }

        //Will detonate from proximity
        if (proximityExplode)
        {
            // Uses the base explosionSize as the trigger radius; the flag is cleared so the
            // projectile detonates this way only once.
            Collider[] overlappingColliders = Physics.OverlapSphere(transform.position, explosionSize);
            for (int i = 0; i < overlappingColliders.Length; i++)
            {
                if (overlappingColliders[i].transform.root != parentTank.transform && overlappingColliders[i].transform.name == "Tonk")
                {
                    proximityExplode = false;
                    Explode();
                    break;
                }
            }
        }

        //Hits enemies regardless of Y axis
        if (hitWithoutYAxis && canHitWithoutY)
        {
            // Casts straight down and then straight up with no length limit, keeping the first ray
            // that hits something.
            if (Physics.Raycast(transform.position, new Vector3(0, -1), out hitWithoutYHit, Mathf.Infinity, ~LayerMask.NameToLayer("Tonk"))
                || Physics.Raycast(transform.position, new Vector3(0, 1), out hitWithoutYHit, Mathf.Infinity, ~LayerMask.NameToLayer("Tonk")))
            {
                if (hitWithoutYHit.transform.root.name == "Tonk" && !hitWithoutYHit.transform.root.GetComponent<Initialization>().isFriendly)
                {
                    if (hitWithoutYSpeed > 0 && this.GetComponent<Rigidbody>() != null)
                    {
                        // Clears the velocity and launches along the projectile's local down axis,
                        // which follows its heading.
                        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        this.GetComponent<Rigidbody>().AddForce(-transform.up * hitWithoutYSpeed, ForceMode.VelocityChange);

                    }
                    else if (hitWithoutYSpeed <= 0)
                    {
                        // With no speed set, the projectile jumps straight to the target's
                        // position.
                        transform.position = hitWithoutYHit.transform.position;
                    }

                    canHitWithoutY = false;
                }
            }
        }

        // Saved last so the next step compares against this step's final height.
        previousApexY = transform.position.y;
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Every collision, bounce or not, goes through Explode first.
        Explode();

        if (startLifeTimeOnHit && lifeTime > 0)
        {
            StartCoroutine("ExplosionTimer", lifeTime);
        }

        if (onHitStick || onlyStickTonk)
        {
            if (collision.transform.root.name == "Tonk")
            {
                // Parents to the collided object and removes the Rigidbody so it rides along; the
                // physics part of FixedUpdate then stops running.
                transform.parent = collision.transform;
                Destroy(this.GetComponent<Rigidbody>());

                if (startLifeTimeOnStick && lifeTime > 0)
                {
                    StartCoroutine("ExplosionTimer", lifeTime);
                }
            }
            else if (!onlyStickTonk)
            {
                transform.parent = collision.transform;
                Destroy(this.GetComponent<Rigidbody>());
            }
        }
    }

    IEnumerator ExplosionDelay(GameObject explosion)
    {
        if (onExplodeInstantiate)
        {
            // Unlike the on-hit spawn, this object stays a child of the projectile.
            Instantiate(instantiateObject, transform);
        }

        if (onExplodeSplit)
        {
            Split(splitObjects, splitNumber);
        }

        // When no split is enabled, Start left this false, so the wait ends at once.
        yield return new WaitUntil(() => waitSplit == false);

        if (bounceNumber == 0)
        {
            // exploded stops FixedUpdate from turning the projectile toward its velocity, and
            // removing the Rigidbody holds it in place while the sphere shows.
            exploded = true;
            Destroy(GetComponent<Rigidbody>());
        }

        // The explosion sphere shows for 0.05 seconds.
        yield return new WaitForSeconds(0.05f);
        Destroy(explosion);
        if (bounceNumber == 0)
        {
            Destroy(gameObject);
        }

        // With explodeOnBounce, each detonation uses one bounce here; with 2 bounces the third
        // detonation finds 0 and destroys the projectile.
        if (bounceNumber > 0)
        {
            bounceNumber -= 1;
            damage += bounceDamageBoost;
        }
    }

    IEnumerator ExplosionTimer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        //If the projectile should become dud and stop bouncing
        bounceNumber = 0;
        // Turning bouncing off makes sure the timed Explode detonates, so ExplosionDelay can
        // destroy the projectile.
        onHitBounce = false;
        explodeOnBounce = false;

        if (explodeOnExpire)
        {
            Explode();
        }
        else
        {
            Destroy(gameObject);
        }
    }


    private void Start()
    {
        //Custom Weapon Creation
        if (weaponName == "Custom Weapon")
        {
            // parentTank must have a CustomWeaponCreation component before Start runs.
            CustomWeaponCreation customWeaponCreation = parentTank.GetComponent<CustomWeaponCreation>();

            damage = (int)customWeaponCreation.damage;
            damageRange = (int)customWeaponCreation.damageRange;
            speed = customWeaponCreation.speed;
            explosionSize = customWeaponCreation.explosionSize;
            explosionSizeVariance = customWeaponCreation.explosionSizeVariance;
            explosionPower = customWeaponCreation.explosionPower;
            recoil = customWeaponCreation.recoil;
            volleyCount = (int)customWeaponCreation.volleys;
            volleyDelay = customWeaponCreation.volleyDelay;
            projectileCount = (int)customWeaponCreation.projectiles;
            spread = customWeaponCreation.spread;
            onHitInstantiate = customWeaponCreation.onHitInstantiate;
            onExplodeInstantiate = customWeaponCreation.onExplodeInstantiate;
            onHitSplit = customWeaponCreation.onHitSplit;
            onExplodeSplit = customWeaponCreation.onExplodeSplit;
            splitNumber = (int)customWeaponCreation.splitNumber;
            onHitBounce = customWeaponCreation.onHitBounce;
            explodeOnBounce = customWeaponCreation.explodeOnBounce;
            bounceNumber = (int)customWeaponCreation.bounceNumber;
            bounceDamageBoost = (int)customWeaponCreation.bounceDamageBoost;
            onApex = customWeaponCreation.onApex;
            apexStop = customWeaponCreation.onApexStop;
            apexExplode = customWeaponCreation.onApexExplode;
            apexShoot = customWeaponCreation.onApexShoot;
            apexSplit = customWeaponCreation.onApexSplit;
            guided = customWeaponCreation.guided;
            tracking = customWeaponCreation.tracking;
            trackingRange = customWeaponCreation.trackingRange;
            // The custom value is read as a percentage, so 100 becomes the default 1 before the
            // conversion below.
            gravityModifier = customWeaponCreation.gravityMod / 100;
            accelerates = customWeaponCreation.acceleration;
            ignoresGround = customWeaponCreation.ignoresGround;
            ignoresArmor = customWeaponCreation.ignoresArmor;
            proximityExplode = customWeaponCreation.proximityExplode;
            teleportDistance = customWeaponCreation.teleportDistance;
            teleportYMinimum = customWeaponCreation.teleportMin;
            teleportYMaximum = customWeaponCreation.teleportMax;
            nearbyDistance = customWeaponCreation.nearbyDistance;
            nearbyLimit = (int)customWeaponCreation.nearbyLimit;
            inflictDebuff = customWeaponCreation.inflictDebuff;
            debuff = (GameControl.Debuffs)(int)customWeaponCreation.debuff;
            debuffStrength = customWeaponCreation.debuffStrength;
            debuffDuration = customWeaponCreation.debuffDuration;
            damageOverTime = customWeaponCreation.damageOverTime;
            DOTHits = (int)customWeaponCreation.DOTHits;
            DOTDamage = (int)customWeaponCreation.DOTDamage;
            DOTDelay = customWeaponCreation.DOTDelay;
            teleportSelfToHit = customWeaponCreation.teleportSelfToHit;
            hitWithoutYAxis = customWeaponCreation.hitWithoutY;
            hitWithoutYSpeed = customWeaponCreation.hitWithoutYSpeed;
            onHitStick = customWeaponCreation.hitStick;
            onlyStickTonk = customWeaponCreation.hitStickTonk;

            lifeTime = customWeaponCreation.lifeTime;
            startLifeTimeOnHit = customWeaponCreation.startLifeTimeOnHit;
            startLifeTimeOnStick = customWeaponCreation.startLifeTimeOnStick;
            explodeOnExpire = customWeaponCreation.explodeOnExpire;

            //Use these to have higher customizability for the Custom Weapon Creation
            if (customWeaponCreation.DOTHits > 0 && customWeaponCreation.DOTDamage > 0)
            {
                // Custom weapons have no separate on/off switches for these effects; they are
                // turned on when their values are set.
                damageOverTime = true;
            }

            // nearbyLimit -1 counts as enabled, since only 0 disables the chain.
            if (nearbyDistance > 0 && nearbyLimit != 0)
            {
                hitsNearby = true;
            }

            if (teleportDistance != 0)
            {
                teleportHit = true;
            }

            // A positive Y maximum switches to specific mode, which ExplosionDamage checks before
            // the random teleport distance.
            if (teleportYMaximum > 0)
            {
                teleportHit = true;
                teleportSpecific = true;
            }
        }

        if (ignoresGround)
        {
            Physics.IgnoreCollision(GameControl.terrain, GetComponent<MeshCollider>());
        }

        // Runs once, turning the multiplier into an acceleration; a gravityModifier of 0.8 gives
        // 0.
        gravityModifier = ((gravityModifier - 1) + 0.2f) * 9.81f;
        finalScale = transform.localScale;
        // Starts at 10% of its size and grows back in FixedUpdate.
        transform.localScale *= 0.1f;

        if (onExplodeSplit || onHitSplit)
        {
            waitSplit = true;
        }
        else
        {
            waitSplit = false;
        }

        // Starts the timer at once only when neither hitting nor sticking is set to start it; a
        // lifetime of 0 detonates after the shortest wait.
        if (lifeTime >= 0 && !startLifeTimeOnHit && !startLifeTimeOnStick)
        {
            StartCoroutine("ExplosionTimer", lifeTime);
        }
    }
}
