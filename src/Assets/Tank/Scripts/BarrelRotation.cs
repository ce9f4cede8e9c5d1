/*
 * Aims the barrel from the mouse through an invisible cube, "Barrel - Phantom", built in Start.
 * Each frame the mouse sets the cube's rotation directly, and the real barrel turns toward it at
 * turretRotationRate degrees per second. With a turret, this script handles only pitch and the
 * cube hangs under the turret's phantom; without one, it also handles yaw and the third-person
 * camera rides the cube. Right-click toggles a scoped view, and scrolling while scoped steps the
 * aim camera's field of view.
 */
using UnityEngine;

public class BarrelRotation : MonoBehaviour
{
    public bool isDead = false;
    public bool isAiming = false;
    public float rotateSpeed = 0;
    /// <summary>
    /// Scroll zoom steps while scoped, one per 15 degrees taken off the aim camera's field of view.
    /// ScopeOut does not reset it, so scoping in again restores the same sensitivity step.
    /// </summary>
    public int zoomLevel = 0;
    public GameObject phantomBarrel;
    private Initialization tank;
    private GameObject cameraThirdPerson;
    private GameObject cameraAim;
    private float barrelAngleHorizontal = 0;
    private float barrelAngleVertical = 0;
    private float verticalClampTopTurret = 0;
    private float verticalClampBottomTurret = 0;
    private float verticalClampTopNoTurret = 0;
    private float verticalClampBottomNoTurret = 0;
    private float horizontalClamp = 0;
    public bool isThereTurret = true;
    /// <summary>
    /// Negative defaults invert the mouse: moving it up lowers the pitch angle, which in Unity
    /// tilts the barrel up, so the "Top" clamps act as the minimums.
    /// </summary>
    public float sensitivity = -5.0f;
    public float sensitivityScoped = -5.0f;
    /// <summary>
    /// Multiplier actually applied to mouse input; it is recomputed only on scope changes and zoom
    /// steps.
    /// </summary>
    public float sensitivityCurrent = -5.0f;

    void AimPartsHUD(bool isActive)
    {
        tank.aimCornerTL.SetActive(isActive);
        tank.aimCornerTR.SetActive(isActive);
        tank.aimCornerBL.SetActive(isActive);
        tank.aimCornerBR.SetActive(isActive);
        tank.aimWallT.SetActive(isActive);
        tank.aimWallB.SetActive(isActive);
        tank.aimWallL.SetActive(isActive);
        tank.aimWallR.SetActive(isActive);
        tank.aimGuidelineL.SetActive(isActive);
        tank.aimGuidelineR.SetActive(isActive);
        tank.aimPowerHUD.SetActive(isActive);
        tank.aimPowerBar.SetActive(isActive);
        tank.aimReloadHUD.SetActive(isActive);
        tank.aimReloadBar.SetActive(isActive);
        tank.aimDot.SetActive(isActive);
        tank.aimChasseDirection.SetActive(isActive);
        tank.aimTurretDirection.SetActive(isActive);
        tank.aimCameraDirection.SetActive(isActive);
    }

    void GeneralPartsHUD(bool isActive)
    {
        tank.healthHUD.SetActive(isActive);
        tank.healthBar.SetActive(isActive);
        tank.healthText.SetActive(isActive);
        tank.armorHUD.SetActive(isActive);
        tank.armorBar.SetActive(isActive);
        tank.armorText.SetActive(isActive);
        tank.powerHUD.SetActive(isActive);
        tank.powerBar.SetActive(isActive);
        tank.weaponName.SetActive(isActive);
        tank.weaponImage.SetActive(isActive);
        tank.speedHUD.SetActive(isActive);
        tank.speedText.SetActive(isActive);
        tank.speedometerHUD.SetActive(isActive);
        tank.speedometerBar.SetActive(isActive);
        tank.speedometerLimit.SetActive(isActive);
        tank.reloadHUD.SetActive(isActive);
        tank.reloadBar.SetActive(isActive);
    }

