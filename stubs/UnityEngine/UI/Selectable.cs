// Stand-in for UnityEngine.UI (the Unity engine): a UI control that can be made non-interactable.
namespace UnityEngine.UI
{
    public class Selectable : UnityEngine.Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}
