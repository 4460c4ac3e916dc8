using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : UnityEngine.Object
    {
        public UnityEngine.GameObject gameObject { get; }
        public UnityEngine.Transform transform { get; }
        public bool activeInHierarchy { get; }
        public void SetActive(bool value) { throw new System.NotImplementedException(); }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public T[] GetComponentsInChildren<T>() { throw new System.NotImplementedException(); }
        public T AddComponent<T>() where T : UnityEngine.Component { throw new System.NotImplementedException(); }
    }
}
