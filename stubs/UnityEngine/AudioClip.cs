// Stand-in for UnityEngine (the Unity engine): a sound asset, blank.
namespace UnityEngine
{
    public class AudioClip : UnityEngine.Object
    {
    }
}
