using UnityEngine;

namespace Torvotor.Utils.Localization
{
    /// <summary>
    /// A text looked up by key in the table Resources/Localization/(system language), lines
    /// "key=text".
    /// </summary>
    [System.Serializable]
    public class LocalizedString
    {
        public string key;
        string text;

        /// <summary>
        /// Loads the text on first use.
        /// </summary>
        public string Text
        {
            get
            {
                if (text == null)
                {
                    Load();
                }
                return text;
            }
        }

        public void Load()
        {
            TextAsset table = Resources.Load<TextAsset>("Localization/" + Application.systemLanguage);
            foreach (string line in table.text.Split('\n'))
            {
                string[] pair = line.Trim().Split(new[] { '=' }, 2);
                if (pair[0] == key)
                {
                    text = pair[1];
                }
            }
        }
    }
}
