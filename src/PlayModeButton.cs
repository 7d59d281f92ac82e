/*
 * Button that switches between the solo and chord mode scenes. At Start it looks at the current
 * scene and shows the sprite, localized label and target scene of the other mode.
 */
using UnityEngine;
using Torvotor.Guitar;
using Torvotor.Utils.Localization;
using Torvotor.TorvotorGUI;
using UnityEngine.UI;
using TouchScript.Gestures;

	[RequireComponent(typeof(PressGesture))]
public class PlayModeButton : UIButtonSceneManagerClick
{
    public Sprite soloModeSprite;
    public Sprite chordModeSprite;

    public LocalizedString soloModeString;
    public LocalizedString chordModeString;

    
    /// <summary>
    /// Hidden from the Inspector because Start picks the value from the current scene; in any other
    /// scene it keeps its default, and the sprite and label are left unchanged.
    /// </summary>
    [HideInInspector]
     public GameManager.Scenes sceneToLoad;
    Text title;

    public void Start()
    {
        title = GetComponentInChildren<Text>();
        switch (GameManager.Instance.CurrentScene)
        {
            case (GameManager.Scenes.SoloModeScene):
                GetComponent<SpriteRenderer>().sprite = chordModeSprite;
                sceneToLoad = GameManager.Scenes.ChordModeScene;
                title.text = chordModeString.Text;
                break;
            case (GameManager.Scenes.ChordModeScene):
                GetComponent<SpriteRenderer>().sprite = soloModeSprite;
                sceneToLoad = GameManager.Scenes.SoloModeScene;
                title.text = soloModeString.Text;
                break;
            default:
                break;
        }
    }
}
