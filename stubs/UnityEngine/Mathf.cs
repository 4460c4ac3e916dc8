using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Mathf
    {
        public static readonly float Epsilon;
        public static int Min(int a, int b) { throw new System.NotImplementedException(); }
        public static float Min(float a, float b) { throw new System.NotImplementedException(); }
        public static int Max(int a, int b) { throw new System.NotImplementedException(); }
        public static float Lerp(float a, float b, float t) { throw new System.NotImplementedException(); }
        public static float Clamp(float value, float min, float max) { throw new System.NotImplementedException(); }
        public static float Clamp01(float value) { throw new System.NotImplementedException(); }
        public static int CeilToInt(float f) { throw new System.NotImplementedException(); }
        public static float Exp(float power) { throw new System.NotImplementedException(); }
        public static int Abs(int value) { throw new System.NotImplementedException(); }
        public static bool Approximately(float a, float b) { throw new System.NotImplementedException(); }
    }
}
