using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : UnityEngine.Object
    {
        public UnityEngine.GameObject gameObject { get; }
        public UnityEngine.Transform transform { get; }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public T GetComponentInChildren<T>() { throw new System.NotImplementedException(); }
        public T[] GetComponentsInChildren<T>() { throw new System.NotImplementedException(); }
    }
}
