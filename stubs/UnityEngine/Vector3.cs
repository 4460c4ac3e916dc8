using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float y;
        public float z;
        public Vector3(float x, float y) { throw new System.NotImplementedException(); }
        public Vector3(float x, float y, float z) { throw new System.NotImplementedException(); }
        public static UnityEngine.Vector3 one { get; }
        public static UnityEngine.Vector3 up { get; }
        public static UnityEngine.Vector3 zero { get; }
        public static UnityEngine.Vector3 Lerp(UnityEngine.Vector3 a, UnityEngine.Vector3 b, float t) { throw new System.NotImplementedException(); }
        public static UnityEngine.Vector3 operator +(UnityEngine.Vector3 a, UnityEngine.Vector3 b) { throw new System.NotImplementedException(); }
        public static UnityEngine.Vector3 operator *(UnityEngine.Vector3 a, float d) { throw new System.NotImplementedException(); }
        public static bool operator ==(UnityEngine.Vector3 a, UnityEngine.Vector3 b) { throw new System.NotImplementedException(); }
        public static bool operator !=(UnityEngine.Vector3 a, UnityEngine.Vector3 b) { throw new System.NotImplementedException(); }
        public float x;
    }
}
