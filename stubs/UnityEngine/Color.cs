// Stand-in for UnityEngine (the Unity engine): an RGBA colour.
namespace UnityEngine
{
    /// <summary>
    /// Only the constructor, six named colours and a clamped Lerp exist here; Unity's Color also
    /// has arithmetic operators, equality and more colours.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static UnityEngine.Color red { get { return new Color(1f, 0f, 0f, 1f); } }

        public static UnityEngine.Color green { get { return new Color(0f, 1f, 0f, 1f); } }

        public static UnityEngine.Color blue { get { return new Color(0f, 0f, 1f, 1f); } }

        public static UnityEngine.Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }

        public static UnityEngine.Color black { get { return new Color(0f, 0f, 0f, 1f); } }

        public static UnityEngine.Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        /// <summary>t is clamped to 0..1.</summary>
        public static UnityEngine.Color Lerp(UnityEngine.Color a, UnityEngine.Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }
}
