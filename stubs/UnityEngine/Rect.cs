using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { throw new System.NotImplementedException(); }
        public UnityEngine.Vector2 size { get; }
    }
}
