using System;
using System.Collections;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Plays states on the Animator of its GameObject and calls back when the clip ends. Playing
    /// another state first drops the pending callback, as the interrupted clip never ends.
    /// </summary>
    public class UIAnimator : MonoBehaviour
    {
        public enum ScreenTransitionType
        {
            INTRO,
            OUTRO,
        }

        private const string ANIM_INTRO = "Intro";
        private const string ANIM_OUTRO = "Outro";

        private Animator m_animator;
        private Coroutine m_pending;

        #region Public Methods

        /// <summary>
        /// The Animator beside it, added if missing (it requires one).
        /// </summary>
        public Animator GetAnimator()
        {
            if (m_animator == null)
            {
                m_animator = GetComponent<Animator>();
                if (m_animator == null)
                {
                    m_animator = gameObject.AddComponent<Animator>();
                }
            }
            return m_animator;
        }

        /// <summary>
        /// Plays the state from normalizedTime (0 is its start). onFinished runs once the rest of
        /// the clip has played, at the animator's speed, in scaled time unless unscaledTime.
        /// </summary>
        public void PlayAnimation(string animationName, Action onFinished = null, float normalizedTime = 0, bool unscaledTime = false)
        {
            if (m_pending != null)
            {
                StopCoroutine(m_pending);
                m_pending = null;
            }
            GetAnimator().Play(animationName, 0, normalizedTime);
            if (onFinished != null)
            {
                m_pending = StartCoroutine(WaitForEnd(normalizedTime, unscaledTime, onFinished));
            }
        }

        /// <summary>
        /// Plays the screen's intro or outro; the target screen does not change the clip.
        /// </summary>
        public void TransitionToScreen(ScreenID screenId, ScreenTransitionType transitionType, Action onFinished)
        {
            PlayAnimation(transitionType == ScreenTransitionType.INTRO ? ANIM_INTRO : ANIM_OUTRO, onFinished);
        }

        #endregion

        private IEnumerator WaitForEnd(float played, bool unscaledTime, Action onFinished)
        {
            float length = GetAnimator().GetCurrentAnimatorStateInfo(0).length;
            while (played < 1f)
            {
                yield return null;
                float deltaTime = unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
                played += deltaTime * m_animator.speed / length;
            }
            m_pending = null;
            onFinished();
        }
    }
}
