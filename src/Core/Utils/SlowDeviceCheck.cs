using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public static class SlowDeviceCheck
    {
        public static void StartCheck() { throw new System.NotImplementedException(); }
    }
}
