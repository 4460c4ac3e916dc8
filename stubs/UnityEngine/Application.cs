using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Application
    {
        public static UnityEngine.NetworkReachability internetReachability { get; }
    }
}
