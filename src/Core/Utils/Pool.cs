using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class Pool
    {
        public Pool(bool p0, UnityEngine.Component prefab, int initialSize, UnityEngine.Transform parent) { throw new System.NotImplementedException(); }
        public T GetElement<T>() where T : UnityEngine.Component { throw new System.NotImplementedException(); }
        public void ReturnElement(UnityEngine.Component element) { throw new System.NotImplementedException(); }
    }
}
