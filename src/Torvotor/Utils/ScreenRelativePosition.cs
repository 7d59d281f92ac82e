using UnityEngine;

namespace Torvotor.Utils
{
    /// <summary>
    /// Keeps the object verticalMargin world units right of the main camera's left edge and
    /// horizontalMargin above its bottom edge.
    /// </summary>
    public class ScreenRelativePosition : MonoBehaviour
    {
        public float verticalMargin;
        public float horizontalMargin;

        void Update()
        {
            Vector3 corner = Camera.main.ScreenToWorldPoint(Vector3.zero);
            transform.position = new Vector3(corner.x + verticalMargin, corner.y + horizontalMargin, transform.position.z);
        }
    }
}
