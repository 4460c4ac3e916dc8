using System;
using AdNetwork;

namespace Core.Ads
{
    /// <summary>
    /// Connects AdsManager to the ad network's SDK.
    /// </summary>
    public class AdNetworkProvider : IBannerAdsProvider, IInterstitialAdsProvider
    {
        public event Action<string> InterstitialClosed;
        public event Action<string, bool> RewardedVideoFinished;

        #region Public Methods

        public void LoadBanner()
        {
            AdNetworkSdk.ShowBanner();
        }

        public void DestroyBanner()
        {
            AdNetworkSdk.HideBanner();
        }

        public bool IsInterstitialReady(string placement)
        {
            return AdNetworkSdk.IsInterstitialReady(placement);
        }

        public bool IsRewardedVideoReady(string placement)
        {
            return AdNetworkSdk.IsRewardedVideoReady(placement);
        }

        public void ShowInterstitial(string placement)
        {
            // The closure keeps the placement, so InterstitialClosed reports the one that was
            // shown. With no subscriber, nothing is raised.
            AdNetworkSdk.ShowInterstitial(placement, () => InterstitialClosed?.Invoke(placement));
        }

        public void ShowRewardedVideo(string placement)
        {
            // The SDK's watched flag passes through unchanged as the event's bool.
            AdNetworkSdk.ShowRewardedVideo(placement, watched => RewardedVideoFinished?.Invoke(placement, watched));
        }

        #endregion
    }
}
