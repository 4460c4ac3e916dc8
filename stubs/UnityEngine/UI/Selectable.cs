using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Selectable : UnityEngine.Behaviour
    {
        public bool interactable { get; set; }
    }
}
