using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Time
    {
        public static float deltaTime { get; }
        public static float unscaledTime { get; }
        public static float fixedDeltaTime { get; }
        public static float timeScale { get; set; }
    }
}
