/*
 * Debug page that registers four buttons, each wired to one of the public methods below, which
 * call the ads manager directly. The methods load or destroy a banner and show an interstitial or
 * rewarded video tagged "Debug".
 */
using Core.Ads;
using Core.Utils;
using UnityEngine;

public class AdsDebugPage : EllavioDebugPage
{
    protected override void AddFunctionButtonsToList()
    {
        m_debugButtons.Add(new EllavioDebugMenu.DebugButtonConfig("LoadBanner", LoadBanner, Color.red, Color.black));
        m_debugButtons.Add(new EllavioDebugMenu.DebugButtonConfig("DestroyBanner", DestroyBanner, Color.green, Color.black));
        m_debugButtons.Add(new EllavioDebugMenu.DebugButtonConfig("ShowInterstitial", ShowInterstitial, Color.blue, Color.black));
        m_debugButtons.Add(new EllavioDebugMenu.DebugButtonConfig("ShowReward", ShowReward, Color.yellow, Color.black));
    }

    protected override void AddTextStringsToList()
    {
    }

    public void LoadBanner()
    {
        // Banner ads are enabled before loading, and DestroyBanner reverses the same two steps in
        // mirrored order.
        AdsManager.Instance.EnableBannerAds(true);
        AdsManager.Instance.GetBannerAdsProvider().LoadBanner();
    }

    public void DestroyBanner()
    {
        AdsManager.Instance.GetBannerAdsProvider().DestroyBanner();
        AdsManager.Instance.EnableBannerAds(false);
    }

    public void ShowInterstitial()
    {
        AdsManager.Instance.GetInterstitialAdsProvider().ShowInterstitial("Debug");
    }

    public void ShowReward()
    {
        // The rewarded video is requested through the interstitial provider, not through a
        // separate provider.
        AdsManager.Instance.GetInterstitialAdsProvider().ShowRewardedVideo("Debug");
    }
}
