/*
 * Exercises the shop, the piggy bank, VIP, settings and the main-screen buttons by pressing them
 * in a started game. A store purchase is granted only while AppStore.ApprovePurchases is set; Paid
 * sets it around a single press and clears it in finally, so a failing assertion cannot leave
 * later presses approved. Catch taps the sea until a fish reaches the kitty and returns that
 * amount, which the tests use as the base for cash, savings and the special offer;
 * SpecialOfferTests reuses it. The store flag and network reachability are static, so a test that
 * changes them restores them in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Core.Ads;
using Core.Utils;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shop, the piggy bank, VIP and the main-screen buttons. The store answers unpaid; a test
/// that wants a purchase granted approves it for that press only.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>Presses while the store grants purchases.</summary>
    private static void Paid(Action press)
    {
        AppStore.ApprovePurchases = true;
        try
        {
            press();
        }
        finally
        {
            // Cleared even when the press throws, so the next test starts with an unpaid store.
            AppStore.ApprovePurchases = false;
        }
    }

    /// <summary>Taps the sea until a fish lands in the kitty; returns the kitty.</summary>
    internal static long Catch(Game game)
    {
        // At most 40 taps of 3 seconds each, stopping once the kitty is nonzero; if nothing lands
        // it returns 0 instead of failing.
        for (int i = 0; i < 40 && Kitty.Instance.GetKittyAmount() == 0; i++)
        {
            game.Press("Sea");
            game.Wait(3f);
        }
        // Converts the kitty amount to a long through its string form so the tests can do plain
        // arithmetic on it.
        return long.Parse(Kitty.Instance.GetKittyAmount().ToString());
    }

    [Fact]
    public void ShopListsPricesAndAGrantedMultiplierDoublesCollectedCash()
    {
        Game game = Start(true);
        Assert.True(game.Press("ShopTabButton"));
        Assert.Contains("ShopTitle: Earnings x2", game.Texts());
        Assert.Contains("ShopPrice: $1.99", game.Texts());

        // The unpaid press is accepted but grants nothing, so no multiplier label appears.
        Assert.True(game.Press("ShopBuy"));
        Assert.Null(game.Find("MultiplierText"));
        Paid(() => Assert.True(game.Press("ShopBuy")));
        Assert.Equal("x2", game.Text("MultiplierText"));
        // Once the multiplier is owned, its buy button no longer takes presses.
        Assert.False(game.Press("ShopBuy"));

        long kitty = Catch(game);
        game.Press("CollectButton");
        game.Wait(2f);
        // Cash started at $0, so it equals twice the collected kitty; a kitty of 10 gives $20.
        Assert.Equal("$" + kitty * 2, game.Text("Cash"));

        // The purchase outlives a restart.
        Restart();
        // The purchase is read back from the save folder on the new boot.
        Assert.Equal("x2", m_game.Text("MultiplierText"));
    }

    [Fact]
    public void OfflineButtonsShowNoConnectionAndBuyNothing()
    {
        Game game = Start(true);
        // Offline, each button shows the no-connection popup instead of reaching the store, even
        // with purchases approved, so nothing can be granted.
        Host.InternetReachability = NetworkReachability.NotReachable;
        AppStore.ApprovePurchases = true;
        try
        {
            game.Press("ShopTabButton");
            game.Press("Settings");
            // Settings is opened as well, so NoAds and RestorePurchases can be pressed; OK and the
            // short wait close each popup before the next button.
            foreach (string button in new[] { "ShopBuy", "NoAds", "RestorePurchases" })
            {
                Assert.True(game.Press(button));
                Assert.Equal("No internet connection. Please try again later.", game.Text("NoConnectionText"));
                game.Press("NoConnectionOk");
                game.Wait(0.1f);
            }
        }
        finally
        {
            AppStore.ApprovePurchases = false;
            Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        Assert.Null(game.Find("NoConnectionText"));
        Assert.Null(game.Find("MultiplierText"));
        // Ads stay enabled, so NoAds was not granted.
        Assert.True(MonoSingleton<AdsManager>.Instance.GetAdsEnabled());
    }

    [Fact]
    public void PiggyBankSavesFromCatchesAndSpendsAndABoughtBankPaysOut()
    {
        Game game = Start(true);
        long kitty = Catch(game);
        Kitty.Instance.AddToCash(1000);
        Kitty.Instance.SpendAmount(500);
        game.Wait(5f);
        // Half the caught kitty plus 50 from the 1000 gained and 500 spent, with integer division:
        // a kitty of 11 gives 11 * 50 / 100 + 50 = 55.
        long savings = kitty * 50 / 100 + 50;
        Assert.Equal("$" + savings, game.Text("PiggyBankAmount"));

        Assert.True(game.Press("PiggyBank"));
        Assert.Equal("$" + savings, game.Text("PiggyBankPopupAmount"));
        Assert.Equal("Buy for $0.99", game.Text("PiggyBankPopupPrice"));
        Paid(() => Assert.True(game.Press("PiggyBankBuy")));
        game.Wait(2f);
        Assert.Null(game.Find("PiggyBankPopupAmount"));
        // The savings are paid on top of the 500 left after spending; savings of 55 give $555.
        Assert.Equal("$" + (500 + savings), game.Text("Cash"));
        game.Wait(5f);
        Assert.Equal("$0", game.Text("PiggyBankAmount"));
        // The savings are stored as a string and return to "0" after the payout.
        Assert.Equal("0", SaveDataManager.GetString("piggy_bank_money", ""));
    }

    [Fact]
    public void PiggyBankUnpaidOrClosedKeepsTheSavingsAndOpensByItsTimingRules()
    {
        // A server whose settings let the popup show at once after boot.
        string data = Path.Combine(m_folder, "server");
        // Copies every server data file into the test's folder with the popup's boot delay set to
        // 0, then restarts the server on the same port so m_server still reaches it.
        foreach (string file in Directory.GetFiles(GameServer.GameServerHost.DefaultDataFolder, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(data, Path.GetRelativePath(GameServer.GameServerHost.DefaultDataFolder, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.WriteAllText(copy, File.ReadAllText(file).Replace("\"time_since_boot_before_show\": 120000", "\"time_since_boot_before_show\": 0"));
        }
        GameServer.GameServerHost.Start(data, new Uri(m_server).Port);

        Game game = Start(true);
        Kitty.Instance.AddToPiggyBankKitty(30);
        game.Wait(6f);
        // Installed just now: no popup yet.
        Assert.Null(game.Find("PiggyBankPopupAmount"));
        game.Press("PiggyBank");
        // Unpaid, the buy press leaves the popup open with the savings unchanged.
        Assert.True(game.Press("PiggyBankBuy"));
        Assert.Equal("$30", game.Text("PiggyBankPopupAmount"));
        Assert.True(game.Press("PiggyBankClose"));
        Assert.Null(game.Find("PiggyBankPopupAmount"));
        Assert.Equal("$0", game.Text("Cash"));
        // Closing keeps the savings in the bank, and no cash is paid out.
        Assert.Equal("30", SaveDataManager.GetString("piggy_bank_money", ""));

        // Installed 11 minutes ago and never opened: shows on the first refresh.
        SaveDataManager.SetLong(UseStatsManager.INSTALL_TIME, Date.GetEpochTimeMills() - 11 * 60000);
        SaveDataManager.SetLong("opened_piggy_bank_timestamp", 0);
        game = Restart();
        game.Wait(6f);
        Assert.Equal("$30", game.Text("PiggyBankPopupAmount"));
        game.Press("PiggyBankClose");
        Assert.Null(game.Find("PiggyBankPopupAmount"));

        // Seen two hours ago but bought an hour ago: not again within a day of buying.
        SaveDataManager.SetLong("opened_piggy_bank_timestamp", Date.GetEpochTimeMills() - 2 * 3600000);
        SaveDataManager.SetLong("buy_piggy_bank_timestamp", Date.GetEpochTimeMills() - 3600000);
        game = Restart();
        game.Wait(6f);
        Assert.Null(game.Find("PiggyBankPopupAmount"));
    }

    [Fact]
    public void VipStaysHiddenWhileSubscriptionsAreOff()
    {
        // The tutorial hides the piggy bank; after it VIP stays hidden though the catalogue
        // offers the subscription.
        Game game = Start();
        // Before the tutorial is done the piggy bank is hidden; the second Start boots again with
        // the tutorial marked complete.
        Assert.Null(game.Find("PiggyBank"));
        game = Start(true);
        Assert.NotNull(IdleFishingProducts.GetProduct(Evrario.Market.Name.SUBSCRIPTION));
        Assert.NotNull(game.Find("PiggyBank"));
        Assert.Null(game.Find("SubscriptionButton"));
    }

    [Fact]
    public void MainScreenButtonsOpenTheirScreensAndNoAdsStopsAds()
    {
        Game game = Start(true);
        Assert.True(game.Press("Settings"));
        Assert.True(game.Press("Feedback"));
        Assert.Equal("Enjoying the game? Tell us what you think!", game.Text("RateQuestion"));
        Assert.True(game.Press("RateClose"));
        Assert.True(game.Press("CloseSettings"));
        Assert.Null(game.Find("SettingsPanel"));

        Assert.True(game.Press("Missions"));
        Assert.Equal("Busy Hands", game.Text("MissionTitle"));
        Assert.True(game.Press("MissionsClose"));

        // A minute of play passes before the ad checks below.
        game.Wait(61f);
        AdsManager ads = MonoSingleton<AdsManager>.Instance;
        // The unpaid press leaves the banner up and the interstitial still allowed.
        Assert.True(game.Press("NoAds"));
        Assert.True(AdNetwork.AdNetworkSdk.BannerVisible);
        Assert.True(ads.CanShowIntersitial("collect_kitty"));
        Paid(() => Assert.True(game.Press("NoAds")));
        Assert.False(AdNetwork.AdNetworkSdk.BannerVisible);
        Assert.False(ads.CanShowIntersitial("collect_kitty"));
    }

    [Fact]
    public void RestorePurchasesGrantsWhatTheStoreHoldsOnAFreshInstall()
    {
        Game game = Start(true);
        game.Press("Settings");
        Assert.True(game.Press("RestorePurchases"));
        Assert.Null(game.Find("MultiplierText"));
        game.Press("ShopTabButton");
        Paid(() => Assert.True(game.Press("ShopBuy")));
        // The shop's no-ads cell (the last) takes the banner away at once.
        Assert.True(AdNetwork.AdNetworkSdk.BannerVisible);
        // The last ShopBuy in the scene is the no-ads cell.
        Paid(() => Host.AllGameObjects.Last(go => go.name == "ShopBuy").GetComponent<Button>().onClick.Invoke());
        Assert.False(AdNetwork.AdNetworkSdk.BannerVisible);

        // A fresh install: the game is disposed and its save folder deleted, but AppStore is reset
        // only in the constructor, so the store still holds both purchases.
        m_game.Dispose();
        m_game = null;
        Directory.Delete(m_folder, true);
        game = Start(true);
        Assert.Null(game.Find("MultiplierText"));
        Assert.True(AdNetwork.AdNetworkSdk.BannerVisible);
        game.Press("Settings");
        Assert.True(game.Press("RestorePurchases"));
        // Restoring grants both held purchases: the multiplier label appears and the banner goes
        // away.
        Assert.Equal("x2", game.Text("MultiplierText"));
        Assert.False(AdNetwork.AdNetworkSdk.BannerVisible);
    }
}
