// Stand-in for UnityEngine.UI (the Unity engine): a scroll view that scrolls nothing.
namespace UnityEngine.UI
{
    public class ScrollRect : UnityEngine.Behaviour
    {
        public bool horizontal { get; set; } = true;
    }
}
