using System;
using System.Collections;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class FB
    {
        public static bool IsInitialized { get; }
        public static void LogAppEvent(string logEvent, float? valueToSum = null, System.Collections.Generic.Dictionary<string, object> parameters = null) { throw new System.NotImplementedException(); }
    }
}
