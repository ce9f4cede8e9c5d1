/*
 * Drives a tank's wheel colliders every physics step from the key bindings in GameControl.gc. A
 * tank with tracks uses trackInfos, steering by different torque on each side; a wheeled tank uses
 * wheelInfos, with equal torque and steer angles on steering axles. Input applies only to a
 * living, unpaused player tank. Every other case gets motor off and half brake. Each branch copies
 * every collider's world pose onto its paired transform. The script also writes tank.velocity for
 * other scripts, and damages the tank through Deaths.DamageTank on hard impacts.
 */
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.UI.Image;
using static GameControl;

[System.Serializable]
public class WheelInfos
{
    /// <summary>
    /// Physics colliders that receive torque and braking.
    /// </summary>
    public WheelCollider leftWheel;
    public WheelCollider rightWheel;

    /// <summary>
    /// Transforms moved each step to the matching collider's world pose.
    /// </summary>
    public Transform leftCollider;
    public Transform rightCollider;

    /// <summary>
    /// Read only in the wheels scheme.
    /// </summary>
    public bool steering; 
}

public class Movement : MonoBehaviour
{
    public List<WheelInfos> wheelInfos;
    public List<WheelInfos> trackInfos;
    /// <summary>
    /// Overwritten each FixedUpdate from tank.turnRate.
    /// </summary>
    public float maxSteeringAngle;

    /// <summary>
    /// Set once in Start, so later changes to tank.acceleration do not change it. For acceleration
    /// 500 it is 1000, giving 250 idle on tracks and 500 idle on wheels.
    /// </summary>
    float brakeStrength;

    Initialization tank;
    float acceleration;
    float maxSpeed;

    /// <summary>
    /// Allows one collision damage event per contact until OnCollisionExit rearms it.
    /// </summary>
    bool collisionStutter = true;

    // Start is called before the first frame update
    void Start()
    {
        tank = GetComponent<Initialization>();

        brakeStrength = tank.acceleration * 2;
    }


