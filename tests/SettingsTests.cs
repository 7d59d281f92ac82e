/*
 * xUnit facts for chord mode's settings: the effects label that cycles the effects level, how that
 * level holds across a tempo change, and the settings panel that slides in and out and stores the
 * tempo. Each fact starts the game and taps PlayModeButton before using the settings.
 */
using System.Linq;
using Torvotor.Guitar;
using Torvotor.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    static Settings Settings
    {
        get { return GameManager.Instance.Settings; }
    }

    [Fact]
    public void ReleasingTheEffectsLabelCyclesTheLevel()
    {
        Program.Start();
        Program.Act("tap PlayModeButton");
        Program.Act("tap SettingsButton");
        Text label = Host.Find("FxText").GetComponent<Text>();
        Assert.Equal("Effects: All Enabled", label.text);
        // Four taps go round all four levels and back to the first; stored is the integer kept
        // under SpecialEffects, and the two flags say whether GuitarFx and GuiFx should be active.
        foreach ((string level, int stored, bool guitar, bool gui) in new[] { ("Off", 1, false, false),
            ("Guitar On", 2, true, false), ("Gui On", 3, false, true), ("All Enabled", 0, true, true) })
        {
            Program.Act("tap FxText");
            Assert.Equal("Effects: " + level, label.text);
            Assert.Equal(stored, Settings.GetIntValue(Settings.SettingsValuesNames.SpecialEffects));
            Assert.Equal(guitar, Host.Find("GuitarFx").activeSelf);
            Assert.Equal(gui, Host.Find("GuiFx").activeSelf);
        }
    }

    [Fact]
    public void TheLevelSurvivesATempoChange()
    {
        Program.Start();
        Program.Act("tap PlayModeButton");
        Program.Act("tap SettingsButton");
        // One tap turns the effects Off, and the tempo change after it must not turn them back on.
        Program.Act("tap FxText");
        Settings.SetValue(Settings.SettingsValuesNames.Tempo, 150);
        Assert.Equal(FxSettingsManager.FxLevels.Off, FxSettingsManager.FxLevel);
        Assert.False(Host.Find("GuiFx").activeSelf);
    }

    [Fact]
    public void ThePanelSlidesInAndOutAndStoresTheTempo()
    {
        Program.Start();
        Assert.Equal("SoloModeSettingsPanel", SettingsPanel.Instance.name);
        Program.Act("tap PlayModeButton");
        SettingsPanel panel = SettingsPanel.Instance;
        Assert.Equal("ChordModeSettingsPanel", panel.name);
        Assert.Same(panel, SettingsPanel.Instance);
        Assert.False(panel.gameObject.activeSelf);
        ScreenRelativePosition position = panel.GetComponent<ScreenRelativePosition>();
        // The open panel's expected scale; the hidden position's vertical margin is -10 times
        // this, as checked after closing.
        float scale = 5 / 4.4f;

        // Right after opening, the banner is hidden and the margin lies between the hidden value
        // and -10 because the slide takes time; two seconds later it is about -1.5.
        panel.ShowHide();
        Assert.False(AdMobManager.Instance.BannerShown);
        Assert.InRange(position.verticalMargin, -10 * scale, -10);
        Assert.Equal(scale, panel.transform.localScale.x, 4);
        Host.Wait(2);
        Assert.Equal(-1.5f, position.verticalMargin, 1);

        // Closing with the slider at 120 saves the tempo to the prefs, shows the banner again and
        // changes the first strumming pattern's second row to 0.5.
        Program.Act("set Slider 120");
        panel.ShowHide();
        Assert.True(AdMobManager.Instance.BannerShown);
        Assert.Contains("prefs saved: Tempo=120", Host.Output);
        Assert.Equal(0.5, GameManager.Instance.StrummingModel.GetStrummingPattern(0)[1][0], 9);
        Host.Wait(2);
        Assert.Equal(-10 * scale, position.verticalMargin, 1);
        Assert.False(panel.gameObject.activeSelf);

        // Hide on a panel that is already hidden must print nothing, and reopening shows the
        // stored 120 on the slider.
        int lines = Host.Output.Count;
        panel.Hide();
        Assert.Equal(lines, Host.Output.Count);
        panel.ShowHide();
        Assert.Equal(120, Host.Find("Slider").GetComponent<Slider>().value);
    }
}
