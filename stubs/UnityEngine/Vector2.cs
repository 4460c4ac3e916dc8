using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { throw new System.NotImplementedException(); }
        public static UnityEngine.Vector2 one { get; }
        public static UnityEngine.Vector2 Scale(UnityEngine.Vector2 a, UnityEngine.Vector2 b) { throw new System.NotImplementedException(); }
        public static implicit operator UnityEngine.Vector2(UnityEngine.Vector3 v) { throw new System.NotImplementedException(); }
    }
}
