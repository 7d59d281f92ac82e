using System;
using UnityEngine;
using TouchScript.Gestures;

namespace Torvotor.TorvotorGUI
{
    /// <summary>
    /// A release on the button raises ButtonClicked with the button as sender.
    /// </summary>
    [RequireComponent(typeof(ReleaseGesture))]
    public class UIBaseButton : MonoBehaviour
    {
        public static event EventHandler ButtonClicked;

        void OnEnable()
        {
            GetComponent<ReleaseGesture>().Released += Released;
        }

        void OnDisable()
        {
            GetComponent<ReleaseGesture>().Released -= Released;
        }

        void Released(object sender, EventArgs e)
        {
            if (ButtonClicked != null)
            {
                ButtonClicked(this, e);
            }
        }
    }
}
