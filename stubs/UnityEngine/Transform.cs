using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : UnityEngine.Component
    {
        public UnityEngine.Vector3 position { get; set; }
        public UnityEngine.Vector3 localScale { get; set; }
        public UnityEngine.Transform parent { get; set; }
        public int childCount { get; }
        public UnityEngine.Transform GetChild(int index) { throw new System.NotImplementedException(); }
        public void SetParent(UnityEngine.Transform parent, bool worldPositionStays) { throw new System.NotImplementedException(); }
        public void SetSiblingIndex(int index) { throw new System.NotImplementedException(); }
        public UnityEngine.Vector3 InverseTransformPoint(UnityEngine.Vector3 position) { throw new System.NotImplementedException(); }
    }
}
