/*
 * Drives the booted game through its theme picker, postcards, cross-promotion ads and ads debug
 * page, checking what appears in the scene, what gets saved and which analytics events are logged.
 * Each test boots with Start, presses named objects and advances game time with Wait, and Restart
 * boots again to check what survives in the save. Network loss is simulated by setting
 * Host.InternetReachability, which the test sets back to a LAN connection afterwards. Bundle
 * downloads go through Host.UrlRedirects, keyed by the bundle base address.
 */
using System.Linq;
using Core.AssetDownload;
using Core.Utils;
using Evrario;
using Evrario.Market;
using Facebook.Unity;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// Themes, postcards, cross promotion and the debug menu, through the start's scene.
/// </summary>
public class ThemeTests : GameTest
{
    /// <summary>
    /// Base address that bundle URLs are built on; AFailedPostcardDownloadIsTriedAgain uses the
    /// same string as its key in Host.UrlRedirects.
    /// </summary>
    private const string BUNDLES_URL = "https://s3-eu-west-1.amazonaws.com/ellavio-dev/";

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips inactive objects, so this is true only
    /// when a descendant named part is present and active; the cell's own transform is included, so
    /// a cell named part also counts.
    /// </summary>
    private bool Active(string cell, string part)
    {
        return m_game.Find(cell).GetComponentsInChildren<Transform>().Any(t => t.name == part);
    }

    /// <summary>
    /// Returns the most recent logged event with that name, or null when none was logged.
    /// </summary>
    private static FB.AppEvent LastEvent(string name)
    {
        return FB.LoggedEvents.LastOrDefault(e => e.logEvent == name);
    }

    [Fact]
    public void EquippingAnOwnedThemeAfterAVideoSavesItAndSwapsTheScenery()
    {
        Game game = Start();
        game.Wait(1f);
        Assert.NotNull(game.Find("Scenery_theme_default(Clone)"));
        Assert.True(game.Press("Settings"));
        Assert.Equal("Day", game.Text("ThemeName_theme_default"));
        Assert.Equal("Night", game.Text("ThemeName_theme_night"));
        Assert.True(Active("ThemeCell_theme_default", "Equipped"));
        Assert.True(Active("ThemeCell_theme_night", "VideoIcon"));

        Assert.True(game.Press("Equip_theme_night"));
        game.Wait(0.1f);
        // Online, equipping the video-gated night theme plays one rewarded video, which the ads
        // counter records as one watch.
        Assert.Equal(1, SaveDataManager.GetInt(BucketAds.ADS_WATCHED));
        Assert.True(Active("ThemeCell_theme_night", "Equipped"));
        // Once night is equipped, the default cell swaps its Equipped mark for an active equip
        // button.
        Assert.True(Active("ThemeCell_theme_default", "Equip_theme_default"));
        Assert.Contains("\"itemID\":\"theme_night\"", SaveDataManager.GetString("theme_save_data", ""));
        Assert.Equal("theme_night", LastEvent("item_equipped").parameters["product_id"]);
        Assert.NotNull(game.Find("Scenery_theme_night(Clone)"));
        Assert.Null(game.Find("Scenery_theme_default(Clone)"));

        // A cell with a notification badge may be told of no item.
        InventoryItemCellBase cell = game.Find("ThemeCell_theme_night").GetComponent<InventoryItemCellBase>();
        // Gives the cell a notification widget whose m_badge field points at a new child, so
        // Config(null) below runs with a badge present; the test passes if that call returns
        // without throwing.
        SceneBuilder.Set(SceneBuilder.Make<Core.Notifications.NotificationWidget>("Badge", cell.transform), "m_badge", SceneBuilder.Make("Dot", cell.transform));
        cell.Config(null);
    }

