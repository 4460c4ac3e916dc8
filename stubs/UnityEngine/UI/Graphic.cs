// Stand-in for UnityEngine.UI (the Unity engine): a UI element that draws nothing but keeps its colour.
namespace UnityEngine.UI
{
    public class Graphic : UnityEngine.Behaviour
    {
        public virtual UnityEngine.Color color { get; set; } = Color.white;
    }
}
