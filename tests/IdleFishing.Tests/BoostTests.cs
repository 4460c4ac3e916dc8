/*
 * Drives a started game through the boost tab, the flying seagull and balloon offers, and the
 * missions panel. Each test presses or taps named objects and advances game time, then checks
 * shown texts, saved values and logged analytics events. Texts reads every active object with a
 * given name, KittyGainOver measures how much the kitty grows over a wait, and Events lists only
 * the events logged since the test object was built. Disposal puts the network back online before
 * the inherited cleanup runs.
 */
using System;
using System.Linq;
using Core.Events;
using Core.Utils;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boosts, flying offers and missions, through the start's scene.</summary>
public class BoostTests : GameTest, IDisposable
{
    /// <summary>
    /// Taken when the test object is built, so Events skips whatever earlier tests logged into the
    /// shared FB.LoggedEvents list.
    /// </summary>
    private readonly int m_eventsBefore = FB.LoggedEvents.Count;

    void IDisposable.Dispose()
    {
        // Restored first because several tests switch to NotReachable; without this, a failing
        // assertion could leave later tests offline.
        Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Dispose();
    }

    [Fact]
    public void ABoostRunsOnItsBarIsExtendedAndComesBackWithTheTimeAwayTakenOff()
    {
        Game game = Start(true);
        Assert.True(game.Press("BoostTabButton"));
        // Six boost cells are listed, and each duration text is read in scene order, so reordering
        // the tab changes this array.
        Assert.Equal(new[] { "0:30", "5:00", "5:00", "0:00", "0:00", "0:00" }, Texts("BoostDuration"));

        Assert.True(game.Press("BoostActivate#1"));
        game.Wait(3f);
        Assert.Equal("0:26", game.Text("BoostTimeLeft"));
        // The kitty has grown while boost 1 ran.
        Assert.NotEqual("$0", game.Text("KittyAmount"));

        Assert.True(game.Press("BoostActivate#1"));
        // A second press on a running boost adds its 30 s to the same bar instead of opening
        // another one: there is one bar, and 0:26 plus 0:30 gives 0:56.
        Assert.Single(Texts("BoostTimeLeft"));
        Assert.Equal("0:56", game.Text("BoostTimeLeft"));

        game.Background(true);
        // Moving the suspend timestamp back by 20000 ms makes the pause count as 20 s away, and
        // that time comes off the bar on resuming: about 0:56 less 20 s leaves 0:35.
        SaveDataManager.SetLong("suspend_timestamp_power", SaveDataManager.GetLong("suspend_timestamp_power", 0) - 20000);
        game.Background(false);
        Assert.Equal("0:35", game.Text("BoostTimeLeft"));

        // Back within a second: the bar is rebuilt.
        game.Background(true);
        game.Background(false);
        Assert.NotNull(game.Text("BoostTimeLeft"));
    }

    [Fact]
    public void DoubleValueDoublesACatchAndTheOneOffBoostsPayTheirEarningTime()
    {
        Game game = Start(true);
        game.Press("BoostTabButton");
        // Boost 3 doubles a catch's value, so each $15 fish shows as +$30.
        Assert.True(game.Press("BoostActivate#3"));
        // Thirty taps, so that at least one fish is caught at the roughly one-in-ten catch chance
        // the NotEmpty check needs.
        for (int i = 0; i < 30; i++)
        {
            game.Press("Sea");
        }
        game.Wait(0.5f);
        Assert.NotEmpty(Texts("MoneyEarnedAmount"));
        Assert.All(Texts("MoneyEarnedAmount"), text => Assert.Equal("+$30", text));

        Kitty.Instance.AddToCash(1000);
        game.Press("UpgradesTabButton");
        // Upgrade 3 costs $50, so the added $1000 becomes $950.
        Assert.True(game.Press("UpgradeBuy#3"));
        game.Wait(0.5f);
        Assert.Equal("$950", game.Text("Cash"));
        game.Press("BoostTabButton");
        Assert.True(game.Press("BoostActivate#4"));
        game.Wait(3f);
        // Boosts 4, 5 and 6 each pay a lump sum into cash: $600, $1.80K and $3.60K, which with the
        // $950 make 950 + 600 + 1800 + 3600 = 6950, shown as $6.95K.
        Assert.Equal("+$600", game.Text("BoostMoney"));
        Assert.True(game.Press("BoostActivate#5"));
        game.Wait(13f);
        Assert.Equal("+$1.80<size=10.5>K</size>", game.Text("BoostMoney"));
        Assert.True(game.Press("BoostActivate#6"));
        game.Wait(4f);
        Assert.Equal("+$3.60<size=10.5>K</size>", game.Text("BoostMoney"));
        Assert.Equal("$6.95<size=10.5>K</size>", game.Text("Cash"));
        // The one-off boosts leave no timer bar, so at most the double value bar is still showing.
        Assert.Empty(Texts("BoostTimeLeft").Skip(1));
    }

