using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get; }
        public bool MoveNext() { throw new System.NotImplementedException(); }
        public virtual void Reset() { throw new System.NotImplementedException(); }
    }
}
