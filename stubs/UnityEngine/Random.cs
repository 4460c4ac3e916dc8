// Stand-in for UnityEngine (the Unity engine): random numbers; Host.Seed makes them repeatable.
namespace UnityEngine
{
    public class Random
    {
        /// <summary>0 to 1, both included.</summary>
        public static float value
        {
            get { return (float)(s_random.Next() / (double)(int.MaxValue - 1)); }
        }

        /// <summary>min included, max excluded; min when max is not above it.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : s_random.Next(minInclusive, maxExclusive);
        }

        /// <summary>min and max both included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        internal static System.Random s_random = new System.Random();
    }
}
