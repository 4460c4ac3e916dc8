using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Resources
    {
        public static UnityEngine.Object Load(string path) { throw new System.NotImplementedException(); }
        public static T Load<T>(string path) where T : UnityEngine.Object { throw new System.NotImplementedException(); }
    }
}
