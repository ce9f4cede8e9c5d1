/*
 * One tile of the weapon picker. Inventory.UpdateInventory fills its public fields; Start shows
 * the name and image, and Update redraws the live count every frame. HoverOver and ClickOn report
 * the tile's index to the Inventory on the root object, so the tile must sit under that hierarchy.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InventoryWeapon : MonoBehaviour
{
    public int weaponNumber;
    public int weaponCount;
    public Sprite weaponImage;
    public string weaponName;
    [SerializeField] private TextMeshProUGUI weaponNameObject;
    [SerializeField] private Image weaponImageObject;
    [SerializeField] private TextMeshProUGUI weaponCountObject;

    public void HoverOver()
    {
        transform.root.GetComponent<Inventory>().hoverSelection = weaponNumber;
    }

    public void ClickOn()
    {
        transform.root.GetComponent<Inventory>().clickSelection = weaponNumber;
    }

    void Start()
    {
        weaponNameObject.text = weaponName;
        weaponImageObject.sprite = weaponImage;
    }

    void Update()
    {
        weaponCount = transform.root.GetComponent<Inventory>().WeaponCount[weaponNumber];

        // -1 marks an unlimited weapon, shown with no count.
        if (weaponCount != -1)
        {
            weaponCountObject.text = "x" + weaponCount;
        }
        else
        {
            weaponCountObject.text = "";
        }
    }
}
