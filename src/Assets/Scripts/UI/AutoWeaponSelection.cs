/*
 * Toggle for the order of automatic weapon selection, saved in PlayerPrefs as "Random" or
 * "Alphabetical" and shown on a TextMeshPro label.
 */
using UnityEngine;

public class AutoWeaponSelection : MonoBehaviour
{
    [SerializeField] private bool isToggled;
    [SerializeField] private GameObject text;

    private void Start()
    {
        // Assumes isToggled starts false, so one flip restores a saved "Random"; if it started
        // true, this would switch to Alphabetical.
        if (PlayerPrefs.GetString("AutoWeaponSelect") == "Random")
        {
            ChangeSetting();
        }
    }

    /// <summary>
    /// Flips the flag, then writes the matching preference and label text together.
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
            PlayerPrefs.SetString("AutoWeaponSelect", "Random");
            text.GetComponent<TMPro.TextMeshProUGUI>().SetText("Random");
        }
        else
        {
            PlayerPrefs.SetString("AutoWeaponSelect", "Alphabetical");
            text.GetComponent<TMPro.TextMeshProUGUI>().SetText("Alphabetical");
        }
    }
}
