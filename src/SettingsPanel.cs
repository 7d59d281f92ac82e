/*
 * Slide-in settings panel for the solo and chord mode scenes, kept as one instance created on
 * demand from a scene-specific prefab. Show and Close only set a target margin and start the Move
 * coroutine when none is running, so a call during an animation just reverses its direction.
 * Opening hides the banner ad. Closing shows the banner again and saves the tempo slider into the
 * settings.
 */
using System.Collections;
using UnityEngine;
using Torvotor.Utils;

public class SettingsPanel : MonoBehaviour, IPopUpInterface
{
    
    const float inMargin= -1.5f;
    const float width = 10f;

    const float initCameraSize = 4.4f;

    float velocity;
    bool moving;
    ScreenRelativePosition screenRelativePosition;
    float targetMargin, outMargin;
    float smoothTime = 0.2f;
    static SettingsPanel instance;

    public static SettingsPanel Instance
    {
        get
        {
            // Loading yields the prefab, and Instantiate makes the scene copy, whose Awake
            // registers itself as the instance and hides it.
            if (!instance)
            {
                if (GameManager.Instance.CurrentScene == GameManager.Scenes.SoloModeScene)
                {
                    instance = Resources.Load<SettingsPanel>("UI/SoloModeSettingsPanel");
                }
                else
                {
                    instance = Resources.Load<SettingsPanel>("UI/ChordModeSettingsPanel");
                }
                instance = Instantiate(instance);
            }
            return instance;
        }

    }

    void Awake()
    {
        instance = this;
        screenRelativePosition = GetComponent<ScreenRelativePosition>();
        // Starts hidden, so the slide always begins from Show activating the object.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        instance = null;
    }

    void OnEnable()
    {
        // Scales relative to a camera size of 4.4; at size 6.6 the scale is 1.5 and the off-screen
        // margin becomes -15.
        float scale = Camera.main.orthographicSize / initCameraSize;
        transform.localScale = new Vector3(scale, scale, 1);

        outMargin = width * - 1 * scale;



        screenRelativePosition.verticalMargin = outMargin;

    }

    public void Show()
    {
        AdMobManager.Instance.HideBanner();
        targetMargin = inMargin;
        // If Move is already running it reads the new target on its next frame, so only an idle
        // panel needs activating and a new coroutine.
        if (!moving)
        {
            gameObject.SetActive(true);
            moving = true;
            StartCoroutine(Move());
        }
    }

    public void Close()
    {
        // A hidden panel is ignored, so the banner and saving are touched only when a visible
        // panel closes.
        if (isActiveAndEnabled)
        {
            AdMobManager.Instance.ShowBanner();
            targetMargin = outMargin;
            if (!moving)
            {
                moving = true;
                StartCoroutine(Move());
            }
            SaveSettings();
        }
    }

    void SaveSettings()
    {
          GameManager.Instance.Settings.SetValue(Settings.SettingsValuesNames.Tempo, transform.FindChild("Tempo/TempoSlider/Slider").GetComponent<SliderSettings>().GetSliderValue());

          GameManager.Instance.SaveSettings();
    }


    IEnumerator Move()
    {
        // SmoothDamp keeps its velocity between frames in the field; the loop stops within 0.01 of
        // the target, and only a finished close deactivates the panel.
        while (Mathf.Abs(targetMargin - screenRelativePosition.verticalMargin) > 0.01f)
        {
            screenRelativePosition.verticalMargin = Mathf.SmoothDamp(screenRelativePosition.verticalMargin, targetMargin, ref velocity, smoothTime);
            yield return 0;
        }
        if (targetMargin == outMargin)
        {
            gameObject.SetActive(false);
        }
        moving = false;
    }

    public void ShowHide()
    {
        if (isActiveAndEnabled)
        {
            Close();
        }
        else
        {
            Show();
        }

    }

    public void Hide()
    {
        if (isActiveAndEnabled)
        { 
            Close();
        }
    }

    public void ButtonTextClick(string name)
    {

    }

}
