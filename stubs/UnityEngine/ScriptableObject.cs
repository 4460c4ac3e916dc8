// Stand-in for UnityEngine (the Unity engine): the base of data assets.
namespace UnityEngine
{
    public class ScriptableObject : UnityEngine.Object
    {
    }
}
