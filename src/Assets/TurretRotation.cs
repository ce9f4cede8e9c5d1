/*
 * Turns the player's turret from horizontal mouse movement. Each frame the mouse adds to a yaw
 * angle that is applied at once to an invisible helper cube with its collider disabled, which
 * shares the turret's parent. The real turret then turns toward the helper's rotation by at most
 * rotateSpeed degrees per second.
 */
using UnityEngine;

public class TurretRotation : MonoBehaviour
{
	public float rotateSpeed;
	public float sensitivity;

	public bool isDead = false;

	private Initialization tank;

	private GameObject phantomTurret;
	private float turretAngle;

	private void Start()
	{
		tank = GetComponentInParent<Initialization>();
		// Overwrites any Inspector value with the tank's turret rotation rate.
		rotateSpeed = tank.turretRotationRate;

		phantomTurret = GameObject.CreatePrimitive(PrimitiveType.Cube);
		phantomTurret.GetComponent<BoxCollider>().enabled = false;
		phantomTurret.GetComponent<MeshRenderer>().enabled = false;
		phantomTurret.transform.parent = transform.parent;
		phantomTurret.transform.localPosition = new Vector3(0, 0, 0);
		phantomTurret.name = "Turret - Phantom";
		phantomTurret.transform.position = transform.position;
	}

	private void Update()
	{
		if (tank.isPlayer && !tank.paused && !tank.inventoryOpen)
		{
			sensitivity = tank.barrelObject.GetComponent<BarrelRotation>().sensitivityCurrent;

			turretAngle += sensitivity * Input.GetAxis("Mouse X");
			phantomTurret.transform.localRotation = Quaternion.Euler(0, -turretAngle, 0);

			tank.aimCameraDirection.transform.rotation = Quaternion.Euler(0, 0, -phantomTurret.transform.localEulerAngles.y);
			
			// When dead, the helper and the aim direction keep following the mouse, but the turret
			// itself stops turning.
			if (!isDead)
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation, phantomTurret.transform.rotation, rotateSpeed * Time.deltaTime);
			}
		}
	}
}
