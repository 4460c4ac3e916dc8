using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class BaseBehaviour : UnityEngine.MonoBehaviour
    {
        protected virtual void Awake() { throw new System.NotImplementedException(); }
        protected virtual void Start() { throw new System.NotImplementedException(); }
        protected virtual void Update() { throw new System.NotImplementedException(); }
        protected virtual void OnEnable() { throw new System.NotImplementedException(); }
        protected virtual void OnDisable() { throw new System.NotImplementedException(); }
        protected virtual void OnDestroy() { throw new System.NotImplementedException(); }
        protected virtual void OnReEnable() { throw new System.NotImplementedException(); }
    }
}
