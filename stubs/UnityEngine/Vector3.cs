// Stand-in for UnityEngine (the Unity engine): a 3D vector.
namespace UnityEngine
{
    /// <summary>
    /// Three-float vector with basic arithmetic and clamped interpolation; equality compares the
    /// squared distance with 1e-10, so points within about 1e-5 of each other count as equal.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0f;
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static UnityEngine.Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public static UnityEngine.Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        public static UnityEngine.Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

        /// <summary>t is clamped to 0..1.</summary>
        public static UnityEngine.Vector3 Lerp(UnityEngine.Vector3 a, UnityEngine.Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static UnityEngine.Vector3 operator +(UnityEngine.Vector3 a, UnityEngine.Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static UnityEngine.Vector3 operator -(UnityEngine.Vector3 a, UnityEngine.Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static UnityEngine.Vector3 operator *(UnityEngine.Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        /// <summary>Equal when closer than 1e-5, as Unity.</summary>
        public static bool operator ==(UnityEngine.Vector3 a, UnityEngine.Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
        }

        public static bool operator !=(UnityEngine.Vector3 a, UnityEngine.Vector3 b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
        }
    }
}
