using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationCurve
    {
        public float Evaluate(float time) { throw new System.NotImplementedException(); }
    }
}
