using Torvotor.TorvotorGUI;

/// <summary>
/// The mode scenes' GUISceneManager: a tap on the play-mode button loads the scene it targets.
/// </summary>
public class ModeGUIManager : GUISceneManager
{
    public override void UIButtonTouchHandler(object sender)
    {
        UIButtonSceneManagerClick button = sender as UIButtonSceneManagerClick;
        switch (button.name)
        {
            case "PlayModeButton":
                GameManager.Instance.LoadScene(((PlayModeButton)button).sceneToLoad);
                break;
            default:
                break;
        }
    }
}
