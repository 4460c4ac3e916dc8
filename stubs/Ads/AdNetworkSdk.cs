// Stand-in for the ad network's SDK (interstitials, rewarded videos, banners): plain, it shows nothing and reports every ad as watched at once.
using System;

namespace AdNetwork
{
    public static class AdNetworkSdk
    {
        public static bool BannerVisible { get; private set; }

        public static bool IsInterstitialReady(string placement)
        {
            return true;
        }

        public static bool IsRewardedVideoReady(string placement)
        {
            return true;
        }

        /// <summary>
        /// Reports the interstitial closed.
        /// </summary>
        public static void ShowInterstitial(string placement, Action onClosed)
        {
            onClosed();
        }

        /// <summary>
        /// Reports the video watched to the end (true).
        /// </summary>
        public static void ShowRewardedVideo(string placement, Action<bool> onFinished)
        {
            onFinished(true);
        }

        public static void ShowBanner()
        {
            BannerVisible = true;
        }

        public static void HideBanner()
        {
            BannerVisible = false;
        }
    }
}
