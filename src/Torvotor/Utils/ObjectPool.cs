using UnityEngine;

namespace Torvotor.Utils
{
    public static class ObjectPool
    {
        /// <summary>
        /// Deactivates the object so that it can be activated again for reuse.
        /// </summary>
        public static void Recycle(this GameObject obj)
        {
            obj.SetActive(false);
        }
    }
}
