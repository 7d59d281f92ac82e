/*
 * Switches its game object on or off to match the global effects level and this object's effect
 * type, checking again on every settings change and whenever it is enabled.
 */
using UnityEngine;

public class FxManager:MonoBehaviour {

    public FxSettingsManager.FxTypes fxType;

	/// <summary>
	/// Subscribed in Awake and removed in OnDestroy rather than on enable and disable, because
	/// RefreshState can deactivate this object and it must still hear later changes that turn it
	/// back on.
	/// </summary>
	void Awake () {
        Settings.OnSettingsChange += RefreshState;
	}

    void OnEnable()
    {
        RefreshState();
    }

	void OnDestroy () {
        Settings.OnSettingsChange -= RefreshState;
	}

    void RefreshState()
    {
        // Reads FxSettingsManager's cached level; multicast handlers run in subscription order, so
        // this sees a new level only if FxSettingsManager's handler, added in its Init, was
        // subscribed before this one.
        switch (FxSettingsManager.FxLevel)
        {
            case (FxSettingsManager.FxLevels.Off):
                gameObject.SetActive(false);
                break;
            case (FxSettingsManager.FxLevels.AllOn):
                gameObject.SetActive(true);
                break;
            case (FxSettingsManager.FxLevels.GuitarOn):
                if (fxType == FxSettingsManager.FxTypes.Guitar)
                {
                    gameObject.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case (FxSettingsManager.FxLevels.GuiOn):
                if (fxType == FxSettingsManager.FxTypes.Gui)
                {
                    gameObject.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            // An unrecognised level leaves the active state as it is.
            default:
                break;
        }
    }
}
