// Stand-in for UnityEngine (the Unity engine): the device's identifier, kept in the data folder so it stays the same.
using System;
using System.IO;

namespace UnityEngine
{
    public class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device_id");
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file).Trim();
            }
        }
    }
}
