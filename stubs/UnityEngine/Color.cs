using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;
        public Color(float r, float g, float b, float a) { throw new System.NotImplementedException(); }
        public static UnityEngine.Color red { get; }
        public static UnityEngine.Color green { get; }
        public static UnityEngine.Color blue { get; }
        public static UnityEngine.Color yellow { get; }
        public static UnityEngine.Color black { get; }
        public static UnityEngine.Color Lerp(UnityEngine.Color a, UnityEngine.Color b, float t) { throw new System.NotImplementedException(); }
    }
}