    [Fact]
    public void DoubleSpeedDoublesTheFishermensPayAndABarWaitsOutAnAdAndOfflineShowsNoConnection()
    {
        Game game = Start(true);
        Kitty.Instance.AddToCash(1000);
        game.Press("UpgradesTabButton");
        game.Press("UpgradeBuy#3");
        game.Wait(5f);
        // The kitty's gain over 30 s at normal speed, after buying upgrade 3.
        long plain = KittyGainOver(30f);
        game.Press("BoostTabButton");
        Assert.True(game.Press("BoostActivate#2"));
        long doubled = KittyGainOver(30f);
        // Integer bounds of 1.7 to 2.3 times the plain gain: for example, a plain gain of 40
        // allows 68 to 92.
        Assert.InRange(doubled, plain * 17 / 10, plain * 23 / 10);

        string left = game.Text("BoostTimeLeft");
        // While an ad is showing the bar is frozen; once the ad has been shown it counts down
        // again.
        AdEvents.SendAdStartedShow();
        game.Wait(3f);
        Assert.Equal(left, game.Text("BoostTimeLeft"));
        AdEvents.SendAdShown("test");
        game.Wait(3f);
        Assert.NotEqual(left, game.Text("BoostTimeLeft"));

        Host.InternetReachability = NetworkReachability.NotReachable;
        // Offline the press is still handled, but it shows the no connection text and starts no
        // second bar; reachability is restored before the checks.
        Assert.True(game.Press("BoostActivate#1"));
        Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Equal("No internet connection. Please try again later.", game.Text("NoConnectionText"));
        Assert.Single(Texts("BoostTimeLeft"));
    }

    [Fact]
    public void AFlyingSeagullOpensTheOfferAndOkGivesDoubleSpeedForItsTime()
    {
        Game game = Start(true);
        game.Wait(61f);
        // After 61 s of play a seagull is flying and can be tapped.
        Assert.True(game.Tap("Seagull(Clone)"));
        Assert.Equal("Double speed for 120 seconds!", game.Text("OfferTitle"));
        Assert.True(game.Press("OfferOk"));
        Assert.Null(game.Text("OfferTitle"));
        Assert.Equal(2f, DoubleSpeed.GetSpeed());
        // Taking a flying bonus advances the flying_bonuses mission by one.
        Assert.Equal(1, SaveDataManager.GetInt("quest_progress", "flying_bonuses_0_0", 0));
        // Events sorts each event's parameters by key, so doubled_int comes before name.
        Assert.Equal(new[] { "timed_offer_shown name=DOUBLE_SPEED", "timed_offer_taken doubled_int=0 name=DOUBLE_SPEED" },
            Events("timed_offer_shown", "timed_offer_taken"));
        // Once the offer's 120 s have run, the speed is back to 1.
        Host.Advance(120f, 0.5f);
        Assert.Equal(1f, DoubleSpeed.GetSpeed());
    }

