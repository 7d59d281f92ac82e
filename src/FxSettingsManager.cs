/*
 * Holds the global special-effects level as static state, read from and written back to the
 * SpecialEffects setting as the enum's integer value. ChangeLevel steps through the four levels in
 * a cycle. Settings changes are mirrored into the cached level only after Init has subscribed.
 */
using UnityEngine;

public class FxSettingsManager
{
    public enum FxLevels
    {
        AllOn = 0,
        Off = 1,
        GuitarOn = 2,
        GuiOn = 3
    }

    public enum FxTypes
    {
        Guitar = 0,
        Gui =1
    }

    /// <summary>
    /// Indexed by the enum's integer value, so the order must match FxLevels 0 to 3, and a stored
    /// value outside that range falls outside the array.
    /// </summary>
    static string[] levelStrings = new string[] { "All Enabled", "Off", "Guitar On", "Gui On" };

    static FxLevels fxLevel =FxLevels.AllOn;
    public static FxLevels FxLevel
    {
        get
        {
            return fxLevel;
        }
    }
	
	
	public static void Init () {
        SetLevel((FxLevels)GameManager.Instance.Settings.GetIntValue(Settings.SettingsValuesNames.SpecialEffects));
        Settings.OnSettingsChange += Settings_OnSettingsChange;
	}

    public static string GetFxLevelString()
    {
        return levelStrings[(int)FxLevel];
    }

    public static void ChangeLevel()
    {
        // Cycles AllOn, Off, GuitarOn, GuiOn, then back to AllOn.
        if (fxLevel==FxLevels.GuiOn)
        {
            fxLevel = FxLevels.AllOn;
        }
        else
        {
            fxLevel=(FxLevels)((int)fxLevel+1);
        }

        GameManager.Instance.Settings.SetValue(Settings.SettingsValuesNames.SpecialEffects, (int)FxLevel);
    }

    static void Settings_OnSettingsChange()
    {
        SetLevel((FxLevels)GameManager.Instance.Settings.GetIntValue(Settings.SettingsValuesNames.SpecialEffects));
    }

    static void SetLevel(FxLevels level)
    {
        fxLevel = level;
    }
}
