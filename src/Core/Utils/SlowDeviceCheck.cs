using System.Collections;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Measures the frame rate over the first SAMPLE_SECONDS of play; a device under MIN_FPS
    /// counts as slow.
    /// </summary>
    public static class SlowDeviceCheck
    {
        public const float SAMPLE_SECONDS = 5f;
        public const float MIN_FPS = 20f;

        public static bool IsSlowDevice { get; private set; }

        public static void StartCheck()
        {
            MonoSingleton<CoroutineHelper>.Instance.Run(Check());
        }

        private static IEnumerator Check()
        {
            float start = Time.unscaledTime;
            int frames = 0;
            while (Time.unscaledTime - start < SAMPLE_SECONDS)
            {
                frames++;
                yield return null;
            }
            IsSlowDevice = frames / (Time.unscaledTime - start) < MIN_FPS;
        }
    }
}
