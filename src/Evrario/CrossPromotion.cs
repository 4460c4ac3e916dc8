using System;
using System.Collections.Generic;
using UnityEngine;

using Core.Utils;
using LanneVik;

namespace Evrario
{
    /// <summary>
    /// Plays a location's cross-promotion ads, one after another across plays, in its ad view.
    /// </summary>
    public class CrossPromotion : MonoBehaviour
    {
        /// <summary>
        /// An object that shows only while an ad plays (a frame, a button).
        /// </summary>
        [Serializable]
        public class VisualDependency
        {
            public GameObject visual;
        }

        [SerializeField] private GameObject m_adView;

        private string m_location;
        private List<VisualDependency> m_dependencies = new List<VisualDependency>();
        private CrossPromotionAd m_currentAd;
        private Action m_onFinished;

        public void Initialize(string location, List<VisualDependency> dependencies)
        {
            m_location = location;
            if (dependencies != null)
            {
                m_dependencies = dependencies;
            }
        }

        /// <summary>
        /// Stops the ad that plays, if any, and calls its finished callback.
        /// </summary>
        public void Hide()
        {
            SetVisible(false);
            m_currentAd = null;

            Action onFinished = m_onFinished;
            m_onFinished = null;
            onFinished?.Invoke();
        }

        /// <summary>
        /// Shows the location's next ad; it plays (looping, when asked) until Hide. Without an ad
        /// nothing shows and onFinished is called at once.
        /// </summary>
        public void PlayAd(Action onStarted, Action onFinished, bool loop)
        {
            CrossPromotionLocation location = MonoSingleton<CrossPromotionManager>.Instance.GetLocationSettings(m_location);
            m_currentAd = location != null ? location.ShowNextAd() : null;
            if (m_currentAd == null)
            {
                onFinished?.Invoke();
                return;
            }

            m_onFinished = onFinished;
            SetVisible(true);
            onStarted?.Invoke();
        }

        /// <summary>
        /// The player pressed the ad: opens its action link (the promoted app's store page).
        /// </summary>
        public void PressedAd()
        {
            Application.OpenURL(m_currentAd.actionUrl);
        }

        public string GetCurrentAdAnalyticName()
        {
            return m_currentAd != null ? m_currentAd.name : string.Empty;
        }

        private void SetVisible(bool visible)
        {
            if (m_adView != null)
            {
                m_adView.SetActive(visible);
            }
            foreach (VisualDependency dependency in m_dependencies)
            {
                dependency.visual.SetActive(visible);
            }
        }
    }
}
