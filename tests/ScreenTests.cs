/*
 * xUnit facts that start the game with Program.Start, drive it with text actions through
 * Program.Act and Host.Wait, and then check objects found by name through Host.Find together with
 * the lines gathered in Host.Output. They cover the play-mode button, the credits screen, the exit
 * pop-up, the fret-name label, the menu button and how the menu scales with screen width. Some
 * facts also set static state directly, such as Screen.width or Camera.main, before the action
 * under test.
 */
using System.Linq;
using Torvotor.Guitar;
using Torvotor.TorvotorGUI;
using Torvotor.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void ThePlayModeButtonSwitchesModes()
    {
        // The game opens in solo mode, so before the tap the button offers chord mode.
        Program.Start();
        PlayModeButton button = Host.Find("PlayModeButton").GetComponent<PlayModeButton>();
        Assert.Equal("ChordModeSprite", button.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Chord Mode", button.GetComponentInChildren<Text>().text);
        Program.Act("tap PlayModeButton");
        Assert.Equal(GameManager.Scenes.ChordModeScene, GameManager.Instance.CurrentScene);
        Assert.Equal("scene ChordModeScene loaded", Host.Output.Last());
        // The button is looked up again after the scene load, and it should now offer solo mode as
        // the next scene.
        button = Host.Find("PlayModeButton").GetComponent<PlayModeButton>();
        Assert.Equal("SoloModeSprite", button.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Solo Mode", button.GetComponentInChildren<Text>().text);
        Assert.Equal(GameManager.Scenes.SoloModeScene, button.sceneToLoad);
    }

    [Fact]
    public void TheCreditsScreenOpensLinksScrollsAndGoesBack()
    {
        Program.Start();
        Program.Act("tap PlayModeButton");
        // Credits is opened from chord mode, and every way back out is expected to return to
        // ChordModeScene.
        Program.Act("scene CreditsScene");
        foreach (string button in new[] { "UITorvotorButton", "UIFacebookButton", "UIRateUsButton" })
        {
            Program.Act("tap " + button);
        }
        // TakeLast(3) compares only the three newest output lines, one open per button, in tap
        // order.
        Assert.Equal(new[] { "open http://www.music-studio.example/", "open https://www.facebook.com/example-music-page/",
            "open market://details?id=" + Application.identifier }, Host.Output.TakeLast(3));

        // World y 2.0 and 2.5 are 756 and 810 px high; the second drag starts anew.
        Program.Act("drag 756 810");
        Program.Act("drag 756 810");
        Assert.Equal(1, Host.Find("UICreditsText").GetComponent<ScreenRelativePosition>().horizontalMargin, 3);
        Assert.Equal(1, Host.Find("UICredits2Text").GetComponent<ScreenRelativePosition>().horizontalMargin, 3);

        // Escape should leave the credits for the scene they were opened from.
        Program.Act("escape");
        Assert.Equal("scene ChordModeScene loaded", Host.Output.Last());
        Program.Act("scene CreditsScene");
        // While the Credits object is inactive, the back button is expected to reload CreditsScene
        // rather than leave it; once the object is active again, the button returns to chord mode.
        Host.Find("Credits").SetActive(false);
        Program.Act("tap UIBackButton");
        Assert.Equal("scene CreditsScene loaded", Host.Output.Last());
        Host.Find("Credits").SetActive(true);
        Program.Act("tap UIBackButton");
        Assert.Equal("scene ChordModeScene loaded", Host.Output.Last());
    }

    [Fact]
    public void TheExitPopUpSitsBeforeTheCameraAndQuitsOrCloses()
    {
        Program.Start();
        // Set before spawning, so the pop-up's scale and placement asserted below are the values
        // expected under this camera size.
        Camera.main.orthographicSize = 8;
        Program.Act("spawn ExitPopUp");
        ExitPopUp popUp = Host.Find("ExitPopUp").GetComponent<ExitPopUp>();
        Assert.Same(Camera.main.transform, popUp.transform.parent);
        Assert.Equal(new Vector3(2, 2, 2), popUp.transform.localScale);
        Assert.Equal(new Vector3(0, 0, 10), popUp.transform.localPosition);
        // An unrecognised button name and the No tap must both add no output lines, while No still
        // removes the pop-up.
        int lines = Host.Output.Count;
        popUp.ButtonTextClick("Maybe");
        Program.Act("tap No");
        Assert.Null(Host.Find("ExitPopUp"));
        Assert.Equal(lines, Host.Output.Count);
        Program.Act("spawn ExitPopUp");
        Program.Act("tap Yes");
        Assert.Equal("quit", Host.Output.Last());
    }

    [Fact]
    public void TheFretNameLabelRisesAndIsRecycled()
    {
        Program.Start();
        Program.Act("fret 5 3");
        GameObject label = Host.Find("FretNameInfo");
        Assert.Equal("G2", label.transform.GetComponentInChildren<Text>().text);
        Assert.Same(GameManager.Instance.SpecialEffectsContainer, label.transform.parent);
        Assert.Equal(-2.5f + 0.75f, label.transform.position.y, 4);
        // Four seconds later the label is expected to be inactive at or above y 6; the next fret
        // shows that same object again, so it is recycled rather than created anew.
        Host.Wait(4);
        Assert.False(label.activeSelf);
        Assert.True(label.transform.position.y >= 6);

        // Within 1.33 of the top edge (now y 3) it is put 0.33 below it.
        Camera.main.transform.position = new Vector3(0, -2, -10);
        Program.Act("fret 0 0");
        Assert.True(label.activeSelf);
        Assert.Equal("E4", label.transform.GetComponentInChildren<Text>().text);
        Assert.Equal(3 - 0.33f, label.transform.position.y, 4);
    }

    [Fact]
    public void TheMenuButtonOpensAndCloses()
    {
        Program.Start();
        Program.Act("tap PlayModeButton");
        UIAnimatedButtonClick button = Host.Find("MenuButton").GetComponent<UIAnimatedButtonClick>();
        AnimationState state = Host.Find("MenuPanel").GetComponent<Animation>()["MenuSlide"];
        // Each press toggles IsOpen: opening sets MenuSlide to play backward (speed -1) from time
        // 0.5, and closing sets the speed back to 1.
        Program.Act("press MenuButton");
        Assert.True(button.IsOpen);
        Assert.Equal((-1f, 0.5f), (state.speed, state.time));
        Program.Act("press MenuButton");
        Assert.False(button.IsOpen);
        Assert.Equal(1, state.speed);
        Program.Act("press MenuButton");
        // After a third press has opened the menu again, RewindAnimation is expected to leave it
        // closed with speed 1.
        button.RewindAnimation();
        Assert.False(button.IsOpen);
        Assert.Equal(1, state.speed);
    }

    [Fact]
    public void TheMenuShrinksOnWideScreensOnly()
    {
        Program.Start();
        // The width is set before the tap that loads the scene: at 2160 px the Menu and Sprite are
        // scaled, while at 1620 px the Menu keeps scale one.
        Screen.width = 2160;
        Program.Act("tap PlayModeButton");
        Assert.Equal(0.777f, Host.Find("Menu").transform.localScale.x, 3);
        Assert.Equal(1.223f, Host.Find("Sprite").transform.localScale.y, 3);
        Screen.width = 1620;
        Program.Act("scene ChordModeScene");
        Assert.Equal(Vector3.one, Host.Find("Menu").transform.localScale);
    }
}
