using System;
using System.Linq;
using Core.Utils;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Catching fish and the money it brings: taps, the kitty, the fishermen, while you were away and
/// how amounts are shown. At rod and bait level 0 a fish is worth $15 (150% of the $10 target) and
/// a tap catches about one time in ten.
/// </summary>
public class CatchingTests : GameTest
{
    private const string AWAY_KEY = "while_away_timestamp";

    [Fact]
    public void TappingTheSeaFlingsFishThatPayTheKittyAndThePiggyBank()
    {
        Game game = Start(tutorialDone: true);
        bool labelShown = false;
        for (int i = 0; i < 40; i++)
        {
            game.Press("Sea");
            labelShown |= game.Texts().Contains("MoneyEarnedAmount: +$15");
        }
        Assert.True(Camera.main.orthographicSize < 5f, "the camera zooms in while the player keeps tapping");
        game.Wait(2f);

        int kitty = Dollars(game.Text("KittyAmount"));
        Assert.True(labelShown && kitty > 0 && kitty % 15 == 0, "kitty " + kitty);
        // The piggy bank gets collectedMultiplier (50) percent of each fish, rounded down: $7.
        Assert.Equal((kitty / 15 * 7).ToString(), SaveDataManager.GetString("piggy_bank_money", "0"));
        Assert.Equal(40, SaveDataManager.GetInt("quest_progress", "tap_times_0_0"));
    }

    [Fact]
    public void TapsCountForTheMissionOnlyAfterTheTutorialAndDoubleValueDoublesTheCatch()
    {
        Game game = Start();
        game.Press("Sea");
        Assert.Equal(0, SaveDataManager.GetInt("quest_progress", "tap_times_0_0"));

        game = Start(tutorialDone: true);
        game.Press("BoostTabButton");
        PressIn(Find<BoostCell>(c => c.GetBoost().boostId == BoostId.DOUBLE_VALUE));
        bool labelShown = false;
        for (int i = 0; i < 40; i++)
        {
            game.Press("Sea");
            labelShown |= game.Texts().Contains("MoneyEarnedAmount: +$30");
        }
        game.Wait(2f);
        int kitty = Dollars(game.Text("KittyAmount"));
        Assert.True(labelShown && kitty > 0 && kitty % 30 == 0, "kitty " + kitty);
        // The piggy bank's share is taken from the fish before it is doubled.
        Assert.Equal((kitty / 30 * 7).ToString(), SaveDataManager.GetString("piggy_bank_money", "0"));
    }

    [Fact]
    public void CollectingTheKittyOffersAPopupMovesItToCashAndSurvivesARestart()
    {
        Game game = Start(tutorialDone: true);
        Assert.False(game.Press("CollectButton"));
        Kitty.Instance.AddToKitty(1000);
        Host.Advance(61f, 0.5f);
        Assert.True(game.Press("CollectButton"));
        Assert.Equal("$3.00<size=10.5>K</size>", game.Text("MoneyEarnedPopupTriple"));
        Assert.True(game.Press("MoneyEarnedTriple"));
        game.Wait(2f);
        Assert.Equal("$0", game.Text("KittyAmount"));
        Assert.Equal("$3.00<size=10.5>K</size>", game.Text("Cash"));
        FB.AppEvent sent = FB.LoggedEvents.Last(e => e.logEvent == "collect_kitty");
        Assert.Equal("1000", sent.parameters["bigint_amount"]);
        Assert.Equal(1, sent.parameters["offer_taken"]);

        // The button stays locked for collectButtonTimeout (2 s) after a collect.
        Kitty.Instance.AddToKitty(10);
        game.Wait(1f);
        Assert.False(game.Press("CollectButton"));
        Restart();
        Assert.Equal("$10", m_game.Text("KittyAmount"));
        Assert.Equal("$3.00<size=10.5>K</size>", m_game.Text("Cash"));
    }

