namespace Torvotor.Guitar
{
    public static class GuitarSounds
    {
        /// <summary>
        /// MIDI note numbers of the open strings in standard tuning: E4 B3 G3 D3 A2 E2.
        /// </summary>
        static readonly int[] openStringNotes = { 64, 59, 55, 50, 45, 40 };
        static readonly string[] noteNames = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };

        /// <summary>
        /// The note's name and octave; each fret is one semitone up, so string 5 fret 3 is "G2".
        /// </summary>
        public static string GetFretSoundNameString(FretTouchResult fretTouchResult)
        {
            int note = openStringNotes[fretTouchResult.stringId] + fretTouchResult.fret;
            return noteNames[note % 12] + (note / 12 - 1);
        }
    }
}
