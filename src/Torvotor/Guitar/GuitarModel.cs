using UnityEngine;

namespace Torvotor.Guitar
{
    public static class GuitarModel
    {
        /// <summary>
        /// The game's page in the store.
        /// </summary>
        public static string RateUsLink()
        {
            return "market://details?id=" + Application.identifier;
        }
    }
}
