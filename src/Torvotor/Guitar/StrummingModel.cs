/*
 * Builds timed strumming patterns for StrummingController from XML definitions, converting bar,
 * beat and tick positions into seconds at the current tempo. The constructor makes six pattern
 * lists and fills list k from the k-th XML definition through CreateStrumming. It then appends
 * fixed rows to lists 3 and 4. UpdateTempo recalculates the XML-derived rows in place through
 * RefreshStrumming, which relies on the rows CreateStrumming added. rowStart, rowLength,
 * lastRowStart and lastRowEnd are working fields shared by both methods while they walk each
 * definition.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;



namespace Torvotor.Guitar
{
    public class StrummingModel
    {
        List<Strumming> strummingSource = new List<Strumming>();
        List<List<double[]>> strummingPatterns;
        /// <summary>
        /// Beats per minute; 100 until UpdateTempo is called.
        /// </summary>
        public double tempo = 100;

        double rowStart;
        double rowLength;

        double lastRowStart;
        double lastRowEnd;

        StrummingContainer strummingContainer;

        public StrummingModel()
        {

            strummingPatterns = new List<List<double[]>>();
            // Exactly six lists exist, and the XML definitions fill them by position.
            for (int i = 0; i < 6; i++)
            {
                strummingPatterns.Add(new List<double[]>());
            }

            LoadStrummingFromXml();
            // Pattern 3's fixed rows follow any rows loaded for it. Each group plays string 4 or
            // 5, then string 0 after 0.4 or 0.2 s, with strings 1 and 2 at zero delay. These
            // seconds stay fixed on a tempo change, because RefreshStrumming writes only the rows
            // built from XML.
            strummingPatterns[3].Add(new double[] { 0.6, 1, 4 });
            strummingPatterns[3].Add(new double[] { 0.4, 1, 0 });
            strummingPatterns[3].Add(new double[] { 0.0, 1, 1 });
            strummingPatterns[3].Add(new double[] { 0.0, 1, 2 });

            strummingPatterns[3].Add(new double[] { 0.6, 1, 5 });
            strummingPatterns[3].Add(new double[] { 0.2, 1, 0 });
            strummingPatterns[3].Add(new double[] { 0.0, 1, 1 });
            strummingPatterns[3].Add(new double[] { 0.0, 1, 2 });

            // Rows here hold five values, but playback reads only the first three: a 1 s delay, a
            // 1 s end delay and string 0.
            strummingPatterns[4].Add(new double[] { 1, 1, 0, 264, 5 });
            strummingPatterns[4].Add(new double[] { 1, 1, 10, 264, 4 });
            strummingPatterns[4].Add(new double[] { 1, 1, 20, 264, 3 });
            strummingPatterns[4].Add(new double[] { 1, 1, 30, 264, 2 });
            strummingPatterns[4].Add(new double[] { 1, 1, 40, 264, 1 });
            strummingPatterns[4].Add(new double[] { 1, 1, 50, 264, 0 });

        }

        double CalculateStartTime(double m, double b, double t, double metrum, double tempo)
        {
            // A beat is 960 ticks and a tick lasts 1/(16·tempo) s, so a beat takes 60/tempo s,
            // counted from bar 1 beat 1; e.g. bar 1 beat 2 at metrum 4 and tempo 100 is 960/1600 =
            // 0.6 s.
            return ((m-1) * metrum * 960 + (b-1) * 960 + t) * (1.0 / (16.0 * tempo));
        }

        double CalculateEndTime(double ticks, double tempo)
        {
            // E.g. 480 ticks at tempo 100 last 0.3 s.
            return ticks*(1.0 / (16.0 * tempo));
        }
        public List<double[]> GetStrummingPattern(int index)
        {
            // Returns the stored list itself, so later in-place refreshes reach its holder.
            return strummingPatterns[index];
        }

        public void UpdateTempo(int newTempo)
        {
            tempo = newTempo;
            RefreshStrumming();
        }


        /// <summary>
        /// Repeats CreateStrumming's arithmetic but overwrites the existing rows, so list lengths
        /// and references stay the same.
        /// </summary>
        void RefreshStrumming()
        {
            
            int strumNumber = 0;
            foreach (Strumming strumming in strummingSource)
            {
                lastRowStart = 0;
                lastRowEnd = 0;
                for (int i = 0; i < strumming.StringTiming.Count; i++)
                {

                    rowStart = CalculateStartTime(strumming.StringTiming[i][0], strumming.StringTiming[i][1], strumming.StringTiming[i][2], strumming.Metrum, tempo);
                    // Positive lengths are ticks converted to seconds; zero or negative values are
                    // used as seconds unchanged.
                    if (strumming.StringTiming[i][3] > 0)
                    {
                        rowLength = CalculateEndTime(strumming.StringTiming[i][3], tempo);
                    }
                    else
                    {
                        rowLength = strumming.StringTiming[i][3];
                    }

                    // Starts become delays from the previous row's start, and ends become delays
                    // from the previous row's end; rows at 0 and 0.6 s, each 0.3 s long, give
                    // delays 0 and 0.6 and end delays 0.3 and 0.6.
                    strummingPatterns[strumNumber][i][0] = rowStart - lastRowStart;
                    strummingPatterns[strumNumber][i][1] = rowStart + rowLength - lastRowEnd;
                    // Entry 5 of the timing row holds the string index.
                    strummingPatterns[strumNumber][i][2] = strumming.StringTiming[i][5];
                    lastRowStart = rowStart;
                    lastRowEnd = rowStart + rowLength;
                }

                // Finishing
                rowStart = CalculateStartTime(3, 1, 0, strumming.Metrum, tempo);

                // The row after the timing rows is the finishing row. Its delay stretches the loop to
                // the start of bar 3, which is two bars long (4.8 s at metrum 4 and tempo 100). Its -1
                // makes it play nothing.
                strummingPatterns[strumNumber][strumming.StringTiming.Count][0] = rowStart - lastRowStart;
                strummingPatterns[strumNumber][strumming.StringTiming.Count][1] = rowStart - lastRowEnd;
                strummingPatterns[strumNumber][strumming.StringTiming.Count][2] = -1;
                strumNumber++;
            }
        }

        public void LoadStrummingFromXml()
        {
            strummingContainer = StrummingContainer.LoadStrummingFromXml();
            foreach (StrummingXmlData strummingXmlData in strummingContainer.strummingXmlDataArray)
            {
                Strumming strumming = new Strumming(strummingXmlData);
                strummingSource.Add(strumming);
            }
            // The container is no longer needed once every entry is turned into a Strumming.
            strummingContainer = null; 
            CreateStrumming();
        }
        void CreateStrumming()
        {
            int strumNumber = 0;
            foreach (Strumming strumming in strummingSource)
            {
                lastRowStart = 0;
                lastRowEnd = 0;
                for (int i=0;i<strumming.StringTiming.Count;i++)
                {

                    rowStart = CalculateStartTime(strumming.StringTiming[i][0], strumming.StringTiming[i][1], strumming.StringTiming[i][2], strumming.Metrum, tempo);
                    if (strumming.StringTiming[i][3]>0)
                    {
                        rowLength = CalculateEndTime(strumming.StringTiming[i][3], tempo);
                    }
                    else
                    {
                        rowLength = strumming.StringTiming[i][3];
                    }

                    // One row per timing entry, in order, so row i matches timing entry i, which
                    // RefreshStrumming relies on.
                    strummingPatterns[strumNumber].Add(new double[]{rowStart-lastRowStart, rowLength-lastRowEnd ,strumming.StringTiming[i][5]});
                    strummingPatterns[strumNumber][i][0] = rowStart - lastRowStart;
                    // The stored end value is this row's end (start plus length) less the previous
                    // row's end, so the ends chain like the delays.
                    strummingPatterns[strumNumber][i][1] = rowStart + rowLength - lastRowEnd;
                    strummingPatterns[strumNumber][i][2] = strumming.StringTiming[i][5];
                    lastRowStart = rowStart;
                    lastRowEnd = rowStart + rowLength;
                }
                // Finishing
                rowStart = CalculateStartTime(3, 1, 0, strumming.Metrum, tempo);
                // Appended last, so each list holds one more row than its timing entries, the
                // index RefreshStrumming writes the finishing row into.
                strummingPatterns[strumNumber].Add(new double[] { rowStart - lastRowStart , rowStart-lastRowEnd, -1 });
                strumNumber++;
            }
        }
    }
}
