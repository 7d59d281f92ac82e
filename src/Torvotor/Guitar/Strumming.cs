using System;
using System.Collections.Generic;
using System.Globalization;

namespace Torvotor.Guitar
{
    /// <summary>
    /// One strumming pattern read from its XML entry. Each StringTiming row holds the numbers of one
    /// stringTiming string: bar, beat, tick, length in ticks, a value no code reads, string.
    /// </summary>
    public class Strumming
    {
        public List<double[]> StringTiming = new List<double[]>();
        public int Metrum;

        public Strumming(StrummingXmlData strummingXmlData)
        {
            Metrum = strummingXmlData.metrum;
            foreach (string row in strummingXmlData.stringTiming)
            {
                string[] values = row.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                StringTiming.Add(Array.ConvertAll(values, v => double.Parse(v, CultureInfo.InvariantCulture)));
            }
        }
    }
}
