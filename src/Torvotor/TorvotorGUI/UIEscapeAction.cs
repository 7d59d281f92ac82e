using System;
using UnityEngine;

namespace Torvotor.TorvotorGUI
{
    /// <summary>
    /// Raises OnEscape when the back key goes down.
    /// </summary>
    public class UIEscapeAction : MonoBehaviour
    {
        public static event Action OnEscape;

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && OnEscape != null)
            {
                OnEscape();
            }
        }
    }
}
