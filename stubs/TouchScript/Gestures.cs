// Stand-in for the TouchScript library's press and release gestures: the host fires them for a
// touch on their object.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class PressGesture : MonoBehaviour
    {
        public event EventHandler<EventArgs> Pressed;

        public void Press()
        {
            if (Pressed != null)
            {
                Pressed(this, EventArgs.Empty);
            }
        }
    }

    public class ReleaseGesture : MonoBehaviour
    {
        public event EventHandler<EventArgs> Released;

        public void Release()
        {
            if (Released != null)
            {
                Released(this, EventArgs.Empty);
            }
        }
    }
}
