// Stand-in for UnityEngine (the Unity engine): game time, advanced by Host.RunFrame.
namespace UnityEngine
{
    public class Time
    {
        /// <summary>Scaled seconds of the last frame: the frame's length times timeScale.</summary>
        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get { return (float)s_time; } }

        public static float unscaledTime { get { return (float)s_unscaledTime; } }

        public static float fixedDeltaTime { get { return 0.02f; } }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        internal static double s_time;
        internal static double s_unscaledTime;

        internal static void Step(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            s_time += deltaTime;
            s_unscaledTime += dt;
        }

        internal static void Reset()
        {
            frameCount = 0;
            deltaTime = unscaledDeltaTime = 0f;
            s_time = s_unscaledTime = 0;
            timeScale = 1f;
        }
    }
}
