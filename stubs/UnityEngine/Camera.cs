using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : UnityEngine.Behaviour
    {
        public static UnityEngine.Camera main { get; }
        public float orthographicSize { get; set; }
    }
}
