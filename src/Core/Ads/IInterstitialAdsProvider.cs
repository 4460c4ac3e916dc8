using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Ads
{
    public interface IInterstitialAdsProvider
    {
        void ShowInterstitial(string placement);
        void ShowRewardedVideo(string placement);
    }
}
