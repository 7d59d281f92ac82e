/*
 * Quit-confirmation popup that attaches itself to the main camera; "Yes" quits the application and
 * "No" destroys the popup.
 */
using UnityEngine;

public class ExitPopUp : MonoBehaviour, IPopUpInterface
{

    const float PROJECTED_CAMERA_SCALE = 4;

    public void ButtonTextClick(string name)
    {

        print(name);
        switch (name)
        {
            case "Yes":
                Application.Quit();
                break;
            case "No":
                Close();
                break;
            default:
                break;
        }
    }

    public void Awake()
    {
        transform.parent = Camera.main.transform;

        // Scale follows the camera's orthographic size relative to 4, so at size 6 the popup is
        // scaled 1.5 and keeps the same share of the screen; it sits 10 units ahead of the camera.
        transform.localScale = Vector3.one * Camera.main.orthographicSize / PROJECTED_CAMERA_SCALE;
        transform.localPosition = Vector3.forward * 10;
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    public void Show()
    {

    }


}