    [Fact]
    public void AnOfferWaitsForAdsToBeAllowedShowsTheHintOnItsThresholdAndTheBalloonPaysCash()
    {
        Start(true);
        // Saved before Restart, so that the new start reads this counter for the double speed
        // offer.
        SaveDataManager.SetInt("offer_tutorial_counter", "DOUBLE_SPEED", 2);
        Game game = Restart();
        Host.InternetReachability = NetworkReachability.NotReachable;
        // No seagull flies while offline; once back online, one appears within 5 s, together with
        // its hint.
        game.Wait(70f);
        Assert.Null(game.Find("Seagull(Clone)"));
        Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        game.Wait(5f);
        Assert.NotNull(game.Find("Seagull(Clone)"));
        Assert.NotNull(game.Find("LimitedOfferTutorial(Clone)"));
        // The offer and its hint leave together, 13 s later.
        game.Wait(13f);
        Assert.Null(game.Find("Seagull(Clone)"));
        Assert.Null(game.Find("LimitedOfferTutorial(Clone)"));

        // At most 600 one-second steps until a balloon appears, so the test fails at the next line
        // instead of looping if none comes.
        for (int i = 0; i < 600 && game.Find("Balloon(Clone)") == null; i++)
        {
            Host.Advance(1f, 0.1f);
        }
        // The balloon flies at its own speed, which it is given after it is made.
        game.Wait(0.1f);
        Assert.Equal(0.75f, game.Find("Balloon(Clone)").GetComponent<UI.UIAnimator>().GetAnimator().speed);
        Assert.True(game.Tap("Balloon(Clone)"));
        Assert.Equal("Get $1.50<size=10.5>K</size> right now!", game.Text("OfferTitle"));
        // The balloon offers $1.50K, and taking it doubled puts $3.00K into cash.
        Assert.True(game.Press("OfferDouble"));
        game.Wait(1f);
        Assert.Equal("$3.00<size=10.5>K</size>", game.Text("Cash"));
        Assert.NotEqual("$0", game.Text("KittyAmount"));
    }

    [Fact]
    public void AMissionCompletedByBoostsIsCollectedIntoTheKittyAndStartsOver()
    {
        Game game = Start(true);
        game.Press("BoostTabButton");
        for (int i = 0; i < 3; i++)
        {
            // Three activations of boost 4 complete the "Use 3 boosts" mission.
            Assert.True(game.Press("BoostActivate#4"));
        }
        Assert.True(game.Press("Missions"));
        Assert.Equal(new[] { "Tap the screen 100 times", "Use 3 boosts", "Tap 3 flying bonuses", "Watch 3 videos" }, Texts("MissionDescription"));
        // Collect is interactable only for the second and the fourth mission in this list.
        Assert.Equal(new[] { false, true, false, true }, Host.AllGameObjects.Where(go => go.name == "MissionCollect" && go.activeInHierarchy).Select(go => go.GetComponent<Button>().interactable));
        Assert.Equal("+$100", game.Text("MissionReward#2"));

        // Collecting pays the $100 reward into the kitty, resets the mission's saved progress to 0
        // and disables its button again.
        Assert.True(game.Press("MissionCollect#2"));
        Assert.Equal("$100", game.Text("KittyAmount"));
        Assert.Equal(0, SaveDataManager.GetInt("quest_progress", "boost_times_0_0", -1));
        Assert.False(game.Find("MissionCollect#2").GetComponent<Button>().interactable);
        Assert.Equal(new[] { "idle_fishing_mission_complete bigint_amount=100 mission_id=boost_times name=Power Up reward_type=coin" },
            Events("idle_fishing_mission_complete"));
    }

    private string[] Texts(string name)
    {
        // Only objects active in the hierarchy count, so cells of hidden panels are left out; the
        // order is the order of Host.AllGameObjects.
        return Host.AllGameObjects.Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<Text>().text).ToArray();
    }

    private long KittyGainOver(float seconds)
    {
        // The kitty text must be a $ followed by digits only; once it shows a suffix such as K,
        // long.Parse throws.
        long before = long.Parse(m_game.Text("KittyAmount").TrimStart('$'));
        m_game.Wait(seconds);
        return long.Parse(m_game.Text("KittyAmount").TrimStart('$')) - before;
    }

    private string[] Events(params string[] names)
    {
        // Each event becomes its name followed by " key=value" pairs in key order, and only events
        // logged after m_eventsBefore are included.
        return FB.LoggedEvents.Skip(m_eventsBefore).Where(e => names.Contains(e.logEvent))
            .Select(e => e.logEvent + string.Concat(e.parameters.OrderBy(p => p.Key).Select(p => " " + p.Key + "=" + p.Value))).ToArray();
    }
}
