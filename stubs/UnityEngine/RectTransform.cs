using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : UnityEngine.Transform
    {
        public UnityEngine.Rect rect { get; }
        public UnityEngine.Vector2 pivot { get; set; }
    }
}
