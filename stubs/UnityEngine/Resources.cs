// Stand-in for UnityEngine (the Unity engine): Resources.Load answers what the host registered under a path.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Resources
    {
        /// <summary>Host side: what Load answers for this path (a prefab's GameObject or component, a sprite, ...).</summary>
        public static void Register(string path, UnityEngine.Object asset)
        {
            s_assets[path] = asset;
        }

        public static UnityEngine.Object Load(string path)
        {
            return s_assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        /// <summary>A registered component is answered as its GameObject and the other way round.</summary>
        public static T Load<T>(string path) where T : UnityEngine.Object
        {
            Object asset = Load(path);
            if (asset is T found)
            {
                return found;
            }
            if (asset is Component component && typeof(T) == typeof(GameObject))
            {
                return component.gameObject as T;
            }
            return (asset as GameObject)?.GetComponent<T>();
        }

        internal static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
    }
}
