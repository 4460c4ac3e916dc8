using System;

namespace Core.Ads
{
    /// <summary>
    /// The ad network's full-screen ads. A shown interstitial reports InterstitialClosed with its
    /// placement; a rewarded video reports RewardedVideoFinished with its placement and whether it
    /// was watched to the end.
    /// </summary>
    public interface IInterstitialAdsProvider
    {
        event Action<string> InterstitialClosed;
        event Action<string, bool> RewardedVideoFinished;

        bool IsInterstitialReady(string placement);
        bool IsRewardedVideoReady(string placement);
        void ShowInterstitial(string placement);
        void ShowRewardedVideo(string placement);
    }
}
