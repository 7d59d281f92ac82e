using UnityEngine;
using UnityEngine.SceneManagement;
using Torvotor.Guitar;

/// <summary>
/// The start: brings up the settings, the strumming patterns and the effects level, keeps them
/// across scene loads and loads the mode scenes.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum Scenes
    {
        SoloModeScene,
        ChordModeScene
    }

    public static GameManager Instance;

    public Settings Settings;
    public StrummingModel StrummingModel;
    public Transform SpecialEffectsContainer;
    public Scenes CurrentScene;

    /// <summary>
    /// FxSettingsManager.Init reads Instance.Settings, so it comes last.
    /// </summary>
    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        SpecialEffectsContainer = new GameObject("SpecialEffectsContainer").transform;
        SpecialEffectsContainer.parent = transform;
        Settings = new Settings();
        StrummingModel = new StrummingModel();
        FxSettingsManager.Init();
    }

    void Start()
    {
        LoadScene(CurrentScene);
    }

    public void LoadScene(Scenes scene)
    {
        CurrentScene = scene;
        SceneManager.LoadScene(scene.ToString());
    }

    /// <summary>
    /// Screens that are no mode scene (the credits) leave CurrentScene as the mode open last.
    /// </summary>
    public void LoadLastOpenModeScene(bool fromMenu)
    {
        LoadScene(CurrentScene);
    }

    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }

    public void SaveSettings()
    {
        Settings.Save();
    }
}
