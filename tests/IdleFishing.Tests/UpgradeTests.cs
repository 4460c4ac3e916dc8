/*
 * Drives the booted game through upgrade buying, fishermen, player and XP levels, tabs and the
 * tutorial, checking cell texts, cash, saved values and logged events. Buying goes through Buy,
 * which finds the visible cell by title and invokes its button only if it is interactable, then
 * runs a frame so the UI catches up. StartWithSettings copies the server's default data, edits the
 * first game settings document and boots a fresh game against a new server, seeding Host with 1 so
 * runs repeat. Restart and Start keep the save in m_folder, which tests use to check what persists
 * and to preload levels through SaveDataManager.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Upgrades, fishermen, levels, the XP bar, tabs and the tutorial, through the start's scene.
/// </summary>
public class UpgradeTests : GameTest
{
    #region Helpers

    /// <summary>Boots with the tutorial done and cash in hand.</summary>
    private Game StartWithCash(int cash)
    {
        Game game = Start(true);
        Kitty.Instance.AddToCash(cash);
        // The gain opens the special offer, which holds back level-ups while it is open.
        game.Press("SpecialOfferClose");
        // The extra second lets the offer close and the game settle before the test starts buying.
        game.Wait(1f);
        return game;
    }

    /// <summary>Boots on a server of its own whose game settings change has altered.</summary>
    private Game StartWithSettings(Action<JsonObject> change)
    {
        // The copy lives in this test's own folder, so edits never touch the shared default data.
        string data = Path.Combine(m_folder, "server");
        Directory.CreateDirectory(data);
        foreach (string file in Directory.GetFiles(GameServer.GameServerHost.DefaultDataFolder))
        {
            File.Copy(file, Path.Combine(data, Path.GetFileName(file)), true);
        }
        string path = Path.Combine(data, "game_settings.json");
        JsonArray documents = JsonNode.Parse(File.ReadAllText(path)).AsArray();
        // Only the first document in the settings array is passed to change; its edits are written
        // back before the server starts.
        change(documents[0].AsObject());
        File.WriteAllText(path, documents.ToJsonString());
        string server = GameServer.GameServerHost.Start(data);
        // Disposes any running game first, and does nothing when none is running, so this works as
        // a first boot or a reboot.
        m_game?.Dispose();
        // Seeding before the game is built makes its random choices the same on every run.
        Host.Seed(1);
        m_game = new Game(m_folder, server);
        m_game.Wait(0.5f);
        return m_game;
    }

    private static T Child<T>(GameObject go, string name) where T : Component
    {
        // Includes inactive children; First throws when no child has that name, so a missing field
        // fails the test at once.
        return go.GetComponentsInChildren<T>(true).First(c => c.gameObject.name == name);
    }

    /// <summary>The visible upgrade cell with that title.</summary>
    private static GameObject Cell(string title)
    {
        // Only objects active in the hierarchy count, so cells on a hidden tab are never matched;
        // First throws when no such cell is visible.
        return Host.AllGameObjects.First(go => go.activeInHierarchy && go.GetComponent<UpgradeCell>() != null
            && Child<Text>(go, "UpgradeName").text == title);
    }

    private static string CellText(string title, string field)
    {
        return Child<Text>(Cell(title), field).text;
    }

    /// <summary>Presses a cell's buy button as a finger would: only if it is interactable.</summary>
    private static bool Buy(string title)
    {
        Button button = Child<Button>(Cell(title), "UpgradeBuy");
        if (!button.interactable)
        {
            return false;
        }
        button.onClick.Invoke();
        // Runs one frame so cell texts and cash reflect the purchase before the caller asserts.
        Host.RunFrame();
        return true;
    }

    private static int SavedLevel(UpgradeId id)
    {
        // Reads 0 when nothing is saved; the cell shows one more than this, so saved level 1 reads
        // Level 2.
        return SaveDataManager.GetInt("upgrade_level_", id.ToString(), 0);
    }

    private static bool Shows(string name)
    {
        return Host.AllGameObjects.Any(go => go.name == name && go.activeInHierarchy);
    }

    #endregion

    [Fact]
    public void BuysTheRodAndTheBait()
    {
        Game game = StartWithCash(1000);
        // Sixty seconds of play before the first purchase; the rod costs $1 at that point.
        game.Wait(60f);
        Assert.Equal("$1", CellText("Fishing Rod", "UpgradeCost"));
        Assert.Equal("Level 1", CellText("Fishing Rod", "UpgradeLevel"));

        Assert.True(Buy("Fishing Rod"));
        game.Wait(1f);
        // The rod costs $1, so 1000 becomes 999.
        Assert.Equal("$999", game.Text("Cash"));
        Assert.Equal("Level 2", CellText("Fishing Rod", "UpgradeLevel"));
        Assert.Equal("$48", CellText("Fishing Rod", "UpgradeCost"));
        Assert.Equal(1, SavedLevel(UpgradeId.ROD));
        Assert.True(UpgradesManager.Instance.GetRodBoostActive());
        // Buying the rod counts as one watched ad.
        Assert.Equal(1, SaveDataManager.GetInt(BucketAds.ADS_WATCHED, 0));

        Core.BigInteger perFish = UpgradesManager.Instance.GetTargetEarningsPerFish();
        Assert.True(Buy("Bait"));
        Assert.Equal("Bait 2 of 10", CellText("Bait", "UpgradeDescription"));
        Assert.True(UpgradesManager.Instance.GetTargetEarningsPerFish() > perFish);

        // The last bait level is charged at its own price.
        SaveDataManager.SetInt("upgrade_level_", UpgradeId.BAIT.ToString(), 8);
        StartWithCash(100000000).Press("UpgradesTabButton");
        Assert.True(Buy("Bait"));
        Core.BigInteger cash = Kitty.Instance.GetCashAmount();
        Assert.True(Buy("Bait"));
        // The cash spent on the last buy equals the price the manager reports for level 9.
        Assert.Equal(UpgradesManager.Instance.GetUpgradeCost(UpgradeId.BAIT, 9), cash - Kitty.Instance.GetCashAmount());
    }

    [Fact]
    public void BuyingTheRodRaisesTheCatchRateForTheBoostsDuration()
    {
        Game game = StartWithCash(1000);
        Assert.True(Buy("Fishing Rod"));
        // The boost starts with the next tap and fades out over boostDuration (2 s).
        Func<Core.BigInteger> kittyAfterTaps = () =>
        {
            for (int i = 0; i < 15; i++)
            {
                game.Press("Sea");
            }
            game.Wait(2.5f);
            // Waiting 2.5 s outlasts the 2 s boost, so each call returns the kitty after the boost
            // has ended.
            return Kitty.Instance.GetKittyAmount();
        };
        Core.BigInteger boosted = kittyAfterTaps();
        // The second round's gain is the kitty difference, since the first total is still counted
        // in it.
        Core.BigInteger plain = kittyAfterTaps() - boosted;
        // The boosted round must earn more than twice the plain round.
        Assert.True(boosted > plain * 2, boosted + " against " + plain);
    }

    [Fact]
    public void UnaffordableAndMaxedUpgradesCannotBeBought()
    {
        Game game = Start(true);
        game.Wait(0.5f);
        Assert.False(Buy("Bait"));
        int haptics = Handheld.VibrateCount;
        // Tapping an unaffordable cell gives one vibration and buys nothing.
        Cell("Bait").GetComponent<UpgradeCell>().OnCellTapped();
        Assert.Equal(haptics + 1, Handheld.VibrateCount);
        Assert.Equal(0, SavedLevel(UpgradeId.BAIT));

        // Saved level 30 is past the rod's last level, so after a restart its cost reads Max and
        // its button isn't interactable.
        SaveDataManager.SetInt("upgrade_level_", UpgradeId.ROD.ToString(), 30);
        Restart().Press("UpgradesTabButton");
        Assert.Equal("Max", CellText("Fishing Rod", "UpgradeCost"));
        Assert.False(Buy("Fishing Rod"));
    }

    [Fact]
    public void HiresAndLevelsAFishermanWhoKeepsHisBoat()
    {
        Game game = StartWithCash(1000);
        Assert.True(Buy("Fisherman 1"));
        game.Wait(10f);
        GameObject anchor = Host.AllGameObjects.First(go => go.name == "BoatAnchor1");
        Assert.Single(anchor.GetComponentsInChildren<Fisherman>());
        // The save records boat 1 under the key "0".
        Assert.Equal(1, SaveDataManager.GetInt("fisherman_boat", "0", -1));
        Assert.NotEqual("$0", game.Text("KittyAmount"));

        Core.BigInteger earnings = FishermenManager.Instance.GetTotalEarningsPerSecond();
        Assert.True(Buy("Fisherman 1"));
        // The second buy of the same fisherman takes him from Level 2 to Level 3.
        Assert.Equal("Level 3", CellText("Fisherman 1", "UpgradeLevel"));
        Assert.True(FishermenManager.Instance.GetTotalEarningsPerSecond() > earnings);

        // After a restart the fisherman is back on the same boat.
        Restart().Wait(1f);
        anchor = Host.AllGameObjects.First(go => go.name == "BoatAnchor1");
        Assert.Single(anchor.GetComponentsInChildren<Fisherman>());
        Assert.Equal(1, FishermenManager.Instance.GetNumFishermen());
    }

    [Fact]
    public void LevelsUpAfterEnoughUpgrades()
    {
        int events = Facebook.Unity.FB.LoggedEvents.Count;
        Game game = StartWithCash(100000);
        // Five unlocks give 100 XP, the level's whole span; the sixth buy passes it.
        foreach (string title in new[] { "Fishing Rod", "Bait", "Fisherman 1", "Fisherman 2", "Fisherman 3" })
        {
            Assert.True(Buy(title));
        }
        Assert.Equal("1", game.Text("Level"));
        // The expected cash is what will remain after paying for the rod, before the level-up
        // award.
        Core.BigInteger cash = Kitty.Instance.GetCashAmount() - UpgradesManager.Instance.GetUpgradeCost(UpgradeId.ROD);
        Assert.True(Buy("Fishing Rod"));
        game.Wait(2f);
        // cashToAwardAfterLevelUp is 100.
        Assert.Equal(cash + 100, Kitty.Instance.GetCashAmount());
        Assert.Equal("2", game.Text("Level"));
        Assert.Equal(2, SaveDataManager.GetInt("player_level", 1));
        Assert.Contains(Facebook.Unity.FB.LoggedEvents.Skip(events), e => e.logEvent == "level_reached");
    }

    [Fact]
    public void TheXPBarFillsAndCarriesLeftOverXP()
    {
        foreach (bool carry in new[] { true, false })
        {
            // Each pass boots a fresh server whose settings turn the XP system on and set carrying
            // of left-over XP to this pass's value.
            Game game = StartWithSettings(settings =>
            {
                settings["xp_system_settings"]["xp_system_on"] = true;
                settings["xp_system_settings"]["give_remaining_xp_after_level_up"] = carry;
            });
            Assert.Equal("0/100", game.Text("XPText"));
            // Adding 130 XP to a level that needs 100 fills the bar and levels up once.
            Core.XP.XPManager.Instance.AddXP(130);
            game.Wait(0.3f);
            // Checked mid-animation, the bar shows a two-digit value between 10 and 99 out of 100.
            Assert.Matches("^[1-9][0-9]/100$", game.Text("XPText"));
            game.Wait(3f);
            Assert.Equal("2", game.Text("RewardLevel"));
            Assert.True(game.Press("RewardClose"));
            game.Wait(3f);
            Assert.Null(game.Text("RewardLevel"));
            Assert.Equal("2", game.Text("XPLevel"));
            // With carrying on, 130 − 100 = 30 XP remains; with it off, the bar starts empty.
            Assert.Equal(carry ? 30 : 0, Core.XP.XPManager.Instance.GetXP());
            // Puts the saved level and XP back to their starting values, so the next pass starts
            // from level 1 with no XP.
            SaveDataManager.SetInt(Core.XP.BucketXP.LEVEL, 1);
            SaveDataManager.SetInt(Core.XP.BucketXP.EXPERIENCE, 0);
        }
    }

    [Fact]
    public void TabsShowTheirListWiggleAndFollowTheSettings()
    {
        // The second boot, the first after the tutorial, opens on the upgrades.
        Game game = StartWithCash(1000);
        Assert.True(Shows("UpgradesList"));
        Assert.True(game.Press("BoostTabButton"));
        Assert.True(Shows("BoostList"));
        Assert.False(Shows("UpgradesList"));
        Kitty.Instance.AddToCash(1000);
        game.Wait(1f);
        // Gaining cash while another tab is shown plays the attention animation on the upgrades
        // tab.
        Assert.True(Host.AllGameObjects.First(go => go.name == "UpgradesTab").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TabAttention"));

        // Later boots keep the scene's first tab.
        Restart();
        Assert.True(Shows("BoostList"));
        Assert.False(Shows("UpgradesList"));
        Assert.True(Shows("PrestigeTab"));

        // Boots on settings with the prestige tab disabled, so that tab is hidden.
        StartWithSettings(settings => settings["gameplay_settings"]["prestige_tab_enabled"] = false);
        Assert.False(Shows("PrestigeTab"));
    }

    [Fact]
    public void TheTutorialRunsOnceOnANewSave()
    {
        int events = Facebook.Unity.FB.LoggedEvents.Count;
        Game game = Start();
        // Tabs are locked until the tutorial ends.
        game.Press("BoostTabButton");
        // While the tutorial runs, pressing a tab shows no list and the piggy bank button is
        // hidden.
        Assert.False(Shows("BoostList"));
        Assert.False(Shows("PiggyBankButton"));
        for (int i = 0; i < 6; i++)
        {
            game.Press("Sea");
        }
        // Taps every half second until the collect step appears, stopping after 40 rounds, at most
        // 20 s of game time, so a stuck tutorial fails below instead of looping forever.
        for (int i = 0; i < 40 && game.Text("TutorialInstructions") != "Collect your earnings!"; i++)
        {
            game.Press("Sea");
            game.Wait(0.5f);
        }
        Assert.Equal("Collect your earnings!", game.Text("TutorialInstructions"));
        Assert.True(game.Press("CollectButton"));
        Assert.Equal("Buy an upgrade!", game.Text("TutorialInstructions"));
        Assert.True(Buy("Fishing Rod"));
        Assert.Equal("Great! Keep it going!", game.Text("TutorialInstructions"));
        // The first upgrade completes the tutorial; the flag is saved and a tutorial event is
        // logged.
        Assert.True(SaveDataManager.GetBool("ftue_completed"));
        Assert.Contains(Facebook.Unity.FB.LoggedEvents.Skip(events), e => e.logEvent == "tutorial_played");
        game.Wait(3f);
        // Three seconds later the instructions are gone and the piggy bank button shows.
        Assert.Null(game.Text("TutorialInstructions"));
        Assert.True(Shows("PiggyBankButton"));

        Restart();
        // With the completion flag saved, the next boot runs no tutorial.
        Assert.Null(m_game.Text("TutorialInstructions"));
    }
}
