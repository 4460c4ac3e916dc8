using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : UnityEngine.UI.Graphic
    {
        public virtual string text { get; set; }
        public int fontSize { get; set; }
    }
}
