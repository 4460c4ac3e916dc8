using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : UnityEngine.UI.Graphic
    {
        public UnityEngine.Sprite sprite { get; set; }
        public float fillAmount { get; set; }
    }
}
