/*
 * Serializable record of the user's chord ids and which one is active.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvotor.Guitar
{
    [System.Serializable]
    public class UserChordsData
    {
        public string activeChordId;
        public List<string> chordsIdsList;
    }
}
