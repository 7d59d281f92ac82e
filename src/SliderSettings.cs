using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings panel's tempo slider: shows the stored tempo each time the panel opens.
/// </summary>
[RequireComponent(typeof(Slider))]
public class SliderSettings : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Slider>().value = GameManager.Instance.Settings.GetIntValue(Settings.SettingsValuesNames.Tempo);
    }

    public int GetSliderValue()
    {
        return (int)GetComponent<Slider>().value;
    }
}
