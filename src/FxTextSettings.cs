/*
 * Label button that shows the localized title followed by the current effects level; each touch
 * release advances the level and redraws the text.
 */
using UnityEngine;
using UnityEngine.UI;
using Torvotor.Utils.Localization;
using TouchScript.Gestures;

[RequireComponent(typeof(ReleaseGesture))]
public class FxTextSettings : MonoBehaviour
{
    public LocalizedString title;

    ReleaseGesture releaseGesture;
    Text text;

    public void Awake()
    {
        // Fetched in Awake so the gesture exists when OnEnable subscribes, since Awake runs first.
        releaseGesture = GetComponent<ReleaseGesture>();
    }

    public void Start()
    {
        title.Load();
        text = GetComponentInChildren<Text>();
        ReloadText();
    }

    public void OnEnable()
    {
        releaseGesture.Released += ReleaseListener;
    }

    public void OnDisable()
    {
        releaseGesture.Released -= ReleaseListener;
    }

    void ReloadText()
    {
        // Produces the title, a colon and the level name, such as a title followed by ": Guitar
        // On".
        text.text = title.Text + ": " + FxSettingsManager.GetFxLevelString();
    }

    void ReleaseListener(object sender, System.EventArgs e)
    {
        FxSettingsManager.ChangeLevel();
        ReloadText();
    }
}
