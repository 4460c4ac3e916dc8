// Stand-in for UnityEngine (the Unity engine): an editor menu entry for creating an asset.
namespace UnityEngine
{
    public class CreateAssetMenuAttribute : System.Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }
    }
}