    // Handles all movement
    public void FixedUpdate()
    {
        // Sum of absolute components rather than true speed: velocity (3, 0, 4) gives 7, not 5.
        // maxSpeed checks and Shooting's spread use this value.
        tank.velocity = Mathf.Abs(gameObject.GetComponent<Rigidbody>().velocity.x) + Mathf.Abs(gameObject.GetComponent<Rigidbody>().velocity.y) + Mathf.Abs(gameObject.GetComponent<Rigidbody>().velocity.z);

        // Re-read every step so stat changes on Initialization apply at once.
        acceleration = tank.acceleration;
        maxSpeed = tank.maxSpeed;
        maxSteeringAngle = tank.turnRate;

        //Player Movement
        if (tank.isPlayer == true && tank.healthCurrent > 0 && tank.paused == false && tank.tracks != Initialization.TrackParts.wheels)
        {
            foreach (var axleInfo in trackInfos)
            {

                float leftController = 0;
                float rightController = 0;

                // Left wins if both turn keys are held.
                if (Input.GetKey(gc.left))
                {
                    if (axleInfo.leftWheel.isGrounded && axleInfo.rightWheel.isGrounded)
                    {
                        // While turning with both sides grounded, adds a velocity change of 0.025
                        // along the tank's up each step.
                        GetComponent<Rigidbody>().AddForce(transform.up * 0.025f, ForceMode.VelocityChange);
                    }

                    // Opposite torque on each side turns the tank in place.
                    leftController -= acceleration;
                    rightController += acceleration;
                }
                else if (Input.GetKey(gc.right))
                {
                    if (axleInfo.leftWheel.isGrounded && axleInfo.rightWheel.isGrounded)
                    {
                        GetComponent<Rigidbody>().AddForce(transform.up * 0.025f, ForceMode.VelocityChange);
                    }

                    leftController += acceleration;
                    rightController -= acceleration;
                }

                //outside the if else chain so movement can be chained into turning
                if (Input.GetKey(gc.forward))
                {
                    // Forward plus left gives left -a + a = 0 and right a + a = 2a, clamped below
                    // to a, so the tank curves left.
                    leftController += acceleration;
                    rightController += acceleration;
                }
                else if (Input.GetKey(gc.backward))
                {
                    // Reverse runs at 75%. Backward plus left gives left -1.75a (clamped to -a)
                    // and right 0.25a.
                    leftController -= acceleration * 0.75f;
                    rightController -= acceleration * 0.75f;
                }

                // With no movement key, the tank idles under a quarter of brakeStrength.
                if (!Input.GetKey(gc.forward) && !Input.GetKey(gc.backward) && !Input.GetKey(gc.left) && !Input.GetKey(gc.right))
                {
                    leftController = 0;
                    rightController = 0;

                    axleInfo.leftWheel.brakeTorque = brakeStrength / 4;
                    axleInfo.rightWheel.brakeTorque = brakeStrength / 4;
                }

                if (Input.GetKey(gc.handBrake))
                {
                    axleInfo.leftWheel.motorTorque = 0;
                    axleInfo.rightWheel.motorTorque = 0;

                    // The hand brake applies the full brakeStrength.
                    axleInfo.leftWheel.brakeTorque = brakeStrength;
                    axleInfo.rightWheel.brakeTorque = brakeStrength;
                }
                else if (Input.GetKey(gc.forward) || Input.GetKey(gc.backward) || Input.GetKey(gc.left) || Input.GetKey(gc.right))
                {
                    // Any movement key clears brakes. With neither this nor the hand brake, the
                    // idle quarter brake from above stays.
                    axleInfo.leftWheel.brakeTorque = 0;
                    axleInfo.rightWheel.brakeTorque = 0;
                }

                // Clamps each side to ±acceleration so combined keys never exceed one key's
                // torque.
                if (leftController > acceleration)
                {
                    leftController = acceleration;
                }
                else if (leftController < -acceleration)
                {
                    leftController = -acceleration;
                }

                if (rightController > acceleration)
                {
                    rightController = acceleration;
                }
                else if (rightController < -acceleration)
                {
                    rightController = -acceleration;
                }

                // At or above maxSpeed the torque is cut to zero but no brake is added, so the
                // tank coasts.
                if (tank.velocity < maxSpeed)
                {
                    axleInfo.leftWheel.motorTorque = leftController;
                    axleInfo.rightWheel.motorTorque = rightController;
                }
                else
                {
                    axleInfo.leftWheel.motorTorque = 0;
                    axleInfo.rightWheel.motorTorque = 0;
                }


                Vector3 pose;
                Quaternion quaternion;
                // Visual update: the collider's simulated pose is copied onto the paired
                // transform.
                axleInfo.leftWheel.GetWorldPose(out pose, out quaternion);

                Vector3 pose2;
                Quaternion quaternion2;
                axleInfo.rightWheel.GetWorldPose(out pose2, out quaternion2);

                axleInfo.leftCollider.position = pose;
                axleInfo.leftCollider.rotation = quaternion;

                axleInfo.rightCollider.position = pose2;
                axleInfo.rightCollider.rotation = quaternion2;

            }
            
        }
        else if (tank.isPlayer == true && tank.healthCurrent > 0 && tank.paused == false && tank.tracks == Initialization.TrackParts.wheels)
        {
            
            // Wheeled scheme: both wheels of an axle get the same torque.
            foreach (var axleInfo in wheelInfos)
            {

                if (Input.GetKey(gc.forward))
                {
                    // Same speed cap as for tracks: zero torque at or above maxSpeed.
                    if (tank.velocity < maxSpeed)
                    {
                        axleInfo.leftWheel.motorTorque = acceleration;
                        axleInfo.rightWheel.motorTorque = acceleration;
                    }
                    else
                    {
                        axleInfo.leftWheel.motorTorque = 0;
                        axleInfo.rightWheel.motorTorque = 0;
                    }

                }
                else if (Input.GetKey(gc.backward))
                {
                    
                    if (tank.velocity < maxSpeed)
                    {
                        axleInfo.leftWheel.motorTorque = -acceleration;
                        axleInfo.rightWheel.motorTorque = -acceleration;
                    }
                    else
                    {
                        axleInfo.leftWheel.motorTorque = 0;
                        axleInfo.rightWheel.motorTorque = 0;
                    }
                }
                else
                {
                    axleInfo.leftWheel.motorTorque = 0;
                    axleInfo.rightWheel.motorTorque = 0;

                    // With neither forward nor backward held, the wheels brake at half strength.
                    axleInfo.leftWheel.brakeTorque = brakeStrength / 2;
                    axleInfo.rightWheel.brakeTorque = brakeStrength / 2;
                }

                //steering
                if (axleInfo.steering == true)
                {
                    if (Input.GetKey(gc.left))
                    {
                        // Both wheels get the same angle; negative steers left.
                        axleInfo.leftWheel.steerAngle = -maxSteeringAngle;
                        axleInfo.rightWheel.steerAngle = -maxSteeringAngle;
                    }
                    else if (Input.GetKey(gc.right))
                    {
                        axleInfo.leftWheel.steerAngle = maxSteeringAngle;
                        axleInfo.rightWheel.steerAngle = maxSteeringAngle;
                    }
                    else
                    {
                        axleInfo.leftWheel.steerAngle = 0;
                        axleInfo.rightWheel.steerAngle = 0;
                    }
                }

                //handbrake
                if (Input.GetKey(gc.handBrake))
                {
                    axleInfo.leftWheel.motorTorque = 0;
                    axleInfo.rightWheel.motorTorque = 0;

                    // The hand brake applies the full brakeStrength, as for tracks.
                    axleInfo.leftWheel.brakeTorque = brakeStrength;
                    axleInfo.rightWheel.brakeTorque = brakeStrength;
                }
                else if (Input.GetKey(gc.forward) || Input.GetKey(gc.backward))
                {
                    // Only driving keys release the brake. Steering alone keeps the half brake set
                    // above.
                    axleInfo.leftWheel.brakeTorque = 0;
                    axleInfo.rightWheel.brakeTorque = 0;
                }
                
                //cosmetics
                Vector3 pose;
                Quaternion quaternion;
                axleInfo.leftWheel.GetWorldPose(out pose, out quaternion);

                Vector3 pose2;
                Quaternion quaternion2;
                axleInfo.rightWheel.GetWorldPose(out pose2, out quaternion2);

                axleInfo.leftCollider.position = pose;
                axleInfo.leftCollider.rotation = quaternion;

                axleInfo.rightCollider.position = pose2;
                axleInfo.rightCollider.rotation = quaternion2;
            }


        }
        else if(tank.tracks != Initialization.TrackParts.wheels)
        {
            // Reached by any tank with tracks that is not a living, unpaused player, such as a
            // non-player one: motor off, half brake, visuals synced.
            foreach (var axleInfo in trackInfos)
            {
                axleInfo.leftWheel.motorTorque = 0;
                axleInfo.rightWheel.motorTorque = 0;

                axleInfo.leftWheel.brakeTorque = brakeStrength / 2;
                axleInfo.rightWheel.brakeTorque = brakeStrength / 2;

                //cosmetics
                Vector3 pose;
                Quaternion quaternion;
                axleInfo.leftWheel.GetWorldPose(out pose, out quaternion);

                Vector3 pose2;
                Quaternion quaternion2;
                axleInfo.rightWheel.GetWorldPose(out pose2, out quaternion2);

                axleInfo.leftCollider.position = pose;
                axleInfo.leftCollider.rotation = quaternion;

                axleInfo.rightCollider.position = pose2;
                axleInfo.rightCollider.rotation = quaternion2;
            }
        }
        else if (tank.tracks == Initialization.TrackParts.wheels)
        {
            // The same idle handling for wheeled tanks.
            foreach (var axleInfo in wheelInfos)
            {
                axleInfo.leftWheel.motorTorque = 0;
                axleInfo.rightWheel.motorTorque = 0;

                axleInfo.leftWheel.brakeTorque = brakeStrength / 2;
                axleInfo.rightWheel.brakeTorque = brakeStrength / 2;

                //cosmetics
                Vector3 pose;
                Quaternion quaternion;
                axleInfo.leftWheel.GetWorldPose(out pose, out quaternion);

                Vector3 pose2;
                Quaternion quaternion2;
                axleInfo.rightWheel.GetWorldPose(out pose2, out quaternion2);

                axleInfo.leftCollider.position = pose;
                axleInfo.leftCollider.rotation = quaternion;

                axleInfo.rightCollider.position = pose2;
                axleInfo.rightCollider.rotation = quaternion2;
            }
        }

    }

