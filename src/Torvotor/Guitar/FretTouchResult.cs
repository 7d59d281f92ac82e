namespace Torvotor.Guitar
{
    /// <summary>
    /// The string (0 the highest) and fret (0 open) that a touch hit.
    /// </summary>
    public class FretTouchResult
    {
        public int stringId;
        public int fret;
    }
}
