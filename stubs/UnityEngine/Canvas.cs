// Stand-in for UnityEngine (the Unity engine): a UI canvas that draws nothing.
namespace UnityEngine
{
    public class Canvas : UnityEngine.Behaviour
    {
    }
}
