// Stand-in for UnityEngine (the Unity engine): marks a private field as one the scene sets and Instantiate copies.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }
}
