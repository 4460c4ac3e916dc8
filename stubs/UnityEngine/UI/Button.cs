// Stand-in for UnityEngine.UI (the Unity engine): a button; a press is onClick.Invoke().
namespace UnityEngine.UI
{
    public class Button : UnityEngine.UI.Selectable
    {
        public UnityEngine.UI.Button.ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
        {
        }
    }
}
