/*
 * Forwards presses from the object's PressGesture to the scene's GUISceneManager, passing itself
 * so the manager can switch on the button's name; the handler is attached on enable and detached
 * on disable.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;

namespace Torvotor.TorvotorGUI
{
    /// <summary>
    /// Hands a press on the button to the scene's GUISceneManager.
    /// </summary>
    [RequireComponent(typeof(PressGesture))]
    public class UIButtonSceneManagerClick : MonoBehaviour
    {
        public virtual void OnEnable()
        {
            GetComponent<PressGesture>().Pressed += ButtonPressed;
        }

        public virtual void OnDisable()
        {
            GetComponent<PressGesture>().Pressed -= ButtonPressed;
        }

        void ButtonPressed(object sender, EventArgs e)
        {
            FindObjectOfType<GUISceneManager>().UIButtonTouchHandler(this);
        }
    }
}
