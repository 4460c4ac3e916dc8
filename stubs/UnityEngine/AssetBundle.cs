// Stand-in for UnityEngine (the Unity engine): an asset bundle; its bytes are UTF-8 text holding a Resources path.
namespace UnityEngine
{
    public class AssetBundle : UnityEngine.Object
    {
        internal AssetBundle(string path)
        {
            m_name = path;
        }

        /// <summary>What Resources has under the bundle's path.</summary>
        public UnityEngine.Object mainAsset { get { return Resources.Load(m_name); } }

        /// <summary>What Resources has under the bundle's path + "/" + name.</summary>
        public UnityEngine.Object LoadAsset(string name)
        {
            return Resources.Load(m_name + "/" + name);
        }

        /// <summary>The bundle is gone (== null); the registered assets stay.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            m_destroyed = true;
        }
    }
}
