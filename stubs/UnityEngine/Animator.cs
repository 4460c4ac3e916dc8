using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : UnityEngine.Behaviour
    {
        public float speed { get; set; }
        public UnityEngine.AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { throw new System.NotImplementedException(); }
        public void Play(string stateName) { throw new System.NotImplementedException(); }
        public void Play(string stateName, int layer, float normalizedTime) { throw new System.NotImplementedException(); }
    }
}
