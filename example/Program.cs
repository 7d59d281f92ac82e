// The example host: plays the engine's part for the game's scripts. It builds the objects that the
// scenes and prefabs would hold (sprites and clips are blank placeholders), wires the buttons as
// the inspector would, runs the frame loop and reads the player's actions, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TouchScript.Gestures;
using Torvotor.Guitar;
using Torvotor.TorvotorGUI;
using Torvotor.Utils;
using Torvotor.Utils.Localization;

/// <summary>
/// A static driver: Main feeds each input line to Act, which turns it into a gesture, input state,
/// scene load or spawn and then runs a frame. BuildScene is handed to Host, so every scene load
/// rebuilds that scene's objects.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every label that ShowFretName has made. Inactive ones are reused before a new one is
    /// instantiated. Start empties the list because Host.Clear destroys the objects it points to.
    /// </summary>
    static readonly List<FretNameInfo> fretLabels = new List<FretNameInfo>();

    public static void Main()
    {
        // Makes float.Parse and the printed vectors use a dot whatever the machine's locale, so
        // "wait 0.5" parses the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        // Stops at end of input or at a line that is "quit" once trimmed. Blank lines reach Act,
        // which ignores them.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Act(line);
        }
    }

    /// <summary>
    /// Clears the world, registers the prefabs and starts the first scene: the GameManager, whose
    /// Start loads the mode scene.
    /// </summary>
    public static void Start()
    {
        Host.Clear();
        fretLabels.Clear();
        BuildPrefabs();
        // Set before GameManager exists, so the scene load made by its Start already builds
        // objects.
        Host.SceneBuilder = BuildScene;
        Host.Create("GameManager", null, typeof(GameManager));
        // The first frame loads the mode scene, the second starts its objects.
        Host.Step();
        Host.Step();
    }

    /// <summary>
    /// Carries out one action, then runs a frame.
    /// </summary>
    public static void Act(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm. words[0] is the action; words[1]
        // is an object name or a number.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Looked up whenever a second word exists. For "drag", "wait" or "fret" that word is a
        // number, and the null result is never used.
        GameObject target = words.Length > 1 ? Host.Find(words[1]) : null;
        // These actions need an object, so they stop here without running a frame. A bare "tap"
        // prints "no object named".
        if (new[] { "tap", "press", "release", "set", "look" }.Contains(words[0]) && target == null)
        {
            Console.WriteLine("no object " + (words.Length > 1 ? words[1] : "named"));
            return;
        }
        switch (words[0])
        {
            case "tap":
                // A tap fires press and then release in the same call, before the frame runs. ?.
                // skips a gesture the object lacks.
                target.GetComponent<PressGesture>()?.Press();
                target.GetComponent<ReleaseGesture>()?.Release();
                break;
            case "press":
                target.GetComponent<PressGesture>()?.Press();
                break;
            case "release":
                target.GetComponent<ReleaseGesture>()?.Release();
                break;
            case "drag":
                // The mouse is held over two frames at mid-screen x (960 at the default 1920
                // width): first at y words[1], then at y words[2]. The closing Step runs a third
                // frame with the mouse released.
                Input.mouseHeld = true;
                Input.mousePosition = new Vector3(Screen.width / 2, float.Parse(words[1]), 0);
                Host.Step();
                Input.mousePosition = new Vector3(Screen.width / 2, float.Parse(words[2]), 0);
                Host.Step();
                Input.mouseHeld = false;
                break;
            case "escape":
                // Step clears keyDown at its end, so Escape is down for this one frame only.
                Input.keyDown = KeyCode.Escape;
                Host.Step();
                break;
            case "wait":
                // Returns without the extra frame. "wait 0.5" runs Math.Round(30) = 30 frames.
                Host.Wait(float.Parse(words[1]));
                return;
            case "scene":
                GameManager.Scenes modeScene;
                // Names in GameManager.Scenes go through GameManager so that CurrentScene follows.
                // Any other name, such as CreditsScene, loads directly and leaves CurrentScene as
                // it was.
                if (Enum.TryParse(words[1], out modeScene))
                {
                    GameManager.Instance.LoadScene(modeScene);
                }
                else
                {
                    SceneManager.LoadScene(words[1]);
                }
                break;
            case "spawn":
                Spawn(words[1]);
                break;
            case "fret":
                ShowFretName(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "set":
                target.GetComponent<Slider>().value = float.Parse(words[2]);
                break;
            case "look":
                // Searches the target and its children. The text part is printed only when a Text
                // is found.
                Text text = target.transform.GetComponentInChildren<Text>();
                Console.WriteLine($"{target.name}: active {target.activeInHierarchy}, position {target.transform.position}, scale {target.transform.localScale}" + (text ? ", text \"" + text.text + "\"" : ""));
                break;
            default:
                Console.WriteLine("unknown action " + words[0]);
                return;
        }
        Host.Step();
    }

    static void Spawn(string prefabName)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (!prefab)
        {
            Console.WriteLine("no prefab " + prefabName);
            return;
        }
        GameObject spawned = UnityEngine.Object.Instantiate(prefab);
        // The prefab holds only the gestures, so Yes and No are wired here as the inspector would.
        // Each release passes that button's name to the pop-up.
        ExitPopUp popUp = spawned.GetComponent<ExitPopUp>();
        if (popUp)
        {
            foreach (string button in new[] { "Yes", "No" })
            {
                spawned.transform.Find(button).GetComponent<ReleaseGesture>().Released += (s, e) => popUp.ButtonTextClick(button);
            }
        }
    }

    /// <summary>
    /// A touch on a string at a fret: a recycled or new label, placed there and told the note.
    /// </summary>
    static void ShowFretName(int stringId, int fret)
    {
        // An inactive label, such as one set inactive by Recycle, is reused before a new one is
        // instantiated.
        FretNameInfo label = fretLabels.FirstOrDefault(l => !l.gameObject.activeSelf);
        if (label)
        {
            label.gameObject.SetActive(true);
        }
        else
        {
            label = UnityEngine.Object.Instantiate(Resources.Load<FretNameInfo>("FretNameInfo"));
            fretLabels.Add(label);
        }
        // Fret 0 sits at x -6 and each fret adds 0.8; string 0 sits at y 2.5 and each string is 1
        // lower. String 5 at fret 3 gives (-3.6, -2.5).
        label.transform.position = new Vector3(fret * 0.8f - 6, 2.5f - stringId, 0);
        label.Init(new FretTouchResult { stringId = stringId, fret = fret });
    }

    static void BuildPrefabs()
    {
        // Both panels get the same children: a Tempo/TempoSlider/Slider chain carrying
        // SliderSettings, and FxText titled by the key "effects".
        foreach (string path in new[] { "UI/SoloModeSettingsPanel", "UI/ChordModeSettingsPanel" })
        {
            GameObject panel = Host.Prefab(path, typeof(ScreenRelativePosition), typeof(SettingsPanel));
            Transform tempo = Host.Create("TempoSlider", Host.Create("Tempo", panel.transform).transform).transform;
            Host.Create("Slider", tempo, typeof(SliderSettings));
            GameObject fxText = Host.Create("FxText", panel.transform, typeof(FxTextSettings), typeof(Text));
            fxText.GetComponent<FxTextSettings>().title = new LocalizedString { key = "effects" };
        }
        // The child names match the ones Spawn looks up with transform.Find.
        GameObject exitPopUp = Host.Prefab("ExitPopUp", typeof(ExitPopUp));
        Host.Create("Yes", exitPopUp.transform, typeof(ReleaseGesture), typeof(Text)).GetComponent<Text>().text = "Yes";
        Host.Create("No", exitPopUp.transform, typeof(ReleaseGesture), typeof(Text)).GetComponent<Text>().text = "No";
        Host.Create("Text", Host.Prefab("FretNameInfo", typeof(FretNameInfo)).transform, typeof(Text));
    }

    /// <summary>
    /// Runs from Host.LoadScene after it has destroyed the old roots. The camera and UIEscapeAction
    /// are built for every scene.
    /// </summary>
    static void BuildScene(string sceneName)
    {
        // The camera sits at z -10. With orthographicSize 5 and a 1920x1080 screen, its view spans
        // x ±8.89 and y ±5 around the origin.
        Host.Create("Main Camera", null, typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        Host.Create("UIEscapeAction", null, typeof(UIEscapeAction));
        // The credits scene gets its own objects and returns before any mode-scene objects are
        // built.
        if (sceneName == "CreditsScene")
        {
            GameObject credits = Host.Create("Credits", null, typeof(BoxCollider2D));
            // A 20x10 box centred at the origin covers the whole 17.8x10 view, so any screen point
            // overlaps it.
            credits.GetComponent<BoxCollider2D>().size = new Vector2(20, 10);
            Host.Create("UICreditsText", credits.transform, typeof(ScreenRelativePosition), typeof(Text)).GetComponent<Text>().text = "Credits";
            Host.Create("UICredits2Text", credits.transform, typeof(ScreenRelativePosition), typeof(Text)).GetComponent<Text>().text = "Thanks";
            credits.AddComponent<CreditsGUIManager>();
            foreach (string button in new[] { "UIBackButton", "UITorvotorButton", "UIFacebookButton", "UIRateUsButton" })
            {
                Host.Create(button, null, typeof(UIBaseButton));
            }
            return;
        }
        // UIButtonSceneManagerClick finds this manager with FindObjectOfType.
        Host.Create("GUISceneManager", null, typeof(ModeGUIManager));
        // ModeGUIManager switches on the name "PlayModeButton", so this object must keep that
        // name.
        PlayModeButton playModeButton = Host.Create("PlayModeButton", null, typeof(PlayModeButton), typeof(SpriteRenderer)).GetComponent<PlayModeButton>();
        Host.Create("Text", playModeButton.transform, typeof(Text));
        playModeButton.soloModeSprite = new Sprite { name = "SoloModeSprite" };
        playModeButton.chordModeSprite = new Sprite { name = "ChordModeSprite" };
        playModeButton.soloModeString = new LocalizedString { key = "soloMode" };
        playModeButton.chordModeString = new LocalizedString { key = "chordMode" };
        Host.Create("SettingsButton", null, typeof(ReleaseGesture)).GetComponent<ReleaseGesture>().Released += (s, e) => SettingsPanel.Instance.ShowHide();
        if (sceneName == "ChordModeScene")
        {
            BuildChordMode();
        }
    }

    /// <summary>
    /// A C major chord (x32010): the low E string, index 5, is left out.
    /// </summary>
    static void BuildChordMode()
    {
        GameObject chord = Host.Create("Chord", null, typeof(ChordsModeController), typeof(StrummingController));
        ChordsModeController controller = chord.GetComponent<ChordsModeController>();
        // chordStrings[i] = i < 5 marks strings 0–4 as used and leaves string 5 out.
        for (int i = 0; i < 6; i++)
        {
            // Each string has its own AudioSource named "String" plus its index, so the printed
            // sound lines show which string played.
            controller.strings[i] = Host.Create("String" + i, chord.transform, typeof(AudioSource)).GetComponent<AudioSource>();
            controller.strings[i].clip = new AudioClip { name = "Note" + i };
            controller.chordStrings[i] = i < 5;
        }
        controller.effectSource = Host.Create("Effects", chord.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        controller.strummingEffects = new[] { new AudioClip { name = "Slap" }, new AudioClip { name = "Scratch" } };
        StrummingController strumming = chord.GetComponent<StrummingController>();
        for (int i = 1; i <= 5; i++)
        {
            string buttonName = "Strumming" + i + "Button";
            GameObject button = Host.Create(buttonName, null, typeof(PressGesture), typeof(ReleaseGesture));
            // buttonName is declared inside the loop body, so each handler keeps its own name,
            // from "Strumming1Button" to "Strumming5Button".
            button.GetComponent<PressGesture>().Pressed += (s, e) => strumming.ButtonClick(buttonName);
            button.GetComponent<ReleaseGesture>().Released += (s, e) => strumming.ButtonReleased();
        }
        foreach (FxSettingsManager.FxTypes fxType in new[] { FxSettingsManager.FxTypes.Guitar, FxSettingsManager.FxTypes.Gui })
        {
            // Made inactive so that the type is set before the FxManager wakes, as the inspector would.
            GameObject fx = Host.Create(fxType + "Fx", null);
            fx.SetActive(false);
            fx.AddComponent<FxManager>().fxType = fxType;
            fx.SetActive(true);
        }
        GameObject menu = Host.Create("Menu", null, typeof(StrummingMenuRelativeScale));
        Host.Create("Sprite", menu.transform, typeof(SpriteRenderer));
        Host.Create("MenuPanel", menu.transform, typeof(Animation)).GetComponent<Animation>().clip = new AnimationClip { name = "MenuSlide", length = 0.5f };
        Host.Create("MenuButton", menu.transform, typeof(UIAnimatedButtonClick));
    }
}
