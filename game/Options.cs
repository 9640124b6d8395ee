/*
 * Copies the saved settings into the options controls each time the panel is enabled: the hand
 * setting as the dropdown index, and sensitivity with its range.
 */
using Assets.Scripts.SniperCity;
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
    public Slider Sensitivity;
    public Dropdown Handed;

    private void OnEnable()
    {
        Handed.value = (int) Config.GetInstance().Settings.Hand;

        // The range is set before the value because the slider clamps to its current bounds, which
        // could cut off the saved sensitivity.
        Sensitivity.minValue = Config.GetInstance().Settings.minSensitivity;
        Sensitivity.maxValue = Config.GetInstance().Settings.maxSensitivity;
        Sensitivity.value = Config.GetInstance().Settings.Sensitivity;
    }
}