    public void ScopeIn()
    {
        AimPartsHUD(true);
        GeneralPartsHUD(false);
        isAiming = true;
        cameraThirdPerson.SetActive(false);
        cameraAim.SetActive(true);
        // Blends linearly from the unscoped to the scoped sensitivity at 0.2 per zoom step. With
        // -5 and -1, zoom 2 gives -5 - (-4 × 0.4) = -3.4, and zoom 5 reaches -1 exactly.
        sensitivityCurrent = sensitivity - ((sensitivity - sensitivityScoped) * (0.2f * zoomLevel));
    }

    public void ScopeOut()
    {
        AimPartsHUD(false);
        GeneralPartsHUD(true);
        isAiming = false;
        cameraThirdPerson.SetActive(true);
        cameraAim.SetActive(false);
        sensitivityCurrent = sensitivity;
    }

    void Start()
    {
        // Needs an Initialization on a parent; clamps and camera references are copied from it
        // once here, while rates and sensitivities are re-read in Update.
        tank = GetComponentInParent<Initialization>();
        cameraThirdPerson = tank.cameraThirdPerson;
        cameraAim = tank.cameraAim;
        verticalClampTopTurret = tank.verticalClampTopTurret;
        verticalClampBottomTurret = tank.verticalClampBottomTurret;
        verticalClampTopNoTurret = tank.verticalClampTopNoTurret;
        verticalClampBottomNoTurret = tank.verticalClampBottomNoTurret;
        horizontalClamp = tank.horizontalClamp;
        // The cube is first parented to the tank at its origin and then reparented below; Unity
        // keeps its world position across the reparent.
        phantomBarrel = GameObject.CreatePrimitive(PrimitiveType.Cube);
        phantomBarrel.transform.parent = tank.transform;
        phantomBarrel.transform.localPosition = new Vector3(0, 0, 0);
        if (!isThereTurret)
        {
            // Without a turret, the cube shares the barrel's parent and is moved to the barrel's
            // world position. The barrel is set to a fixed mount point, the camera is attached to
            // the cube, and the rotation constraint covers only Z, leaving X and Y free for
            // Update.
            phantomBarrel.transform.parent = transform.parent;
            transform.localPosition = new Vector3(0, 0.22f, 1.5f);
            cameraThirdPerson.transform.parent = phantomBarrel.transform;
            cameraThirdPerson.transform.localPosition = new Vector3(0, 2.6f, -5.3f);
            GetComponent<UnityEngine.Animations.RotationConstraint>().rotationAxis = UnityEngine.Animations.Axis.Z;
            phantomBarrel.transform.position = transform.position;
        }
        else
        {
            // With a turret, the cube hangs under the sibling "Turret - Phantom", found through
            // the barrel's grandparent, so its yaw comes from that object and this script adds
            // only pitch.
            phantomBarrel.transform.parent = transform.parent.parent.Find("Turret - Phantom");
            cameraThirdPerson.transform.parent = phantomBarrel.transform;
            cameraThirdPerson.transform.localPosition = new Vector3(0, 2.6f, -5.3f);
        }
        phantomBarrel.GetComponent<BoxCollider>().enabled = false;
        phantomBarrel.GetComponent<MeshRenderer>().enabled = false;
        phantomBarrel.name = "Barrel - Phantom";
    }

