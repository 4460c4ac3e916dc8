using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Caching
    {
        public static bool ready { get; }
    }
}
