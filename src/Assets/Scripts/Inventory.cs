/*
 * Builds and toggles a tank's weapon picker screen. WeaponCount holds one count per entry of
 * GameControl.WeaponList: 0 hides a weapon, and -1 means unlimited, which Shooting never
 * decrements and tiles show with no number. UpdateInventory rebuilds the tiles each time the
 * screen opens. Update reads the "Inventory Preference" player pref. With "Press and Click" the
 * key toggles the screen and a tile's ClickOn picks the weapon; otherwise holding the key opens it
 * and releasing picks the hovered tile. The choice is written into Shooting.weapon, and the mouse
 * wheel drives InventoryScroll while the screen is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    /// <summary>
    /// Indexed like GameControl.WeaponList and allocated in Start, so it has no array until then.
    /// </summary>
    public int[] WeaponCount;
    /// <summary>
    /// -1 means no pick. InventoryWeapon.HoverOver sets it, and Update consumes it when the key is
    /// released in hold mode.
    /// </summary>
    public int hoverSelection = -1;
    /// <summary>
    /// -1 means no pick. InventoryWeapon.ClickOn sets it, and Update applies it on a later frame
    /// while the screen is open.
    /// </summary>
    public int clickSelection = -1;

    public bool open;
    public GameObject inventoryScreen;
    public int rows;

    [SerializeField] private GameObject inventoryWeaponPrefab;
    [SerializeField] private GameObject inventoryDividerPrefab;

    /// <summary>
    /// Sibling component whose flags (inventoryOpen, paused, isPlayer, isCurrentlyShooting) are
    /// shared with Shooting and Movement.
    /// </summary>
    Initialization tank;

    public void OpenInventory()
    {
        open = true;
        // Shooting checks tank.inventoryOpen, so charging and firing stop while the screen is up.
        tank.inventoryOpen = true;

        inventoryScreen.SetActive(true);
        // Closing never relocks the cursor; each caller in Update sets Locked itself after
        // CloseInventory.
        Cursor.lockState = CursorLockMode.None;
        // Drops any charge built before opening, so it cannot carry over into a shot after the
        // menu closes.
        GetComponent<Shooting>().power = 0;

        UpdateInventory();
    }

    public void CloseInventory()
    {
        open = false;
        tank.inventoryOpen = false;

        inventoryScreen.SetActive(false);
    }

    public void UpdateInventory()
    {
        // Both child names must match the prefab exactly; Find returns null otherwise and the next
        // line throws.
        GameObject inventoryDialog = inventoryScreen.transform.Find("Background").Find("Item List").gameObject;

        // remove existing item tiles
        foreach (Transform child in inventoryDialog.transform)
        {
            // Destroy takes effect at the end of the frame, so the children can be walked while
            // they are being destroyed.
            Destroy(child.gameObject);
        }

        List<GameObject> itemList = new List<GameObject>();

        // add new item tiles
        for (int i = 0; i < GameControl.WeaponList.GetLength(0); i++)
        {
            // Only zero is skipped, so unlimited (-1) weapons still get a tile.
            if (WeaponCount[i] != 0)
            {
                GameObject InventoryWeaponObject = Instantiate(inventoryWeaponPrefab, inventoryDialog.transform);
                InventoryWeapon Iweapon = InventoryWeaponObject.GetComponent<InventoryWeapon>();
                Iweapon.weaponNumber = i;
                Iweapon.weaponCount = WeaponCount[i];
                // Each WeaponList entry must carry a WeaponBasic component for its image and name.
                Iweapon.weaponImage = GameControl.WeaponList[i].GetComponent<WeaponBasic>().image;
                Iweapon.weaponName = GameControl.WeaponList[i].GetComponent<WeaponBasic>().weaponName;

                itemList.Add(InventoryWeaponObject);
            }
        }

        // Tiles are grouped ten per divider row. For example, 23 tiles give i = 0, 10 and 20:
        // three dividers, the last holding 3.
        for (int i = 0; i < itemList.Count; i = i + 10)
        {
            GameObject weaponDivider = Instantiate(inventoryDividerPrefab, inventoryDialog.transform);

            for (int j = 0; j < 10; j++)
            {
                if (i + j < itemList.Count)
                {
                    // x steps 75 per slot, from -335.7 at j = 0 to 339.3 at j = 9. The position is
                    // set relative to the dialog, and SetParent keeps world position, so the
                    // divider moving afterwards carries its tiles along.
                    itemList[i + j].transform.localPosition = new Vector3(-335.7f + 75 * j, 46f, 0);
                    itemList[i + j].transform.SetParent(weaponDivider.transform);
                }
            }

            // Integer division gives the row number: i = 0 gives y -92.5, and i = 10 gives -185.
            weaponDivider.transform.localPosition = new Vector3(0, -92.5f * (i / 10 + 1), 0);

        }
    }
    
    void Awake()
    {
        // Cached in Awake so it is ready before any Start or an early OpenInventory call.
        tank = GetComponent<Initialization>();
    }

    void Start()
    {
        // New int arrays start at 0, so outside the firing range every weapon is hidden until
        // counts are given.
        WeaponCount = new int[GameControl.WeaponList.Length];

        if (GameControl.gameMode == GameControl.GameModes.FiringRange)
        {
            for (int i = 0; i < WeaponCount.GetLength(0); i++)
            {
                // The firing range makes every weapon unlimited.
                WeaponCount[i] = -1;
            }
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetString returns an empty string when the key is unset, which falls through to hold
        // mode. Non-player tanks never react to input.
        if (PlayerPrefs.GetString("Inventory Preference") == "Press and Click" && tank.isPlayer)
        {
            if (Input.GetKeyDown(GameControl.gc.inventory))
            {
                if (open)
                {
                    CloseInventory();

                    Cursor.lockState = CursorLockMode.Locked;
                }
                else if (tank.paused == false && tank.isCurrentlyShooting == false)
                {
                    //Necessary to reset the camera if scoped
                    tank.barrelObject.GetComponent<BarrelRotation>().ScopeOut();

                    // Opening is refused while paused or during a firing sequence.
                    OpenInventory();
                }
            }

            //if weapon changed by click select
            if (clickSelection != -1 && open)
            {
                // Applied only while the screen is open, then reset so the same click is not
                // reapplied.
                GetComponent<Shooting>().weapon = clickSelection;
                clickSelection = -1;

                CloseInventory();

                Cursor.lockState = CursorLockMode.Locked;
            }

        }
        else if (tank.paused == false && tank.isPlayer)
        {
            // Hold mode: key down opens the screen, and key up (below) picks and closes.
            if (Input.GetKeyDown(GameControl.gc.inventory) && tank.isCurrentlyShooting == false)
            {
                //Necessary to reset the camera if scoped
                tank.barrelObject.GetComponent<BarrelRotation>().ScopeOut();

                OpenInventory();
            }

            if (Input.GetKeyUp(GameControl.gc.inventory) && tank.isCurrentlyShooting == false)
            {
                //if weapon changed by hover position
                if (hoverSelection != -1)
                {
                    GetComponent<Shooting>().weapon = hoverSelection;
                    // Reset so a stale hover does not pick a weapon the next time the key is
                    // released.
                    hoverSelection = -1;
                }

                CloseInventory();

                Cursor.lockState = CursorLockMode.Locked;
            }

        }

        //increase scroll speed when scrolling intentionally
        if (open)
        {
            // Scrolling down (negative y) forces a positive speed and scrolling up a negative one;
            // the magnitude is kept.
            if (Input.mouseScrollDelta.y < 0)
            {
                GetComponent<InventoryScroll>().scrolling = true;
                GetComponent<InventoryScroll>().scrollSpeed = Mathf.Abs(GetComponent<InventoryScroll>().scrollSpeed);
            }
            else if (Input.mouseScrollDelta.y > 0)
            {
                GetComponent<InventoryScroll>().scrolling = true;
                GetComponent<InventoryScroll>().scrollSpeed = -Mathf.Abs(GetComponent<InventoryScroll>().scrollSpeed);
            }
            else
            {
                // With no wheel movement this frame, scrolling stops.
                GetComponent<InventoryScroll>().scrolling = false;
            }
        }

    }
}