    void Update()
    {
        rotateSpeed = tank.turretRotationRate;
        sensitivity = tank.sensitivity;
        sensitivityScoped = tank.sensitivityScoped;
        if (tank.isPlayer && !tank.paused && !tank.inventoryOpen)
        {
            if (!isThereTurret)
            {
                if (!isDead)
                {
                    barrelAngleHorizontal = Mathf.Clamp((sensitivityCurrent) * Input.GetAxis("Mouse X") + barrelAngleHorizontal, -horizontalClamp, horizontalClamp);
                    barrelAngleVertical = Mathf.Clamp((sensitivityCurrent) * Input.GetAxis("Mouse Y") + barrelAngleVertical, verticalClampTopNoTurret, verticalClampBottomNoTurret);
                    // Negating the horizontal angle, together with the negative sensitivity, turns
                    // the cube right when the mouse moves right.
                    phantomBarrel.transform.localRotation = Quaternion.Euler(barrelAngleVertical, -barrelAngleHorizontal, 0f);
                    // The HUD direction markers spin about Z by the negated local yaw, showing the
                    // barrel's and the camera cube's headings relative to the hull.
                    tank.aimTurretDirection.transform.eulerAngles = new Vector3(0, 0, -transform.localEulerAngles.y);
                    tank.aimCameraDirection.transform.eulerAngles = new Vector3(0, 0, -phantomBarrel.transform.localEulerAngles.y);
                    // The real barrel closes on the cube by at most rotateSpeed × deltaTime
                    // degrees per frame; for example, 60 degrees per second at 50 fps is 1.2
                    // degrees.
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, phantomBarrel.transform.rotation, rotateSpeed * Time.deltaTime);
                }
                else
                {
                    // While dead, the angles are no longer clamped and the barrel is not turned,
                    // so only the cube, carrying the camera, looks around.
                    barrelAngleHorizontal = barrelAngleHorizontal + (sensitivityCurrent) * Input.GetAxis("Mouse X");
                    barrelAngleVertical = barrelAngleVertical + (sensitivityCurrent) * Input.GetAxis("Mouse Y");
                    phantomBarrel.transform.localRotation = Quaternion.Euler(barrelAngleVertical, -barrelAngleHorizontal, 0f);
                }
            }
            else
            {
                if (!isDead)
                {
                    barrelAngleVertical = Mathf.Clamp(((sensitivityCurrent) * Input.GetAxis("Mouse Y")) + barrelAngleVertical, verticalClampTopTurret, verticalClampBottomTurret);
                    phantomBarrel.transform.localRotation = Quaternion.Euler(barrelAngleVertical, 0f, 0f);
                    tank.aimTurretDirection.transform.eulerAngles = new Vector3(0, 0, -transform.parent.localEulerAngles.y);
                    tank.aimCameraDirection.transform.eulerAngles = new Vector3(0, 0, -transform.root.Find("Turret - Phantom").localEulerAngles.y);
                    transform.localRotation = Quaternion.RotateTowards(transform.localRotation, phantomBarrel.transform.localRotation, rotateSpeed * Time.deltaTime);
                }
                else
                {
                    barrelAngleVertical = barrelAngleVertical + (sensitivityCurrent) * Input.GetAxis("Mouse Y");
                    phantomBarrel.transform.localRotation = Quaternion.Euler(barrelAngleVertical, 0f, 0f);
                }
            }
            // The outer test already excludes pause and inventory, so the else branch runs each
            // frame only while dead, which holds the scope closed.
            if (!isDead && !tank.paused && !tank.inventoryOpen)
            {
                if (Input.GetMouseButtonDown(1) && !isAiming)
                {
                    ScopeIn();
                }
                else if (Input.GetMouseButtonDown(1) && isAiming)
                {
                    ScopeOut();
                }
                // Scrolling down widens the aim camera by 15 degrees, up to 90, and scrolling up
                // narrows it, down to 15. Each step moves zoomLevel and rescales sensitivity with
                // the ScopeIn formula.
                if (Input.mouseScrollDelta.y < 0 && cameraAim.GetComponent<Camera>().fieldOfView < 90 && isAiming)
                {
                    cameraAim.GetComponent<Camera>().fieldOfView = cameraAim.GetComponent<Camera>().fieldOfView + 15;
                    zoomLevel--;
                    sensitivityCurrent = sensitivity - ((sensitivity - sensitivityScoped) * (0.2f * zoomLevel));
                }
                else if (Input.mouseScrollDelta.y > 0 && cameraAim.GetComponent<Camera>().fieldOfView > 15 && isAiming)
                {
                    cameraAim.GetComponent<Camera>().fieldOfView = cameraAim.GetComponent<Camera>().fieldOfView - 15;
                    zoomLevel++;
                    sensitivityCurrent = sensitivity - ((sensitivity - sensitivityScoped) * (0.2f * zoomLevel));
                }
            }
            else
            {
                ScopeOut();
                sensitivityCurrent = sensitivity;
            }
        }
        else if (!tank.isPlayer)
        {
            AimPartsHUD(false);
            GeneralPartsHUD(false);
        }
    }
}
