// Stand-in for UnityEngine.UI (the Unity engine): a text field; the host types by setting text and invoking onEndEdit.
namespace UnityEngine.UI
{
    public class InputField : UnityEngine.UI.Selectable
    {
        public string text { get; set; } = "";

        public UnityEngine.UI.InputField.ContentType contentType { get; set; }

        public UnityEngine.UI.InputField.SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public enum ContentType
        {
            Standard = 0,
            IntegerNumber = 2,
            DecimalNumber = 3,
        }

        public class SubmitEvent : UnityEngine.Events.UnityEvent<string>
        {
        }
    }
}
