using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class InputField : UnityEngine.UI.Selectable
    {
        public string text { get; set; }
        public UnityEngine.UI.InputField.ContentType contentType { get; set; }
        public UnityEngine.UI.InputField.SubmitEvent onEndEdit { get; set; }
        public enum ContentType
        {
        }
        public class SubmitEvent : UnityEngine.Events.UnityEvent<string>
        {
        }
    }
}
