/*
 * Serializable record of one strumming definition as read from XML: its timing strings, id and
 * metrum, later turned into a Strumming.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvotor.Guitar
{
    [System.Serializable]
    public class StrummingXmlData
    {
        public List<string> stringTiming;
        public int id;
        public int metrum;
    }
}
