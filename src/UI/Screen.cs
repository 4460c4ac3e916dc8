/*
 * Base behaviour for UI screens. It holds the screen's ScreenID, runs intro and outro transitions
 * through an optional UIAnimator, and pops itself from ScreenManager when back is pressed or the
 * black area is clicked. It also plays sound effects through AudioManager and reports itself to
 * MenuObserver as the current screen.
 */
using System;
using Core.Audio;
using Core.Utils;
using UnityEngine;

namespace UI
{
    public class Screen : RequestBaseBehaviour
    {
        private const float BANNER_AD_HEIGHT = 200f;
        private const float SCREEN_HEIGHT = 2208f;

        [SerializeField]
        private ScreenID m_screenID;

        [SerializeField]
        protected UIAnimator m_uiAnimator;

        public ScreenID GetScreenID()
        {
            return this.m_screenID;
        }

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void PlayAudioClip(string name)
        {
            MonoSingleton<AudioManager>.Instance.PlayOneShot(name, AudioChannels.CHANNEL_SFX, 1f);
        }

		/// <summary>
		/// By default both back and black clicks pop the top screen; subclasses override these to
		/// change that.
		/// </summary>
		public virtual void OnBackPressed()
		{
			MonoSingleton<ScreenManager>.Instance.PopScreen();
		}

		public virtual void TransitionedIn()
		{
		}

		public virtual void TransitionedOut()
		{
		}

		public virtual void OnBlackClicked()
		{
			MonoSingleton<ScreenManager>.Instance.PopScreen();
		}

        /// <summary>
        /// The animator receives the destination screen's id with an OUTRO type. With no animator,
        /// the callback runs at once, so callers waiting on it still continue.
        /// </summary>
        public void StartTransitionOut(ScreenID targetScreenID, Action finishedCallback = null)
        {
            if (m_uiAnimator != null)
            {
                m_uiAnimator.TransitionToScreen(targetScreenID, UIAnimator.ScreenTransitionType.OUTRO, finishedCallback);
                return;
            }
            if (finishedCallback != null)
            {
                finishedCallback();
            }
        }

        /// <summary>
        /// Same as the outro path, but it passes the screen being left and an INTRO type.
        /// </summary>
        public void StartTransitionIn(ScreenID previousScreenID, Action finishedCallback = null)
        {
            if (m_uiAnimator != null)
            {
                m_uiAnimator.TransitionToScreen(previousScreenID, UIAnimator.ScreenTransitionType.INTRO, finishedCallback);
                return;
            }
            if (finishedCallback != null)
            {
                finishedCallback();
            }
        }

        public T LoadWidgetFromResources<T>(string prefabName) where T : BaseBehaviour
        {
            GameObject original = (Resources.Load("Prefabs/Widgets/" + prefabName) as GameObject);
            // Passing false for worldPositionStays keeps the prefab's local layout under this
            // screen's transform.
            GameObject widget = UnityEngine.Object.Instantiate<GameObject>(original, base.transform, false);
            return widget.GetComponent<T>();
        }

        public virtual void SendScreenEvent()
        {
            MonoSingleton<MenuObserver>.Instance.SetCurrentScreen(this.GetScreenID());
        }
    }
}
