/*
 * Toggle for how the inventory opens, saved in PlayerPrefs as "Press and Click" or "Hold and
 * Release" and shown on a TextMeshPro label.
 */
using UnityEngine;

public class InventoryPreferenceButtons : MonoBehaviour
{
    [SerializeField]private bool isToggled;
    [SerializeField]private GameObject text;

    private void Start()
    {
        // Assumes isToggled starts false, so one flip brings back a saved "Press and Click" on
        // load.
        if (PlayerPrefs.GetString("Inventory Preference") == "Press and Click")
        {
            ChangeSetting();
        }
    }

    /// <summary>
    /// Flips the flag, then keeps the preference and label in step.
    /// </summary>
    public void ChangeSetting()
    {
        if (isToggled)
        {
            isToggled = false;
        }
        else
        {
            isToggled = true;
        }

        if (isToggled)
        {
            PlayerPrefs.SetString("Inventory Preference", "Press and Click");
            text.GetComponent<TMPro.TextMeshProUGUI>().SetText("Press and Click");
        }
        else
        {
            PlayerPrefs.SetString("Inventory Preference", "Hold and Release");
            text.GetComponent<TMPro.TextMeshProUGUI>().SetText("Hold and Release");
        }
    }
}
