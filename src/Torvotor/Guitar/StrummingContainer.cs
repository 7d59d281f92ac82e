/*
 * Reads the strumming definitions XML text asset from Resources and deserializes it into an array
 * of StrummingXmlData; the root, array and item element names in the attributes must match the
 * file exactly as written.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

namespace Torvotor.Guitar
{
    [XmlRoot("StrummingCollection")]
    public class StrummingContainer
    {
        [XmlArray("StrummingXmlDataArray")]
        [XmlArrayItem("StrummmingXmlData")]
        public StrummingXmlData[] strummingXmlDataArray;

        public static StrummingContainer LoadStrummingFromXml()
        {
            TextAsset textAsset = Resources.Load("Xml/Strumming/StrummingDefs") as TextAsset;
            XmlSerializer serializer = new XmlSerializer(typeof(StrummingContainer));
            return serializer.Deserialize(new StringReader(textAsset.ToString())) as StrummingContainer;
        }
    }
}
