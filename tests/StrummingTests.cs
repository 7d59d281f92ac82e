using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torvotor.Guitar;
using UnityEngine;
using Xunit;

// The tests share one static engine world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StrummingTests
{
    /// <summary>
    /// The sounds the stand-in printed since line from: who played (or stopped) and at which dspTime.
    /// </summary>
    static List<(string source, double time)> Sounds(int from, string verb = " plays ")
    {
        return Host.Output.Skip(from).Where(l => l.Contains(verb)).Select(l => l.Split(' '))
            .Select(w => (w[1], double.Parse(w[w.Length - 1], System.Globalization.CultureInfo.InvariantCulture))).ToList();
    }

    /// <summary>
    /// Each expected (source, seconds after start) sounded in that order within 0.04 s of its time.
    /// </summary>
    static void AssertSounds(List<(string source, double time)> sounds, double start, params (string, double)[] expected)
    {
        Assert.Equal(expected.Select(e => e.Item1), sounds.Select(s => s.source));
        for (int i = 0; i < expected.Length; i++)
        {
            Assert.InRange(sounds[i].time - start, expected[i].Item2 - 0.001, expected[i].Item2 + 0.04);
        }
    }

    [Fact]
    public void PatternsComeFromTheXmlAndFollowTheTempo()
    {
        Program.Start();
        StrummingModel model = GameManager.Instance.StrummingModel;
        XDocument xml = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources/Xml/Strumming/StrummingDefs.xml"));
        List<XElement> entries = xml.Descendants("StrummmingXmlData").ToList();
        Assert.Equal(3, entries.Count);
        for (int id = 0; id < 3; id++)
        {
            List<double[]> rows = entries[id].Descendants("string").Select(s => s.Value.Split(' ').Select(double.Parse).ToArray()).ToList();
            List<double[]> pattern = model.GetStrummingPattern(id);
            Assert.Equal(rows.Count + 1, pattern.Count);
            double last = 0;
            for (int i = 0; i < rows.Count; i++)
            {
                double ticks = (rows[i][0] - 1) * 4 * 960 + (rows[i][1] - 1) * 960 + rows[i][2];
                Assert.Equal((ticks - last) / 1600, pattern[i][0], 9);
                Assert.Equal(rows[i][5], pattern[i][2]);
                last = ticks;
            }
            Assert.Equal(-1, pattern.Last()[2]);
            Assert.Equal(4.8, pattern.Sum(r => r[0]), 9);
            double[] delays = pattern.Select(r => r[0]).ToArray();
            model.UpdateTempo(200);
            Assert.Equal(delays.Select(d => Math.Round(d / 2, 9)), pattern.Select(r => Math.Round(r[0], 9)));
            model.UpdateTempo(100);
        }
        Assert.Equal(new double[] { 0.6, 1, 4 }, model.GetStrummingPattern(3)[0]);
        Assert.Equal(8, model.GetStrummingPattern(3).Count);
        Assert.Equal(new double[] { 1, 1, 50, 264, 0 }, model.GetStrummingPattern(4)[5]);

        // A fourth XML pattern comes before list 3's hard-coded rows, which a tempo change keeps.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources/Xml/Strumming/StrummingDefs.xml");
        string text = File.ReadAllText(file);
        try
        {
            entries.Last().AddAfterSelf(new XElement(entries[0]));
            xml.Save(file);
            StrummingModel four = new StrummingModel();
            four.UpdateTempo(100);
            Assert.Equal(-1, four.GetStrummingPattern(3)[12][2]);
            Assert.Equal(new double[] { 0.0, 1, 2 }, four.GetStrummingPattern(3).Last());
        }
        finally
        {
            File.WriteAllText(file, text);
        }
    }

    [Fact]
    public void StrummingPlaysThePatternInTimeUntilReleased()
    {
        Program.Start();
        Program.Act("tap PlayModeButton");
        int from = Host.Output.Count;
        double start = AudioSettings.dspTime;
        Program.Act("press Strumming1Button");
        Host.Wait(5.5f);
        // String5 is left out of the chord: its rows at 0 and 4.8 s stay silent.
        AssertSounds(Sounds(from), start, ("String2", 0.6), ("String1", 0.6), ("String0", 0.6), ("String4", 1.2),
            ("String2", 1.8), ("String1", 1.8), ("String0", 1.8), ("String3", 2.4),
            ("String2", 3.6), ("String1", 3.6), ("String0", 3.6), ("String2", 5.4), ("String1", 5.4), ("String0", 5.4));
        // The first button asks for each string to be stopped at its end.
        AssertSounds(Sounds(from, " stops "), start, ("String2", 0.9), ("String1", 0.9), ("String0", 0.9), ("String4", 1.8),
            ("String2", 2.1), ("String1", 2.1), ("String0", 2.1), ("String3", 3.0),
            ("String2", 4.2), ("String1", 4.2), ("String0", 4.2));
        from = Host.Output.Count;
        Program.Act("release Strumming1Button");
        Host.Wait(5);
        Assert.Empty(Sounds(from));
    }

    [Fact]
    public void FingeringMuteEffectsAndTempoChanges()
    {
        Program.Start();
        Program.Act("tap PlayModeButton");
        StrummingController strumming = Host.Find("Chord").GetComponent<StrummingController>();
        ChordsModeController chord = strumming.GetComponent<ChordsModeController>();

        int from = Host.Output.Count;
        double start = AudioSettings.dspTime;
        strumming.ButtonClick("Strumming3Button");
        Host.Wait(0.4f);
        AssertSounds(Sounds(from), start, ("String5", 0), ("String3", 0.3));

        // A second button replaces the fingering, and a late frame fires only the rows already due.
        from = Host.Output.Count;
        start = AudioSettings.dspTime;
        strumming.ButtonClick("Strumming2Button");
        Host.Step(3.7f);
        AssertSounds(Sounds(from), start, ("String4", 0), ("String3", 0), ("Effects", 3.7),
            ("String2", 3.7), ("String1", 3.7), ("String0", 3.7));

        // Muted while Strumming4Button is held, whoever plays; the release stops every pattern.
        from = Host.Output.Count;
        strumming.ButtonClick("Strumming4Button");
        chord.PlayString(0, true);
        Host.Wait(1);
        Assert.Empty(Sounds(from));
        Assert.Contains(Host.Output.Skip(from), l => l.StartsWith("sound String3 stops"));
        strumming.ButtonReleased();
        Host.Wait(3);
        Assert.Empty(Sounds(from));
        chord.PlayString(0, false);
        Assert.Single(Sounds(from));

        strumming.ButtonClick("Nope");
        from = Host.Output.Count;
        start = AudioSettings.dspTime;
        strumming.ButtonClick("Strumming2Button");
        Host.Wait(0.7f);
        GameManager.Instance.Settings.SetValue(Settings.SettingsValuesNames.Tempo, 200);
        Host.Wait(1.3f);
        // The -2 row, already due at 1.2 s, plays an effect; bar 2 (2.4 s at tempo 100) follows
        // 0.6 s after it at tempo 200.
        AssertSounds(Sounds(from), start, ("String4", 0), ("String3", 0), ("Effects", 1.2),
            ("String2", 1.8), ("String1", 1.8), ("String0", 1.8));
    }
}
