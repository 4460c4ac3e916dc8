using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : UnityEngine.Component
    {
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; }
    }
}
