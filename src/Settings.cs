using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs under each value's name.
/// </summary>
public class Settings
{
    public enum SettingsValuesNames
    {
        Tempo,
        SpecialEffects
    }

    /// <summary>
    /// Raised by every SetValue, whichever value changed.
    /// </summary>
    public static event System.Action OnSettingsChange;

    public int GetIntValue(SettingsValuesNames name)
    {
        return PlayerPrefs.GetInt(name.ToString(), name == SettingsValuesNames.Tempo ? 100 : 0);
    }

    public void SetValue(SettingsValuesNames name, int value)
    {
        PlayerPrefs.SetInt(name.ToString(), value);
        if (OnSettingsChange != null)
        {
            OnSettingsChange();
        }
    }

    public void Save()
    {
        PlayerPrefs.Save();
    }
}
