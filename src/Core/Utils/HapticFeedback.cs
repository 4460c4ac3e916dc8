using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class HapticFeedback
    {
        public void Trigger(bool p0 = false) { throw new System.NotImplementedException(); }
    }
}
