/*
 * Drives the whale prestige upgrade through the UI of a started game: fishermen are bought by
 * pressing their upgrade cells, then the prestige tab's button and popup are pressed. Each test
 * starts past the tutorial, adds a large sum with AddToCash and presses SpecialOfferClose before
 * anything else. Logged analytics events are counted only from the index taken when the test
 * object is built, so events from earlier tests in the same process are ignored. One test covers
 * the unlock at five fishermen and the reset of the run; the other covers later levels bought with
 * cash.
 */
using System.Linq;
using Core.Utils;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrestigeTests : GameTest
{
    /// <summary>
    /// xUnit builds a new test object for each test, so this count is taken before that test's
    /// Start; Events skips this many entries.
    /// </summary>
    private readonly int m_eventsBefore = FB.LoggedEvents.Count;

    [Fact]
    public void TheWhaleUnlocksAtFiveFishermenAndItsPrestigeResetsTheRun()
    {
        Game game = Start(true);
        // A large balance, so every fisherman cell BuyFishermen presses is affordable; it asserts
        // that each buy button is interactable.
        Kitty.Instance.AddToCash(1000000);
        game.Press("SpecialOfferClose");
        // Four fishermen is one short of the five the whale needs, so the cell reads Locked and
        // its button cannot be pressed.
        BuyFishermen(4);
        Assert.True(game.Press("PrestigeTabButton"));
        Assert.Equal("Whale", game.Text("PrestigeButtonText"));
        Assert.Equal("Needs 5 fishermen", game.Text("PrestigeCost"));
        Assert.Equal("Locked", game.Text("PrestigeLevel"));
        Assert.False(game.Press("PrestigeButton"));

        game.Press("UpgradesTabButton");
        // Sent when the count reaches the need, not again above it.
        BuyFishermen(6);
        // Buying fishermen 5 and 6 crosses the need once; Assert.Single shows the event fired when
        // the fifth was bought and not again for the sixth.
        Assert.Single(Events("prestige_unlocked"));
        Assert.True(game.Press("PrestigeTabButton"));
        Assert.Equal("Unlock", game.Text("PrestigeLevel"));
        Assert.True(game.Find("PrestigeCell(Clone)").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PrestigeWiggle"));

        // No closes the popup and changes nothing.
        Assert.True(game.Press("PrestigeButton"));
        Assert.True(game.Press("PrestigeNo"));
        game.Wait(1f);
        Assert.Null(game.Find("PrestigePopup(Clone)"));
        Assert.Equal("Unlock", game.Text("PrestigeLevel"));
        // All six fishermen bought are still aboard after No, counted across every active boat.
        Assert.Equal(6, Boats().Sum(b => b.GetComponentsInChildren<Fisherman>().Length));

        Assert.True(game.Press("PrestigeButton"));
        Assert.True(game.Press("PrestigeYes"));
        game.Wait(1f);
        Assert.Null(game.Find("PrestigePopup(Clone)"));
        // Each answer logs one event, in order: 0 for the No above and 1 for this Yes.
        Assert.Equal(new object[] { 0, 1 }, Events("prestige_popup").Select(e => e.parameters["accepted_int"]));
        Assert.Equal("Level 2", game.Text("PrestigeLevel"));
        Assert.Equal("$0", game.Text("KittyAmount"));
        // The player level goes back to 1, whose level-up reward is the only cash left.
        Assert.Equal("$100", game.Text("Cash"));
        // The prestige removes every boat with its fishermen, and the whale is placed under
        // whaleParent.
        Assert.Empty(Boats());
        Assert.Equal("whaleParent", game.Find("whale(Clone)").transform.parent.name);
        game.Press("UpgradesTabButton");
        // Upgrade costs start over as well; $50 is a cost shown in the reset list.
        Assert.Contains("UpgradeCost: $50", game.Texts());

        // The whale fishes into the kitty.
        game.Wait(5f);
        Assert.NotEqual("$0", game.Text("KittyAmount"));

        // Restart boots on the same save folder, so the whale, the empty sea and both upgrade
        // levels must come from saved data.
        game = Restart();
        Assert.NotNull(game.Find("whale(Clone)"));
        Assert.Empty(Boats());
        Assert.Equal(1, SaveDataManager.GetInt("upgrade_level_", "PRESTIGE0", 0));
        Assert.Equal(0, SaveDataManager.GetInt("upgrade_level_", "FISHERMAN0", 0));
    }

    [Fact]
    public void LaterPrestigeLevelsCostCashAndThePlayerLevelStaysReset()
    {
        Game game = Start(true);
        Kitty.Instance.AddToCash(1000000);
        game.Press("SpecialOfferClose");
        BuyFishermen(6);
        // Buying six fishermen raised the player to level 2 before the prestige.
        Assert.Equal(2, SaveDataManager.GetInt("player_level", 1));
        game.Press("PrestigeTabButton");
        game.Press("PrestigeButton");
        game.Press("PrestigeYes");
        game.Wait(1f);

        // The reset level starts from no XP: one fisherman more keeps it at level 1.
        Assert.Equal(1, SaveDataManager.GetInt("player_level", 1));
        // Right after the reset this press fails; the cost is then added and a fisherman is
        // bought, which redraws the list.
        Assert.False(game.Press("PrestigeButton"));
        // Read before anything is bought, so the later check can subtract exactly this amount.
        Core.BigInteger cost = UpgradesManager.Instance.GetUpgradeCost(UpgradeId.PRESTIGE0);
        Kitty.Instance.AddToCash(cost);
        game.Press("UpgradesTabButton");
        BuyFishermen(1);
        Assert.Equal(1, SaveDataManager.GetInt("player_level", 1));

        // Level 2 of the whale is bought with cash (the list redraws on the fisherman's purchase).
        game.Press("PrestigeTabButton");
        Core.BigInteger cash = Kitty.Instance.GetCashAmount();
        Assert.True(game.Press("PrestigeButton"));
        Assert.Equal(2, UpgradesManager.Instance.GetLevel(UpgradeId.PRESTIGE0));
        // The press charges exactly the cost read above and nothing else.
        Assert.Equal(cash - cost, Kitty.Instance.GetCashAmount());
        Assert.Equal("Level 3", game.Text("PrestigeLevel"));
        // A second level does not spawn a second whale.
        Assert.Single(Host.AllGameObjects, go => go.name == "whale(Clone)");
        // A prestige bought with cash resets nothing: the one fisherman bought after the reset
        // stays.
        Assert.Equal(1, FishermenManager.Instance.GetNumFishermen());
    }

    /// <summary>Buys fishermen 1 to count that are not yet owned, through their upgrade cells.</summary>
    private void BuyFishermen(int count)
    {
        // Fisherman i is upgrade FISHERMAN0 + i - 1, so i = 1 maps to FISHERMAN0.
        for (int i = 1; i <= count; i++)
        {
            // Owned fishermen are skipped, so BuyFishermen(6) after BuyFishermen(4) buys only
            // fishermen 5 and 6.
            if (UpgradesManager.Instance.GetLevel(UpgradeId.FISHERMAN0 + i - 1) == 0)
            {
                // Only a visible label counts; First throws if no active cell reads "Fisherman i",
                // for example when another tab is open.
                GameObject name = Host.AllGameObjects.First(go => go.activeInHierarchy && go.name == "UpgradeName" && go.GetComponent<Text>().text == "Fisherman " + i);
                // The first button under the label's parent is taken as the cell's buy button.
                Button buy = name.transform.parent.GetComponentsInChildren<Button>().First();
                Assert.True(buy.interactable);
                buy.onClick.Invoke();
                // Gives the purchase time to take effect before the next cell is looked up.
                m_game.Wait(0.2f);
            }
        }
    }

    private static Boat[] Boats()
    {
        // Inactive boats are left out, so only the boats in play are returned.
        return Host.AllGameObjects.Select(go => go.GetComponent<Boat>()).Where(b => b != null && b.gameObject.activeInHierarchy).ToArray();
    }

    private FB.AppEvent[] Events(string name)
    {
        // Matches on event name and keeps the order the events were logged in.
        return FB.LoggedEvents.Skip(m_eventsBefore).Where(e => e.logEvent == name).ToArray();
    }
}
