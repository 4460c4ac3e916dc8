using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { throw new System.NotImplementedException(); }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) { throw new System.NotImplementedException(); }
    }
}
