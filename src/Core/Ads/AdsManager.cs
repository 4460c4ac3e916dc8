using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Ads
{
    public class AdsManager : Core.Utils.MonoSingleton<Core.Ads.AdsManager>
    {
        protected override void Init() { }
        public void EnableBannerAds(bool enable) { throw new System.NotImplementedException(); }
        public bool GetAdsEnabled() { throw new System.NotImplementedException(); }
        public Core.Ads.IBannerAdsProvider GetBannerAdsProvider() { throw new System.NotImplementedException(); }
        public Core.Ads.IInterstitialAdsProvider GetInterstitialAdsProvider() { throw new System.NotImplementedException(); }
        public bool TryToShowInterstitial(string location, System.Action onFinished) { throw new System.NotImplementedException(); }
        public bool CanShowIntersitial(string location) { throw new System.NotImplementedException(); }
        public bool CanShowUserRequestedAd(string location) { throw new System.NotImplementedException(); }
        public void ShowUserRequestedAd(System.Action<Core.Ads.AdsManager.VideoResult> onFinished, string location) { throw new System.NotImplementedException(); }
        public enum VideoResult
        {
            Finished,
            Skipped,
            Failed,
        }
    }
}
