// Stand-in for UnityEngine (the Unity engine): the app's data folder and network state, both host settings, and opening a URL, which is recorded and logged.
using System.Collections.Generic;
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

        /// <summary>The URLs that OpenURL was given, in order; a device hands each to its browser or store.</summary>
        public static List<string> OpenedURLs { get; } = new List<string>();

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }
    }
}