    [Fact]
    public void OfflineEquipsWithoutVideoAndAThemeNoLongerOwnedIsLocked()
    {
        Game game = Start();
        game.Wait(1f);
        game.Press("Settings");
        // The finally block puts reachability back even if the press throws, so the later steps
        // and restarts run online.
        Host.InternetReachability = NetworkReachability.NotReachable;
        try
        {
            Assert.True(game.Press("Equip_theme_night"));
        }
        finally
        {
            Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        // Offline the theme is equipped with no video, so the ads counter stays at zero.
        Assert.Equal(0, SaveDataManager.GetInt(BucketAds.ADS_WATCHED));
        Assert.True(Active("ThemeCell_theme_night", "Equipped"));

        // The game settings keep the XP system off, so the next start wipes the saved theme.
        MutationHistoryManager.Instance.DoInventoryTransaction("theme_night", -1);
        game.Wait(1f);
        game = Restart();
        game.Wait(1f);
        Assert.DoesNotContain("theme_night", SaveDataManager.GetString("theme_save_data", ""));
        Assert.NotNull(game.Find("Scenery_theme_default(Clone)"));
        game.Press("Settings");
        Assert.True(Active("ThemeCell_theme_default", "Equipped"));
        Assert.True(Active("ThemeCell_theme_night", "Locked"));
        // A locked theme shows no name text.
        Assert.Null(game.Text("ThemeName_theme_night"));
        Assert.False(game.Press("Equip_theme_night"));
    }

    [Fact]
    public void TheBootPostcardShowsOnceAndClosingItUnloadsItsBundle()
    {
        Game game = Start();
        Assert.Equal("Postcard 0", game.Text("PostcardText0"));
        Assert.Null(game.Find("Postcard2(Clone)"));
        Assert.True(game.Press("PostcardClose0"));
        Assert.Null(game.Find("Postcard0(Clone)"));
        // Closing the postcard already unloaded its bundle, so there is nothing left for this
        // delete to remove.
        Assert.False(AssetDownloadManager.Instance.DeleteAssetBundle(BUNDLES_URL + "bundles/postcard0"));

        // Two fetches of one bundle at once both call back.
        int fetched = 0;
        // Both fetches start before either finishes; the counter reaching 2 shows each caller's
        // success callback ran.
        for (int i = 0; i < 2; i++)
        {
            AssetDownloadManager.Instance.FetchAssetBundle(BUNDLES_URL + "bundles/postcard1", 10f, (url, bundle) => fetched++, url => { });
        }
        game.Wait(0.5f);
        Assert.Equal(2, fetched);

        game = Restart();
        game.Wait(1f);
        // The boot postcard is not shown on a second boot.
        Assert.Null(game.Find("Postcard0(Clone)"));
    }

    [Fact]
    public void AFailedPostcardDownloadIsTriedAgain()
    {
        Game game = Start();
        Transform canvas = ScreenManager.Instance.GetCanvas().transform;
        // Points the bundle base address at a path missing on the test server, so this postcard's
        // download fails.
        Host.UrlRedirects[BUNDLES_URL] = game.ServerUrl + "missing/";
        PostcardManager.Instance.TryToShowMessage(PostcardManager.Location.AFTER_PLAY, canvas);
        game.Wait(0.5f);
        Assert.Null(game.Find("Postcard1(Clone)"));

        // With the redirect back to the server root, the same request must download again rather
        // than remember the failure.
        Host.UrlRedirects[BUNDLES_URL] = game.ServerUrl;
        PostcardManager.Instance.TryToShowMessage(PostcardManager.Location.AFTER_PLAY, canvas);
        game.Wait(0.5f);
        Assert.Equal("Postcard 1", game.Text("PostcardText1"));
    }

    [Fact]
    public void TheAmbientAdShowsWhenOnlineAndPressingItIsReported()
    {
        Game game = Start();
        Assert.NotNull(game.Find("CrossPromotionAd"));
        Assert.True(game.Press("CrossPromotionAdButton"));
        FB.AppEvent clicked = LastEvent("ambient_video_clicked");
        Assert.Equal("fishing_friends", clicked.parameters["name"]);
        Assert.Equal("home_screen", clicked.parameters["location"]);
        Assert.Equal("https://apps.example.com/fishing_friends", Application.OpenedURLs.Last());

        // The location resets daily: on a new day its ads start over from the first.
        GameObject ambient = game.Find("CrossPromotionAmbient");
        // Moving the saved promotion day back by one makes the stored day look like yesterday;
        // toggling the object off and on runs its disable and enable paths again, which picks the
        // first ad.
        SaveDataManager.SetInt(BucketCrossPromotion.PROMOTION_DAY, "StartScreen", SaveDataManager.GetInt(BucketCrossPromotion.PROMOTION_DAY, "StartScreen") - 1);
        ambient.SetActive(false);
        ambient.SetActive(true);
        Assert.Equal("fishing_friends", ambient.GetComponent<CrossPromotion>().GetCurrentAdAnalyticName());

        // Enabled while offline, the ambient hides its ad, so its button can't be pressed.
        Host.InternetReachability = NetworkReachability.NotReachable;
        ambient.SetActive(false);
        ambient.SetActive(true);
        Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Null(game.Find("CrossPromotionAd"));
        Assert.False(game.Press("CrossPromotionAdButton"));
        // Re-enabled online, the ad returns, and the name asserted below differs from the first
        // ad's, so the rotation has moved on by this press.
        ambient.SetActive(false);
        ambient.SetActive(true);
        game.Press("CrossPromotionAdButton");
        Assert.Equal("deep_sea_puzzle", LastEvent("ambient_video_clicked").parameters["name"]);

        // Started offline from what an online start cached, the ad shows once it is enabled online.
        Restart();
        Host.InternetReachability = NetworkReachability.NotReachable;
        game = Restart();
        Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Null(game.Find("CrossPromotionAd"));
        ambient = game.Find("CrossPromotionAmbient");
        // Re-enabling once reachability is back brings the cached ad up.
        ambient.SetActive(false);
        ambient.SetActive(true);
        Assert.NotNull(game.Find("CrossPromotionAd"));
    }

    [Fact]
    public void TheBootInterstitialWaitsForItsTimeAndBootsBetweenShows()
    {
        Game game = Start();
        Assert.Null(game.Find("CrossPromotionInterstitialPopup(Clone)"));
        // 86400000 ms is one day, so this backdates the saved first boot by two days, which the
        // next boot treats as time to show the interstitial.
        SaveDataManager.SetLong(BucketCrossPromotion.CROSSPROMO_BOOT_FIRST, Date.GetEpochTimeMills() - 2 * 86400000L);

        game = Restart();
        Assert.NotNull(game.Find("CrossPromotionInterstitialAd"));
        Assert.True(game.Press("CrossPromotionClose"));

        // Having just been shown and closed, the interstitial is held back on the next boot.
        game = Restart();
        Assert.Null(game.Find("CrossPromotionInterstitialPopup(Clone)"));
    }

    [Fact]
    public void TheDebugMenuRemovesItselfAndItsAdsPageReachesTheAdsManager()
    {
        Game game = Start();
        // The debug menu is gone from the scene after boot.
        Assert.Null(game.Find("EllavioDebugMenu"));

        // The page is built on a bare object with nothing else attached, and its buttons' methods
        // are called directly.
        AdsDebugPage page = new GameObject("AdsPage").AddComponent<AdsDebugPage>();
        page.DestroyBanner();
        Assert.False(AdNetwork.AdNetworkSdk.BannerVisible);
        page.LoadBanner();
        Assert.True(AdNetwork.AdNetworkSdk.BannerVisible);
        page.ShowInterstitial();
        page.ShowReward();
        // The interstitial and the rewarded video each add one to the ads counter, giving 2.
        Assert.Equal(2, SaveDataManager.GetInt(BucketAds.ADS_WATCHED));
    }
}
