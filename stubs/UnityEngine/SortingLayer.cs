// Stand-in for UnityEngine (the Unity engine): sorting layers, numbered by name as they are first asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct SortingLayer
    {
        public static int NameToID(string name)
        {
            int id = s_names.IndexOf(name);
            if (id < 0)
            {
                s_names.Add(name);
                id = s_names.Count - 1;
            }
            return id;
        }

        internal static string IDToName(int id)
        {
            return id >= 0 && id < s_names.Count ? s_names[id] : "Default";
        }

        private static readonly List<string> s_names = new List<string> { "Default" };
    }
}
