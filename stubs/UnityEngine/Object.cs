using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public static T Instantiate<T>(T original) where T : UnityEngine.Object { throw new System.NotImplementedException(); }
        public static T Instantiate<T>(T original, UnityEngine.Transform parent) where T : UnityEngine.Object { throw new System.NotImplementedException(); }
        public static T Instantiate<T>(T original, UnityEngine.Transform parent, bool worldPositionStays) where T : UnityEngine.Object { throw new System.NotImplementedException(); }
        public static void Destroy(UnityEngine.Object obj) { throw new System.NotImplementedException(); }
        public static void Destroy(UnityEngine.Object obj, float t) { throw new System.NotImplementedException(); }
        public static bool operator ==(UnityEngine.Object x, UnityEngine.Object y) { throw new System.NotImplementedException(); }
        public static bool operator !=(UnityEngine.Object x, UnityEngine.Object y) { throw new System.NotImplementedException(); }
    }
}
