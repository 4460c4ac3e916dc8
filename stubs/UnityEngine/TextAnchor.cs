// Stand-in for UnityEngine (the Unity engine): text alignments.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4,
    }
}
