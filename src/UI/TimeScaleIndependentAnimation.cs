using System;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public class TimeScaleIndependentAnimation : UnityEngine.MonoBehaviour
    {
        public void Play(string animationName) { throw new System.NotImplementedException(); }
    }
}