    [Fact]
    public void CollectingOfflineTakesTheInterstitialPathWithNoPopup()
    {
        Game game = Start(tutorialDone: true);
        Host.InternetReachability = NetworkReachability.NotReachable;
        try
        {
            Kitty.Instance.AddToKitty(500);
            Host.Advance(61f, 0.5f);
            Assert.True(game.Press("CollectButton"));
            Assert.Null(game.Find("MoneyEarnedPopup(Clone)"));
            game.Wait(2f);
            Assert.Equal("$0", game.Text("KittyAmount"));
            Assert.Equal("$500", game.Text("Cash"));
        }
        finally
        {
            Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    [Fact]
    public void AFishermanFishesByHimselfAndDoubleSpeedShortensTheCycleAndRaisesThePay()
    {
        Game game = HireFisherman();
        // Level 1 at $1/s: a 3 s delay plus the 1 s pull and 0.1 s pays $4 each 4.1 s.
        game.Wait(10f);
        Assert.Equal("$8", game.Text("KittyAmount"));

        game.Press("BoostTabButton");
        PressIn(Find<BoostCell>(c => c.GetBoost().boostId == BoostId.DOUBLE_SPEED));
        bool labelShown = false;
        for (int i = 0; i < 30; i++)
        {
            game.Wait(0.25f);
            labelShown |= game.Texts().Contains("MoneyEarnedAmount: +$5");
        }
        // Then $2/s over a 1.5 s delay plus 1.1 s: $5 each 2.6 s.
        Assert.True(labelShown);
    }

    [Fact]
    public void WhileYouWereAwayOffersTheFishermensEarningsOnComingBack()
    {
        Game game = HireFisherman();
        IdleFishingGameSettingsManager.Instance.GetGameSettings().whileYouAreAwayTimes.minTime = 1000;
        // His first $4 is due at 4.1 s; a paused app gets no frames while 1.5 s of real time pass.
        game.Wait(3f);
        game.Background(true);
        game.Wait(1.5f);
        game.Background(false);
        Assert.Equal("$0", game.Text("KittyAmount"));
        Assert.Equal("$1", game.Text("WhileAwayAmount"));
        Assert.True(game.Press("WhileAwayCollect"));
        game.Wait(2f);
        Assert.Equal("$1", game.Text("Cash"));
    }

    [Fact]
    public void WhileYouWereAwayOnStartIsCappedAtMaxTimeAndNeedsMinTime()
    {
        HireFisherman();
        StartAwayFor(TimeSpan.FromHours(4));
        Assert.Equal("$10.8<size=10.5>K</size>", m_game.Text("WhileAwayAmount"));
        StartAwayFor(TimeSpan.FromSeconds(30));
        Assert.Null(m_game.Find("WhileAwayAmount"));
    }

    [Fact]
    public void AmountsShortenToSuffixesWithDecimalsWhenTheSettingSaysSo()
    {
        Game game = Start(tutorialDone: true);
        Kitty.Instance.AddToCash(1234567);
        game.Wait(2f);
        Assert.Equal("$1.23<size=10.5>M</size>", game.Text("Cash"));

        Kitty kitty = Kitty.Instance;
        Func<string, string> format = digits => kitty.GetStringAmount(new Core.BigInteger(digits), 40f, false);
        Assert.Equal("999", format("999"));
        Assert.Equal("12.3K", format("12345"));
        Assert.Equal("123K", format("123456"));
        Assert.Equal("1.00Q", format("1" + new string('0', 15)));
        Assert.Equal("1.00AA", format("1" + new string('0', 18)));
        Assert.Equal("1.00BE", format("1" + new string('0', 108)));

        IdleFishingGameSettingsManager.Instance.GetGameSettings().gameplaySettings.abShowDecimal = false;
        Evrario.Utils.EvrarioEvents.SendGameSettingsUpdatedEvent();
        Assert.Equal("1M", format("1234567"));
    }

    #region Helpers

    /// <summary>Starts after the tutorial and buys the first fisherman through his upgrade cell.</summary>
    private Game HireFisherman()
    {
        Game game = Start(tutorialDone: true);
        Kitty.Instance.AddToCash(50);
        game.Wait(1f);
        game.Press("UpgradesTabButton");
        PressIn(Find<UpgradeCell>(c => c.GetComponentsInChildren<Text>().Any(t => t.text == "Fisherman 1")));
        Assert.Equal(1, FishermenManager.Instance.GetNumFishermen());
        return game;
    }

    /// <summary>Quits, backdates the last frame played by the time away, and starts again.</summary>
    private void StartAwayFor(TimeSpan away)
    {
        // Set while in the background, so that the quit sends it to the cloud save too.
        m_game.Background(true);
        SaveDataManager.SetLong(AWAY_KEY, Date.GetEpochTimeMills() - (long)away.TotalMilliseconds);
        Start();
        m_game.Wait(0.5f);
    }

    private static T Find<T>(Func<T, bool> match) where T : Component
    {
        return Host.AllGameObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).First(c => c != null && match(c));
    }

    /// <summary>Presses the button inside a cell, as a finger would.</summary>
    private void PressIn(Component cell)
    {
        Button button = cell.GetComponentInChildren<Button>();
        Assert.True(button.interactable);
        button.onClick.Invoke();
        Host.RunFrame();
    }

    private static int Dollars(string text)
    {
        return int.Parse(text.Substring(1));
    }

    #endregion
}
