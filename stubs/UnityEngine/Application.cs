// Stand-in for UnityEngine (the Unity engine): the app's data folder and network state, both host settings.
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        /// <summary>Host.PersistentDataPath, created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Host.PersistentDataPath);
                return Host.PersistentDataPath;
            }
        }

        public static UnityEngine.NetworkReachability internetReachability { get { return Host.InternetReachability; } }
    }
}
