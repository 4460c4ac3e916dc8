using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        public void AddListener(UnityEngine.Events.UnityAction call) { throw new System.NotImplementedException(); }
    }
    public class UnityEvent<T0>
    {
        public void AddListener(UnityEngine.Events.UnityAction<T0> call) { throw new System.NotImplementedException(); }
    }
}