    //destroys wheel colliders mainly for wheel damage
    public void DestroyWheels()
    {
        // Destroys the colliders of the same list FixedUpdate uses for this tank's tracks setting.
        if (tank.tracks != Initialization.TrackParts.wheels)
        {
            foreach (var axleInfo in trackInfos)
            {
                Destroy(axleInfo.leftWheel.gameObject);
                Destroy(axleInfo.rightWheel.gameObject);
            }
        }
        else
        {
            foreach (var axleInfo in wheelInfos)
            {
                Destroy(axleInfo.leftWheel.gameObject);
                Destroy(axleInfo.rightWheel.gameObject);
            }
        }
    }

    //Causes Damage on impact with hard surfaces
    void OnCollisionEnter(Collision collision)
    {
        // Impact speed, summed like tank.velocity, as a fraction of maxSpeed, minus
        // damageThreshold, times healthMax. For example, relative speed 30, maxSpeed 20, threshold
        // 1 and healthMax 100 give (1.5 − 1) × 100 = 50. A ratio at or below the threshold gives
        // no damage.
        float damage = (((Mathf.Abs(collision.relativeVelocity.x) + Mathf.Abs(collision.relativeVelocity.y) + Mathf.Abs(collision.relativeVelocity.z)) / tank.maxSpeed) - tank.damageThreshold) * tank.healthMax;

        
        // Projectiles, dead tanks and repeat hits during one contact are skipped.
        if (damage > 0 && collisionStutter && collision.gameObject.tag != "Projectile" && tank.isDead == false)
        {
            collisionStutter = false;

            GetComponent<Deaths>().DamageTank(damage, false, false);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        // Any contact ending rearms damage, even a different one from the contact that dealt it.
        collisionStutter = true;
    }
}
