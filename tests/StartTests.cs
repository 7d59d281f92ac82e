/*
 * Runs Program.Main with typed actions on standard input and compares all it prints, line by line,
 * including the messages for an unknown action and an unknown object; the console writer is
 * swapped for a StringWriter and put back after Main returns.
 */
using System;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheExampleRunsTheGameFromTypedActions()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("tap PlayModeButton\npress Strumming1Button\nwait 1\njump\nlook Nothing\nlook PlayModeButton\nquit\nlook Chord\n"));
        Program.Main();
        Console.SetOut(console);
        // Nothing follows the PlayModeButton line, so the look typed after quit must print
        // nothing.
        Assert.Equal(new[] { "scene SoloModeScene loaded", "scene ChordModeScene loaded", "start pattern1", "sound String2 plays Note2 at 0.650",
            "sound String1 plays Note1 at 0.650", "sound String0 plays Note0 at 0.650", "sound String2 stops at 0.950",
            "sound String1 stops at 0.950", "sound String0 stops at 0.950", "unknown action jump", "no object Nothing",
            "PlayModeButton: active True, position (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00), text \"Solo Mode\"" },
            output.ToString().TrimEnd().Split(Environment.NewLine));
    }
}
