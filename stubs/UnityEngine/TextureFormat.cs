// Stand-in for UnityEngine (the Unity engine): texture pixel formats.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
    }
}
