using System;
using Core.Events;
using Core.Utils;
using Evrario.Market;
using UnityEngine;

namespace Core.Ads
{
    /// <summary>
    /// Interstitials, user-requested reward videos and the banner, shown through the ad network's
    /// provider. Frequency rule: an interstitial may show once m_interstitialInterval seconds have
    /// passed since the session started or since the last one closed, when online and unless the
    /// no-ads product was bought. Reward videos are asked for by the player, so they have no
    /// frequency rule and still play after the no-ads purchase.
    /// </summary>
    public class AdsManager : MonoSingleton<AdsManager>
    {
        public enum VideoResult
        {
            Finished,
            Skipped,
            Failed,
        }

        [SerializeField]
        private float m_interstitialInterval = 60f;

        private AdNetworkProvider m_provider;
        private float m_lastInterstitialTime;
        private Action m_interstitialFinished;
        private Action<VideoResult> m_videoFinished;

        protected override void Init()
        {
            m_lastInterstitialTime = Time.unscaledTime;
            m_provider = new AdNetworkProvider();
            m_provider.InterstitialClosed += HandleInterstitialClosed;
            m_provider.RewardedVideoFinished += HandleRewardedVideoFinished;
            MarketEvents.ProductsFetched += HandleProductsFetched;
        }

        protected override void Start()
        {
            base.Start();
            EnableBannerAds(true);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            MarketEvents.ProductsFetched -= HandleProductsFetched;
        }

        #region Public Methods

        /// <summary>
        /// Shows the banner, unless ads are off; false removes it.
        /// </summary>
        public void EnableBannerAds(bool enable)
        {
            if (enable && GetAdsEnabled())
            {
                m_provider.LoadBanner();
            }
            else
            {
                m_provider.DestroyBanner();
            }
        }

        /// <summary>
        /// False once the no-ads product has been bought.
        /// </summary>
        public bool GetAdsEnabled()
        {
            return !MonoSingleton<ProductManager>.Instance.HasPurchasedNoAds();
        }

        public IBannerAdsProvider GetBannerAdsProvider()
        {
            return m_provider;
        }

        public IInterstitialAdsProvider GetInterstitialAdsProvider()
        {
            return m_provider;
        }

        public bool CanShowIntersitial(string location)
        {
            return GetAdsEnabled() && IsOnline()
                && Time.unscaledTime - m_lastInterstitialTime >= m_interstitialInterval
                && m_provider.IsInterstitialReady(location);
        }

        /// <summary>
        /// Shows an interstitial if the frequency rule allows one. onFinished always runs: when the
        /// ad closes, or at once when none is shown. Returns whether one was shown.
        /// </summary>
        public bool TryToShowInterstitial(string location, Action onFinished)
        {
            if (!CanShowIntersitial(location))
            {
                if (onFinished != null)
                {
                    onFinished();
                }
                return false;
            }
            m_interstitialFinished = onFinished;
            AdEvents.SendAdStartedShow();
            m_provider.ShowInterstitial(location);
            return true;
        }

        public bool CanShowUserRequestedAd(string location)
        {
            return IsOnline() && m_provider.IsRewardedVideoReady(location);
        }

        /// <summary>
        /// Plays a reward video; onFinished gets Finished when it was watched to the end, Skipped
        /// when it was closed early and Failed when none could be shown.
        /// </summary>
        public void ShowUserRequestedAd(Action<VideoResult> onFinished, string location)
        {
            if (!CanShowUserRequestedAd(location))
            {
                if (onFinished != null)
                {
                    onFinished(VideoResult.Failed);
                }
                return;
            }
            m_videoFinished = onFinished;
            m_provider.ShowRewardedVideo(location);
        }

        #endregion

        #region Private Methods

        private bool IsOnline()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        /// <summary>
        /// The no-ads product may just have been bought or restored: the banner goes at once.
        /// </summary>
        private void HandleProductsFetched()
        {
            if (!GetAdsEnabled())
            {
                m_provider.DestroyBanner();
            }
        }

        private void HandleInterstitialClosed(string location)
        {
            m_lastInterstitialTime = Time.unscaledTime;
            CountAdWatched();
            AdEvents.SendAdShown(location);

            Action finished = m_interstitialFinished;
            m_interstitialFinished = null;
            if (finished != null)
            {
                finished();
            }
        }

        private void HandleRewardedVideoFinished(string location, bool watched)
        {
            if (watched)
            {
                CountAdWatched();
                AdEvents.SendRewardAdShown(location);
            }

            Action<VideoResult> finished = m_videoFinished;
            m_videoFinished = null;
            if (finished != null)
            {
                finished(watched ? VideoResult.Finished : VideoResult.Skipped);
            }
        }

        private void CountAdWatched()
        {
            SaveDataManager.SetInt(BucketAds.ADS_WATCHED, SaveDataManager.GetInt(BucketAds.ADS_WATCHED, 0) + 1);
        }

        #endregion
    }
}
