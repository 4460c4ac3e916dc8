/*
 * Calls the framework's server, bank, product, A/B, attribution, analytics, save and utility code
 * directly on a started game, and checks the results through logged callbacks, balances and saved
 * values. Ok and Error turn server callbacks into entries of m_log in the order they arrive, and
 * Ok also keeps the last answer in m_answer so that Me can read the player from it. Most tests
 * wait to let requests answer and restart to check what outlives a new start; the server tests
 * stop the server or write its cloud storage over HTTP.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Core;
using Core.Analytics;
using Core.Audio;
using Core.GDPR;
using Core.Utils;
using Evrario;
using Evrario.Market;
using Facebook.Unity;
using LanneVik;
using SysaLia;
using UI;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The framework's calls as the game makes them: server calls, bank and inventory, the A/B group,
/// attribution, analytics, saving and the utilities.
/// </summary>
public class FrameworkTests : GameTest
{
    /// <summary>
    /// Names of the callbacks that fired, in the order they fired; tests compare the whole list.
    /// </summary>
    private List<string> m_log = new List<string>();
    /// <summary>
    /// The last success answer; Me and the tests read hits from it after a wait.
    /// </summary>
    private ResponseObjectHandler m_answer;

    private System.Action<ResponseObjectHandler> Ok(string name)
    {
        // The returned callback logs its name and keeps the handler, so the caller can read the
        // answer afterwards.
        return handler => { m_log.Add(name); m_answer = handler; };
    }

    private void Error(Hashtable error)
    {
        // A server error arrives as a table whose error entry holds the message, which is logged
        // as "error " followed by that message.
        m_log.Add("error " + ((Hashtable)error["error"])["message"]);
    }

    private Player Me()
    {
        // Asks for this device's player by its auth id, then waits 0.1 s of game time for the
        // answer; Error does not touch m_answer, so on failure the answer from an earlier call is
        // read.
        Users.GetUsers(new Users.UsersOptions(new[] { Server.Instance.AuthDetails.authPlayerId }), Error, Ok("users"));
        m_game.Wait(0.1f);
        return m_answer.GetHitFromIndex<Player>(0);
    }

    [Fact]
    public void ServerCallsReachTheServerAndCallBack()
    {
        Game game = Start();
        string id = Server.Instance.AuthDetails.authPlayerId;
        Assert.False(string.IsNullOrEmpty(id));
        Player player = Me();
        // A new device is a guest whose vendor id is the device's own.
        Assert.Equal(new[] { id, Player.GUEST_PLAYER, VendorId.get() }, new[] { player.objectID, player.playerType, player.vendorID });

        Users.UpdateUser(new Users.UpdateOptions(countryCode: "NO"), Error, Ok("update"));
        Users.FacebookAuthenticate(new Users.FBAuthOptions(id, "fb-1", "business", "code", "install", "nb-NO", "game", "edition", "1"), Error, Ok("facebook"));
        game.Wait(0.1f);
        player = m_answer.GetHitFromIndex<Player>(0);
        // The last answer, from the Facebook call, also holds the country set by the earlier
        // update.
        Assert.Equal(new object[] { id, "NO", "fb-1", true }, new object[] { player.objectID, player.country, player.facebookId, player.facebookConnected });

        // The game asked for the upgrades at loading, so the cached answer comes first.
        Upgrades.GetUpgrades(new BaseOptions { requestGroupId = "upgrades" }, null, Error, Ok("upgrades"), Ok("cached upgrades"));
        Users.GetUsers(new Users.UsersOptions(new[] { "nobody" }), Error, Ok("nobody"));
        game.Wait(0.1f);
        // Callbacks arrive in this order: the cached upgrades before the network answer, and the
        // unknown id last, as an error.
        Assert.Equal(new[] { "users", "update", "facebook", "cached upgrades", "upgrades", "error no player nobody" }, m_log);

        // Offline, a request answered before gets its cached answer only; any other fails.
        m_log.Clear();
        Host.InternetReachability = NetworkReachability.NotReachable;
        try
        {
            // This request has no requestGroupId, yet the cached upgrades still come back; the
            // update has no cached answer and fails with not_reachable.
            Upgrades.GetUpgrades(new BaseOptions(), null, Error, Ok("upgrades"), Ok("cached upgrades"));
            Users.UpdateUser(new Users.UpdateOptions(countryCode: "SE"), Error, Ok("update"));
            game.Wait(0.1f);
        }
        finally
        {
            // Restored in finally, so a failing call does not leave the rest of the test, or later
            // tests, offline.
            Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        Assert.Equal(new[] { "cached upgrades", "error not_reachable" }, m_log);

        Restart();
        // The player id and the Facebook link are kept across a restart.
        Assert.Equal(id, Server.Instance.AuthDetails.authPlayerId);
        Assert.Equal("fb-1", Me().facebookId);
    }

    [Fact]
    public void BankAndInventoryCountServerPendingAndClientPurchases()
    {
        Game game = Start();
        Product costs100 = new Product { costs = new[] { new Product.Cost { value = 100, relatedCode = "coin" } } };
        // A pending mutation counts at once, and only once after the server has accepted it.
        MutationHistoryManager.Instance.DoBankTransaction("coin", 100);
        Assert.Equal(100, BankManager.Instance.GetCurrencyBalance("coin"));
        game.Wait(0.2f);
        Assert.Equal(100, BankManager.Instance.GetCurrencyBalance("coin"));
        Assert.True(ProductManager.Instance.GetProduct("x2") != null && !ProductManager.Instance.HasPurchasedProduct("x2"));
        // Purchases are approved only while this is set, and it is turned off again in finally for
        // later steps and tests.
        AppStore.ApprovePurchases = true;
        try
        {
            ProductManager.Instance.BuyProduct("x2", null);
        }
        finally
        {
            AppStore.ApprovePurchases = false;
        }
        Assert.True(ProductManager.Instance.HasPurchasedProduct("x2"));
        game.Wait(0.2f);
        // A JSON true is read into the InventoryGroup's consumable flag.
        Assert.True(((InventoryGroup)ServerObjectBase.FromJson(JSON.JsonDecode("{\"consumable\":true}"), typeof(InventoryGroup))).consumable);

        // Another account does not own what this client recorded as bought for the last one.
        InventoryItemManager.Instance.AddProductSideEffectsToPlayerInventory(ProductManager.Instance.GetProduct("x4"));
        Assert.True(ProductManager.Instance.HasPurchasedProduct("x4"));
        // Swapping to another player drops the locally recorded x4.
        Evrario.Utils.EvrarioEvents.SendPlayerSwappedAccountEvent(new Player());
        Assert.False(ProductManager.Instance.HasPurchasedProduct("x4"));

        // After a restart the balance and the item come from the server alone.
        game = Restart();
        Assert.NotNull(BankManager.Instance);
        game.Wait(0.2f);
        // After the restart the 100 comes from the server, which is enough for costs100.
        Assert.Equal(100, BankManager.Instance.GetCurrencyBalance("coin"));
        Assert.True(BankManager.Instance.CanAffordProduct(costs100));
        Assert.True(ProductManager.Instance.HasPurchasedProduct("x2"));
        Assert.False(ProductManager.Instance.HasPurchasedProduct("x4"));
        // A debit of 130 against 100 leaves the reported balance at 0, not -30, and the product is
        // no longer affordable.
        MutationHistoryManager.Instance.DoBankTransaction("coin", -130);
        Assert.Equal(0, BankManager.Instance.GetCurrencyBalance("coin"));
        Assert.False(BankManager.Instance.CanAffordProduct(costs100));
    }

    /// <summary>
    /// A two-group test whose weights come from a static field, so a weight of 0 or 1 makes the
    /// pick certain, and the field keeps its value across Restart.
    /// </summary>
    private class WeightedAB : ClientAB
    {
        public static int s_weightA;

        protected override void SetGroups()
        {
            // The weights sum to 1: A gets s_weightA and B gets the rest.
            m_groups.Add(new Group("A", s_weightA));
            m_groups.Add(new Group("B", 1 - s_weightA));
        }

        public override string GetClientABTestName()
        {
            return "weighted";
        }
    }

    [Fact]
    public void NewPlayerGetsAnABGroupByWeightAndKeepsIt()
    {
        Start();
        WeightedAB.s_weightA = 0;
        // With a weight of 0 for A, a new player is placed in B.
        Assert.Equal("B", new GameObject("AB").AddComponent<WeightedAB>().GetCurrentGroupID());
        Restart();
        WeightedAB.s_weightA = 1;
        // After the restart A has all the weight, yet the kept group B is returned.
        Assert.Equal("B", new GameObject("AB").AddComponent<WeightedAB>().GetCurrentGroupID());

        // A kept group that no longer exists is picked anew.
        Restart();
        // The weight for A is still 1, so the unknown saved group is replaced by A.
        SaveDataManager.SetString("AB_GROUP", "retired");
        Assert.Equal("A", new GameObject("AB").AddComponent<WeightedAB>().GetCurrentGroupID());
    }

    [Fact]
    public void ConversionDataBecomesThePlayersAcquisition()
    {
        Game game = Start();
        // A repeated campaign and a second organic install are sent once.
        foreach (string status in new[] { "Non-organic", "Non-organic", "Organic", "Organic" })
        {
            // Each payload is passed in as AppsFlyer conversion data, with a 0.1 s wait for its
            // request.
            AppsFlyerTrackerCallbacks.Instance.didReceiveConversionData("{\"af_status\":\"" + status + "\",\"media_source\":\"ads\",\"campaign\":\"spring\"}");
            game.Wait(0.1f);
        }
        Player.Acquisition[] acquisitions = Me().acquisition;
        // The organic entry has an empty source and campaign, hence the two spaces, even though
        // its payload carried both.
        Assert.Equal(new[] { "Non-organic ads spring", "Organic  " }, acquisitions.Select(a => a.status + " " + a.source + " " + a.campaign));
        // The campaign hash is the lower-case MD5 of the campaign name.
        Assert.Equal("spring".CalculateMD5Hash().ToLowerInvariant(), acquisitions[0].campaignHash);
    }

    [Fact]
    public void AnalyticsEventsReachFacebookAndTenjin()
    {
        Game game = Start(tutorialDone: true);
        int logged = FB.LoggedEvents.Count;
        Assert.True(game.Press("Settings"));
        Assert.True(game.Press("Feedback"));
        EveryplayManager.Instance.SendUploadAnalyticEvent("share", 7);
        // Parameters can be null, as for leave_feedback, so an empty dictionary stands in before
        // they are sorted by key.
        Assert.Equal(new[] { "leave_feedback", "replay_moment_shared method=share video_id=7" },
            FB.LoggedEvents.Skip(logged).Select(e => e.logEvent + string.Concat((e.parameters ?? new System.Collections.Generic.Dictionary<string, object>()).OrderBy(p => p.Key).Select(p => " " + p.Key + "=" + p.Value))));

        // Tenjin connects once GDPR is answered, and at every later start.
        Assert.Null(game.Find("Tenjin"));
        // Answering GDPR creates the Tenjin object and connects it once.
        GDPRManager.Instance.SetAnswer(true);
        Assert.Equal(1, game.Find("Tenjin").GetComponent<BaseTenjin>().connectCount);
        game = Restart();
        // The restart builds a new Tenjin object, which also connects once.
        BaseTenjin tenjin = game.Find("Tenjin").GetComponent<BaseTenjin>();
        Assert.Equal(1, tenjin.connectCount);
        AppStore.ApprovePurchases = true;
        try
        {
            ProductManager.Instance.BuyProduct("x4", null);
        }
        finally
        {
            AppStore.ApprovePurchases = false;
        }
        // The purchase is reported to Tenjin once: product x4, in USD, quantity 1, at 3.99.
        Assert.Equal(new TenjinTransaction("x4", "USD", 1, 3.99, null, null, null), tenjin.transactions.Single());
    }

    [Fact]
    public void TheServerKeepsThePlayerTheBankAndTheCloudSaveAcrossItsStarts()
    {
        // The shared server is stopped and its address cleared before this test's first start.
        GameServer.GameServerHost.Stop();
        m_server = null;
        Start();
        MutationHistoryManager.Instance.DoBankTransaction("coin", 100);
        m_game.Wait(0.2f);
        // The game goes to the background before it is disposed, which lets it save, including to
        // the cloud.
        m_game.Background(true);
        m_game.Dispose();
        m_game = null;
        // A new server from its state file, and no cached answers on the device.
        System.IO.Directory.Delete(System.IO.Path.Combine(m_folder, "evrario_cache"), true);
        Start();
        Assert.NotNull(BankManager.Instance);
        m_game.Wait(0.2f);
        // The same player comes back from the new server, along with its bank balance and its
        // cloud storage.
        Assert.Equal(Server.Instance.AuthDetails.authPlayerId, Me().objectID);
        Assert.Equal(100, BankManager.Instance.GetCurrencyBalance("coin"));
        GameStorage storage = null;
        // Read straight from the storage server; the default bucket is there because the game
        // saved it.
        EvrarioServer.GameStorageServer.GetGameStorage(answer => storage = answer);
        m_game.Wait(0.1f);
        Assert.True(storage.data.ContainsKey("BUCKET_DEFAULT"));
    }

    [Fact]
    public void SavedValuesSurviveARestartAndTheCloudSaveIsMergedAtTheNextStart()
    {
        Start();
        string id = Server.Instance.AuthDetails.authPlayerId;
        // Both values are saved locally: a plain int, and the bank amount under the key suffix 0.
        SaveDataManager.SetInt("framework_count", 7);
        SaveDataManager.SetLong(BucketBank.BANK_CURRENCY_AMMOUNT, "0", 500);
        Restart();
        Assert.Equal(7, SaveDataManager.GetInt("framework_count"));
        Assert.Equal(500, SaveDataManager.GetLong(BucketBank.BANK_CURRENCY_AMMOUNT, "0"));

        // Another device saves to the cloud while this one is closed: the greater bank amount and the cloud buckets' values are taken.
        m_game.Dispose();
        m_game = null;
        // Written while no game is running, so the next Start merges it.
        SaveToCloud(id, "{\"BUCKET_BANK\":{\"bank_currency_ammount0\":900},\"BUCKET_DEFAULT\":{\"framework_count\":3},\"BUCKET_ADS\":{\"has_purchased_no_ads\":true}}");
        Start();
        // The bank takes the greater amount, 900 over the local 500; framework_count takes the
        // cloud's 3 over 7; has_purchased_no_ads still reads false.
        Assert.Equal(new object[] { 900L, 3, false }, new object[] { SaveDataManager.GetLong(BucketBank.BANK_CURRENCY_AMMOUNT, "0"),
            SaveDataManager.GetInt("framework_count"), SaveDataManager.GetBool(BucketAds.HAS_PURCHASED_NO_ADS) });
        m_game.Dispose();
        m_game = null;
        SaveToCloud(id, "{\"BUCKET_BANK\":{\"bank_currency_ammount0\":300}}");
        Start();
        // A lower cloud bank amount, 300, does not replace the local 900.
        Assert.Equal(900, SaveDataManager.GetLong(BucketBank.BANK_CURRENCY_AMMOUNT, "0"));
    }

    private void SaveToCloud(string playerId, string storedData)
    {
        using System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
        // The storage call's body holds the player's auth and the buckets to store, given as raw
        // JSON.
        string body = "{\"auth\":{\"player_id\":\"" + playerId + "\"},\"args\":{\"stored_data\":" + storedData + "}}";
        // Blocks on the PUT and throws if the server answers with an error status.
        client.PutAsync(m_server + "storage", new System.Net.Http.StringContent(body)).Result.EnsureSuccessStatusCode();
    }

    [Fact]
    public void Utilities()
    {
        Game game = Start();
        string text = "Fiskar på sjøen 🐟";
        // The output is Base64 of GZip data, whose fixed header bytes encode as H4sI; the round
        // trip keeps the Norwegian letters and the emoji.
        Assert.StartsWith("H4sI", Compression.CompressStringGZip(text));
        Assert.Equal(text, Compression.DecompressStringGZip(Compression.CompressStringGZip(text)));
        // The first day of 1970 gives 1000, and a date before the epoch gives 0.
        Assert.Equal(new[] { 1000L, 0L }, new[] { Date.GetTimeMills(1970, 1, 1), Date.GetTimeMills(1969, 12, 31) });
        // The seconds are read first, so they can lag the milliseconds' whole seconds by one but
        // never lead them.
        Assert.InRange(Date.GetEpochTimeSeconds() - Date.GetEpochTimeMills() / 1000, -1, 0);

        string vendorId = VendorId.get();
        // Thirty-two upper-case hex digits, and the same value after a restart.
        Assert.Matches("^[0-9A-F]{32}$", vendorId);
        game = Restart();
        Assert.Equal(vendorId, VendorId.get());

        // A 1242x2208 canvas on a 1080x1920 screen: a square at 90% height is kept on screen.
        Texture2D snapshot = null;
        SnapShot.TakeCanvasSnapshot(new Vector2(0.5f, 0.9f), texture => snapshot = texture);
        // The square is as wide as the screen, 1080. Centred at 0.9 x 1920 = 1728, its top would
        // reach 2268, so it is pushed down to end at 1920 and starts at y 840.
        Assert.Equal(new Rect(0, 840, 1080, 1080), snapshot.readRect);

        GameSettings.OnboardingLevelSkipSettings skip = (GameSettings.OnboardingLevelSkipSettings)ServerObjectBase.FromJson(JSON.JsonDecode(
            "{\"start_level_number\":1,\"finish_level_number\":10,\"skip_settings\":[{\"fail_count\":0,\"levels_to_skip\":3},{\"fail_count\":2,\"levels_to_skip\":1}]}"),
            typeof(GameSettings.OnboardingLevelSkipSettings));
        // Level 2 skips 3 levels with no fails, 1 with two fails and 0 with three; near the finish
        // level 10, level 8 skips 1 and level 10 skips none.
        Assert.Equal(new[] { 3, 1, 0, 1, 0 }, new[] { skip.GetLevelsToSkip(2, 0), skip.GetLevelsToSkip(2, 2), skip.GetLevelsToSkip(2, 3), skip.GetLevelsToSkip(8, 0), skip.GetLevelsToSkip(10, 0) });

        string country = null;
        System.Action<string> heard = code => country = code;
        // Subscribed only around the call, so the handler is not left on the static event.
        DeviceSettings.RecievedCountryCode += heard;
        DeviceSettingsManager.Instance._OnProductLocaleFetched("NO");
        DeviceSettings.RecievedCountryCode -= heard;
        Assert.Equal("NO", country);

        AudioClipGroup group = new AudioClipGroup();
        group.audioClips = new List<AudioClipReference> { new AudioClipReference(AudioClipGroup.SFX_CONFIRM, 0), new AudioClipReference(AudioClipGroup.SFX_NOT_NOW, 1) };
        // Index 2 wraps round to the first clip in the list, and an unknown name gives a clip
        // whose name is null rather than no clip.
        Assert.Equal(new[] { AudioClipGroup.SFX_NOT_NOW, AudioClipGroup.SFX_CONFIRM, AudioClipGroup.SFX_CONFIRM, null },
            new[] { group.GetClipAtIndex(1).name, group.GetClipAtIndex(2).name, group.GetClipFromName(AudioClipGroup.SFX_CONFIRM).name, group.GetClipFromName("none").name });
    }

    [Fact]
    public void SpinnerShowsAfterItsDelayUntilRequestsAreAnsweredAndThreadedTasksAreAwaited()
    {
        Game game = Start();
        LoadingSpinnerWidget spinner = new GameObject("Spinner").AddComponent<LoadingSpinnerWidget>();
        GameObject wheel = SceneBuilder.Make("Wheel", spinner.transform);
        SceneBuilder.Set(spinner, "m_spinner", wheel);
        // With two requests outstanding, the wheel is still hidden at 0.1 s and is shown by 0.3 s.
        spinner.RequestSent(2);
        game.Wait(0.1f);
        Assert.Null(game.Find("Wheel"));
        game.Wait(0.2f);
        Assert.NotNull(game.Find("Wheel"));
        // The first answer leaves one request open; the second returns true, and the spinner's
        // object is gone.
        Assert.False(spinner.RequestReceived());
        Assert.True(spinner.RequestReceived());
        Assert.Null(game.Find("Spinner"));

        int result = 0;
        // The task sleeps 50 ms on its own thread, and Awaited waits frame by frame until the task
        // has set result.
        Assert.True(Awaited(() => { System.Threading.Thread.Sleep(50); result = 42; }));
        Assert.Equal(42, result);
        // A task that throws ends the wait too, and its error is logged.
        Assert.True(Awaited(() => throw new System.InvalidOperationException("task")));
        Assert.IsType<System.InvalidOperationException>(Host.Exceptions.Single());
        m_game.Dispose();
        m_game = null;
    }

    private bool Awaited(System.Action task)
    {
        bool done = false;
        // The game's own class is internal to it.
        object wait = System.Activator.CreateInstance(typeof(Compression).Assembly.GetType("WaitForThreadedTask"), task, System.Threading.ThreadPriority.Normal);
        // Runs a coroutine that yields the wait and then sets done.
        CoroutineHelper.Instance.Run(Await((CustomYieldInstruction)wait, () => done = true));
        // At most 100 frames, each after 5 ms of real sleep and 0.01 s of game time, so a stuck
        // task makes Awaited return false instead of hanging.
        for (int frame = 0; frame < 100 && !done; frame++)
        {
            System.Threading.Thread.Sleep(5);
            m_game.Wait(0.01f);
        }
        return done;
    }

    private static IEnumerator Await(CustomYieldInstruction instruction, System.Action then)
    {
        // The coroutine resumes only when the instruction stops keeping it waiting.
        yield return instruction;
        then();
    }
}
