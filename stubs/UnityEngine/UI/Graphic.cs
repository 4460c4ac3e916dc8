using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : UnityEngine.Behaviour
    {
        public virtual UnityEngine.Color color { get; set; }
    }
}
