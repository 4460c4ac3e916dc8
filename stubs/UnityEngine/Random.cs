using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Random
    {
        public static float value { get; }
        public static int Range(int minInclusive, int maxExclusive) { throw new System.NotImplementedException(); }
        public static float Range(float minInclusive, float maxInclusive) { throw new System.NotImplementedException(); }
    }
}
