/*
 * Shows the parent Slider's value, rounded to two decimals, every frame.
 */
using UnityEngine;

public class SliderNumberAssign : MonoBehaviour
{
    private void Update()
    {
        // 0.456 becomes 45.6, rounds to 46 and shows as 0.46.
        string value = (Mathf.Round(transform.parent.GetComponent<UnityEngine.UI.Slider>().value * 100) / 100).ToString();
        GetComponent<TMPro.TextMeshProUGUI>().text = value;
    }
}
