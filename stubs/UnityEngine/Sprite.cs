// Stand-in for UnityEngine (the Unity engine): a sprite asset, a blank placeholder.
namespace UnityEngine
{
    public class Sprite : UnityEngine.Object
    {
    }
}
