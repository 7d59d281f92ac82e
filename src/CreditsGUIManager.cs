/*
 * Runs the credits screen. Button clicks and the escape action lead through GameManager to scene
 * loads or external links. Dragging inside this object's 2D collider scrolls two text blocks
 * together. Update samples the pointer each frame and passes held positions to TouchEffect. The
 * reset flag is set whenever the button is up, which marks the next press as the start of a new
 * drag.
 */
using UnityEngine;
using Torvotor.TorvotorGUI;
using Torvotor.Utils;
using Torvotor.Guitar;

public class CreditsGUIManager : MonoBehaviour {

    public float scrollSpeed = 5;

    ScreenRelativePosition creditsPosition, credits2Position;
    float lastMouseTouchY;
    bool reset;

    /// <summary>
    /// Subscribed to a static click event, so it hears every UIBaseButton click while this object
    /// is enabled and chooses the action by the clicked object's name; unknown names do nothing.
    /// </summary>
    public void UIButtonTouchHandler(object sender, System.EventArgs eventArgs)
    {
        UIBaseButton button = sender as UIBaseButton;
        switch (button.name)
        {
            case "UIBackButton":
                GameManager.Instance.LoadLastOpenModeScene(true);
                break;
            case "UITorvotorButton":
                GameManager.Instance.OpenURL("http://www.music-studio.example/");
                break;
            case "UIFacebookButton":
                GameManager.Instance.OpenURL("https://www.facebook.com/example-music-page/");
                break;
            case "UIRateUsButton":
                GameManager.Instance.OpenURL(GuitarModel.RateUsLink());
                break;
            default:
                break;
        }
    }


    void Awake()
    {
        creditsPosition = transform.Find("UICreditsText").GetComponent<ScreenRelativePosition>();
        credits2Position = transform.Find("UICredits2Text").GetComponent<ScreenRelativePosition>();
    }

    void OnEnable()
    {
        // Paired with the removals in OnDisable so a disabled credits screen no longer reacts to
        // clicks or escape.
        UIBaseButton.ButtonClicked += UIButtonTouchHandler;
        UIEscapeAction.OnEscape += Escape;
    }
    
    void OnDisable()
    {
        UIBaseButton.ButtonClicked -= UIButtonTouchHandler;
        UIEscapeAction.OnEscape -= Escape;
    }

    /// <summary>
    /// Scrolls while the pointer is down; once it is up, the next touch starts a new drag.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            bool scrolling = true;
            // The pointer is converted to world units, so scroll deltas are measured in the same
            // units as the collider test.
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            TouchEffect(ref scrolling, ref touchPos);
        }
        else
        {
            reset = true;
        }
    }

    void Escape()
    {
        GameManager.Instance.LoadLastOpenModeScene(true);
    }

    void TouchEffect(ref bool scrolling, ref Vector2 touchPos)
    {
        scrolling = false;
        // On the first held frame of a drag the anchor becomes the current y, so the first delta
        // is zero rather than the distance since the previous drag.
        if (reset)
        {
            lastMouseTouchY = touchPos.y;
            reset = false;
        }            

        if (GetComponent<Collider2D>().OverlapPoint(touchPos))
        {
            // Both margins move by the y change since the last sampled frame, keeping the two
            // texts aligned; e.g. an anchor of 1.0 and a touch at 1.3 add 0.3 to each.
            creditsPosition.horizontalMargin += touchPos.y - lastMouseTouchY;
            credits2Position.horizontalMargin += touchPos.y - lastMouseTouchY;
            lastMouseTouchY = touchPos.y;
        }
    }

}
