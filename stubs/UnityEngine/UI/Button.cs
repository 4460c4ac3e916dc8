using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : UnityEngine.UI.Selectable
    {
        public UnityEngine.UI.Button.ButtonClickedEvent onClick { get; set; }
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
        {
        }
    }
}
