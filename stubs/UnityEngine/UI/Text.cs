// Stand-in for UnityEngine.UI (the Unity engine): a UI text that keeps its string.
namespace UnityEngine.UI
{
    public class Text : UnityEngine.UI.Graphic
    {
        public virtual string text { get; set; } = "";

        public int fontSize { get; set; } = 14;
    }
}
