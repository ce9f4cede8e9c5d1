/*
 * Writes the default PlayerPrefs values for controls, options and preferences, then reloads the
 * main menu. Start does this only on the first launch, while Update lets the inspector flag force
 * it at any time.
 */
using UnityEngine;

public class PreferenceSettings : MonoBehaviour
{
    public bool forceResetVariables;

    public void ResetVariables()
    {
        //Temps
        PlayerPrefs.SetInt("Launched Before", 1);

        //Field
        PlayerPrefs.SetString("Inventory Preference", "Press and Click");

        //Options
        PlayerPrefs.SetFloat("volume", 0);
        PlayerPrefs.SetInt("QualityLevel", 3);
        PlayerPrefs.SetFloat("sensitivity", 5);
        PlayerPrefs.SetFloat("sensitivityScoped", 1);

        //Gameplay
        PlayerPrefs.SetString("AutoWeaponSelect", "Alphabetical");

        //Key Presets
        PlayerPrefs.SetString("forwardKey", "W");
        PlayerPrefs.SetString("backwardKey", "S");
        PlayerPrefs.SetString("leftKey", "A");
        PlayerPrefs.SetString("rightKey", "D");
        PlayerPrefs.SetString("inventoryKey", "I");
        PlayerPrefs.SetString("handBrakeKey", "Space");

        //Loads Main menu with new variables
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main Menu");
    }

    private void Start()
    {
        // GetInt returns 0 for a missing key, so a fresh install counts as a first launch.
        if (PlayerPrefs.GetInt("Launched Before") == 0)
        {
            ResetVariables();
            Debug.Log("Reset variables - first launch");
        }
        else
        {
            Debug.Log("Didn't reset variables - already launched before");
        }
    }

    private void Update()
    {
        if (forceResetVariables)
        {
            forceResetVariables = false; //To stop it from resetting each frame
            ResetVariables();
            Debug.Log("Reset variables - force reset");
        }
    }
}
