using UnityEngine;

namespace Torvotor.Guitar
{
    /// <summary>
    /// Sounds the current chord's six strings (index 0 the highest) and the strumming effects.
    /// </summary>
    public class ChordsModeController : MonoBehaviour
    {
        public AudioSource[] strings = new AudioSource[6];
        /// <summary>
        /// Which strings the chord uses.
        /// </summary>
        public bool[] chordStrings = new bool[6];
        public AudioSource effectSource;
        public AudioClip[] strummingEffects;

        bool suppressed;

        /// <summary>
        /// Sounds the string unless muted, and only if the chord uses it or playInactive is set.
        /// </summary>
        public void PlayString(int id, bool playInactive)
        {
            if (!suppressed && (chordStrings[id] || playInactive))
            {
                strings[id].Play();
            }
        }

        /// <summary>
        /// Picked notes sound even on strings the chord leaves out.
        /// </summary>
        public void PlayStringFingering(int id)
        {
            PlayString(id, true);
        }

        public void StopString(int id)
        {
            strings[id].Stop();
        }

        /// <summary>
        /// While suppressed every string is stopped and none sounds.
        /// </summary>
        public void SuppressStrings(bool suppress)
        {
            suppressed = suppress;
            if (suppress)
            {
                foreach (AudioSource stringSource in strings)
                {
                    stringSource.Stop();
                }
            }
        }

        public void PlayRandomStrummingEffect()
        {
            effectSource.clip = strummingEffects[Random.Range(0, strummingEffects.Length)];
            effectSource.Play();
        }
    }
}
