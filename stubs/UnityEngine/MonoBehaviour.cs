using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : UnityEngine.Behaviour
    {
        public UnityEngine.Coroutine StartCoroutine(System.Collections.IEnumerator routine) { throw new System.NotImplementedException(); }
        public void StopCoroutine(System.Collections.IEnumerator routine) { throw new System.NotImplementedException(); }
        public void StopCoroutine(UnityEngine.Coroutine routine) { throw new System.NotImplementedException(); }
        public void StopAllCoroutines() { throw new System.NotImplementedException(); }
    }
}
