// Stand-in for UnityEngine (the Unity engine): float maths as Unity defines it.
using System;

namespace UnityEngine
{
    public struct Mathf
    {
        public static readonly float Epsilon = float.Epsilon;

        public static int Min(int a, int b) { return Math.Min(a, b); }

        /// <summary>
        /// With a NaN argument this gives NaN, as Math.Min does; Unity's Mathf.Min returns a &lt; b
        /// ? a : b, so there it gives b.
        /// </summary>
        public static float Min(float a, float b) { return Math.Min(a, b); }

        public static int Max(int a, int b) { return Math.Max(a, b); }

        /// <summary>t is clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

        public static float Exp(float power) { return (float)Math.Exp(power); }

        public static int Abs(int value) { return Math.Abs(value); }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8);
        }
    }
}
