using System;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public class UIAnimator : UnityEngine.MonoBehaviour
    {
        public void PlayAnimation(string animationName, System.Action onFinished = null, float p2 = 0, bool p3 = false) { throw new System.NotImplementedException(); }
        public UnityEngine.Animator GetAnimator() { throw new System.NotImplementedException(); }
        public void TransitionToScreen(UI.ScreenID screenId, UI.UIAnimator.ScreenTransitionType transitionType, System.Action onFinished) { throw new System.NotImplementedException(); }
        public enum ScreenTransitionType
        {
            INTRO,
            OUTRO,
        }
    }
}
