using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class ScrollRect : UnityEngine.Behaviour
    {
        public bool horizontal { get; set; }
    }
}
