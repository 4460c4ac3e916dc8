// Stand-in for UnityEngine (the Unity engine): the download cache, always ready.
namespace UnityEngine
{
    public class Caching
    {
        public static bool ready { get { return true; } }
    }
}
