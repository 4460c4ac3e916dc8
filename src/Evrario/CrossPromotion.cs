using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class CrossPromotion : UnityEngine.MonoBehaviour
    {
        public void Initialize(string location, System.Collections.Generic.List<Evrario.CrossPromotion.VisualDependency> dependencies) { throw new System.NotImplementedException(); }
        public void Hide() { throw new System.NotImplementedException(); }
        public void PlayAd(System.Action p0, System.Action p1, bool p2) { throw new System.NotImplementedException(); }
        public void PressedAdd() { throw new System.NotImplementedException(); }
        public string GetCurrentAdAnalyticName() { throw new System.NotImplementedException(); }
        public class VisualDependency
        {
        }
    }
}
