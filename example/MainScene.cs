// The host's part: the main scene's objects and the prefabs and assets that the scripts load, as
// the Unity scene and asset files would hold them. Art is a blank placeholder; no game logic here.
using System.Collections.Generic;
using Core.Audio;
using Evrario;
using UI;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// Stands in for the main scene's scene and asset files: Build makes every object in code, and the
/// private helpers below make the prefabs and assets its fields point at. Fields are named by
/// strings in Set, so a field renamed in a script has to be renamed here as well.
/// </summary>
public static class MainScene
{
    #region Scene

    /// <summary>The main scene, which the game's loading step loads by name: built under an inactive root, its fields set, then started.</summary>
    public static void Build()
    {
        // The root stays inactive until the last step of Build, so the scripts under it start only
        // after all their references are filled in.
        GameObject root = Make("MainScene");
        root.SetActive(false);
        // Holds every template object; it is never activated, so the prefabs made under it stay
        // inert and only their copies or registered paths are used.
        Transform prefabs = Make("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        // First, so that it is the one instance when the UI's Awake asks for it.
        Make<Core.Utils.UseStatsManager>("UseStatsManager", root.transform);
        Camera camera = Make<Camera>("Main Camera", root.transform);
        // The controller sits on the camera object itself, next to the Camera component.
        camera.gameObject.AddComponent<CameraController>();

        Canvas canvas = Make<Canvas>("Canvas", root.transform);
        // The ScreenManager gets the very Canvas it is added to.
        Set(canvas.gameObject.AddComponent<ScreenManager>(), "m_canvas", canvas);
        Transform ui = canvas.transform;

        // The world: themes, the sea, the fish, the boats and the creatures.
        World world = Make<World>("World", root.transform);
        List<ThemeInfo> themes = new List<ThemeInfo>();
        // The same two theme ids appear in the inventory items below and in ThemeCells, so a theme
        // added here needs adding in all three places.
        foreach (string theme in new[] { "theme_default", "theme_night" })
        {
            // Each theme id is paired with a scenery template named after it, e.g. "theme_night"
            // with "Scenery_theme_night".
            themes.Add(new ThemeInfo { clientID = theme, prefab = Make("Scenery_" + theme, prefabs) });
        }
        Set(Make<ThemeManager>("ThemeManager", root.transform), "m_themes", themes);
        // Only the default theme is marked isDefault; the night theme relies on the field's
        // default.
        List<InventoryItemAccessor> themeItems = new List<InventoryItemAccessor>
        {
            new InventoryItemAccessor { clientID = "theme_default", category = "theme", isDefault = true, localisationKey = "Theme.Default" },
            new InventoryItemAccessor { clientID = "theme_night", category = "theme", localisationKey = "Theme.Night" },
        };
        Set(Make<InventoryItemThemeManager>("InventoryItemThemeManager", root.transform), "m_itemsList", themeItems);

        FishTypes fishTypes = Asset<FishTypes>("FishTypes");
        // Ten fish kinds, Fish0 to Fish9, each a sea body from SeaBody with its own sprite
        // renderer and rigidbody.
        fishTypes.fish = new SeaObjectFish[10];
        for (int i = 0; i < fishTypes.fish.Length; i++)
        {
            fishTypes.fish[i] = SeaBody<SeaObjectFish>("Fish" + i, prefabs);
        }
        Set(Make<FishManager>("FishManager", root.transform), "m_types", fishTypes);

        Gameplay gameplay = Make<Gameplay>("Gameplay", root.transform);
        // The spawn point is a child of the Gameplay object, so it moves with it.
        Set(gameplay, "m_playerFishSpawn", Make("PlayerFishSpawn", gameplay.transform).transform);
        Set(gameplay, "m_hook", SeaBody<SeaObject>("Hook", prefabs));
        // The rod boost curve starts at 1 at time 0 and falls to 0 at time 1.
        Set(gameplay, "m_rodBoostCurve", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f)));
        // A button over the whole sea area; a press on it reaches Gameplay.OnScreenPressed.
        Button("Sea", ui, gameplay, nameof(Gameplay.OnScreenPressed));

        FishermenManager fishermen = Make<FishermenManager>("FishermenManager", root.transform);
        // Five anchors, the same count as the five boat models that FishermenAssets makes.
        Transform[] boatParents = new Transform[5];
        for (int i = 0; i < boatParents.Length; i++)
        {
            boatParents[i] = Make("BoatAnchor" + i, world.transform).transform;
        }
        Set(fishermen, "m_boatParents", boatParents);
        Set(fishermen, "m_assetData", FishermenAssets(prefabs));
        foreach (string anchor in new[] { "m_whaleParent", "m_dolphinParent", "m_scubaParent", "m_sealParent", "m_mermaidParent" })
        {
            // Substring(2) drops the "m_" prefix, so the field m_whaleParent gets an anchor object
            // named "whaleParent" in the world.
            Set(fishermen, anchor, Make(anchor.Substring(2), world.transform).transform);
        }

        // The managers of the scene.
        UpgradeScriptable[] upgrades = Upgrades();
        // The same asset instances are later split between the upgrade and prestige lists, so all
        // three share one object per upgrade.
        Set(Make<UpgradesManager>("UpgradesManager", root.transform), "m_scriptableUpgrades", upgrades);
        // These two managers get no fields set here; they are only made part of the scene.
        Make<Core.Ads.AdsManager>("AdsManager", root.transform);
        Make<Core.Analytics.TenjinSetup>("TenjinSetup", root.transform);

        // The main screen: kitty, cash, level, buttons.
        Transform hud = Make("HUD", ui).transform;
        Kitty kitty = Make<Kitty>("Kitty", hud);
        // The collect button calls back into Kitty, which also holds the button itself through
        // m_collectButton.
        Button collect = Button("CollectButton", hud, kitty, nameof(Kitty.OnCollectKittyPressed));
        // The scene holds it locked; Kitty unlocks it once there is something to collect.
        collect.interactable = false;
        Set(kitty, "m_collectButton", collect);
        Set(kitty, "m_kittyAmountUI", Label("KittyAmount", hud));
        Set(kitty, "m_cashUI", Label("Cash", hud));
        Set(kitty, "m_cashUIKittyAmount", Label("CashAdded", hud));
        // The badge object and its text are both handed to Kitty, the text living inside the
        // badge.
        GameObject multiplierBadge = Make("MultiplierBadge", hud);
        Set(kitty, "m_multiplierText", Label("MultiplierText", multiplierBadge.transform));
        Set(kitty, "m_multiplierBadge", multiplierBadge);
        Set(kitty, "m_cashUIKittyAnimator", Animator("CashAnimator", hud));
        Set(kitty, "m_container", hud);
        // The collect button's animator goes on the button's own object.
        Set(kitty, "m_collectButtonAnim", collect.gameObject.AddComponent<UIAnimator>());

        LevelManager level = Make<LevelManager>("LevelManager", hud);
        Set(level, "m_numberUI", Label("Level", hud));
        Set(level, "m_fill", Make<Image>("LevelFill", hud));
        // The level-up clip plays on the level badge itself, whose event shows the new number.
        Set(level, "m_levelUpAnim", level.gameObject.AddComponent<UIAnimator>());
        // Maps the clip name to the method that the clip's animation event calls, so the level
        // number changes at that point of the clip.
        Host.ClipEvents["LvlUpNormal"] = nameof(LevelManager.LevelAnimEvent);

        PiggyBankButton piggyBank = Make<PiggyBankButton>("PiggyBankButton", hud);
        Set(piggyBank, "m_text", Label("PiggyBankAmount", piggyBank.transform));
        // The button is a child of the piggy bank object and calls its OnPressed.
        Button("PiggyBank", piggyBank.transform, piggyBank, nameof(PiggyBankButton.OnPressed));

        GameScreen gameScreen = Make<GameScreen>("GameScreen", ui);
        Set(gameScreen, "m_uiAnimator", gameScreen.gameObject.AddComponent<UIAnimator>());
        // The settings panel lives under GameScreen and is passed to it so that the screen can
        // show and hide it.
        GameObject settingsPanel = Make("SettingsPanel", gameScreen.transform);
        Set(gameScreen, "m_settings", settingsPanel);
        Button("Settings", hud, gameScreen, nameof(GameScreen.OnSettingsPressed));
        Button("CloseSettings", settingsPanel.transform, gameScreen, nameof(GameScreen.OnCloseSettingsPressed));
        Button("RestorePurchases", settingsPanel.transform, gameScreen, nameof(GameScreen.OnRestorePurchasesPressed));
        Button("Feedback", settingsPanel.transform, gameScreen, nameof(GameScreen.OnFeedbackPressed));
        Button("NoAds", hud, gameScreen, nameof(GameScreen.OnNoAdsPressed));
        Button("Missions", hud, gameScreen, nameof(GameScreen.OnMissionsPressed));
        // Adds the theme cells and their panel component to the settings panel while it is still
        // active.
        ThemeCells(settingsPanel.transform, prefabs);
        // Hidden only after its contents are made; GameScreen opens it through OnSettingsPressed.
        settingsPanel.SetActive(false);

        // The tutorial hides the holder, while the button shows or hides itself inside it.
        GameObject vipHolder = Make("VIPHolder", hud);
        // The subscription button is a child of the holder, so hiding the holder hides the button
        // whatever its own state.
        SubscriptionButton vip = Make<SubscriptionButton>("SubscriptionButton", vipHolder.transform);
        Button("VIP", vip.transform, vip, nameof(SubscriptionButton.OnSubscriptionsPressed));

        GameObject crossPromo = Make("CrossPromotionAmbient", hud);
        GameObject adView = Make("CrossPromotionAd", crossPromo.transform);
        // Both cross-promotion components sit on one object; the ad view is its child and carries
        // the button that reaches CrossPromotionAmbient.PressedButton.
        Set(crossPromo.AddComponent<CrossPromotion>(), "m_adView", adView);
        CrossPromotionAmbient ambient = crossPromo.AddComponent<CrossPromotionAmbient>();
        Set(gameScreen, "m_crossPromotionAmbient", ambient);
        Button("CrossPromotionAdButton", adView.transform, ambient, nameof(CrossPromotionAmbient.PressedButton));

        XPBarScreen xpScreen = Make<XPBarScreen>("XPBarScreen", ui);
        // The XP bar is a template under the prefabs, not part of the canvas; the XPBarScreen gets
        // it as a reference.
        Set(xpScreen, "m_XPBar", XPBarPrefab(prefabs));

        // The tabs and their lists.
        TabController tabs = Make<TabController>("Tabs", ui);
        // One scroll rect holds all four lists; which list shows decides what it scrolls.
        ScrollRect fishingScroll = Make<ScrollRect>("FishingScrollRect", tabs.transform);
        TabButtonController[] tabButtons = new TabButtonController[4];
        RectTransform[] lists = new RectTransform[4];
        // The lists are read back by TAB_BOOST, TAB_UPGRADES, TAB_PRESTIGE and TAB_SHOP, so this
        // order has to match the values of those constants.
        string[] tabNames = { "BoostTab", "UpgradesTab", "PrestigeTab", "ShopTab" };
        for (int i = 0; i < tabButtons.Length; i++)
        {
            // A copy per pass: a lambda that took i itself would see the loop's final value, 4, on
            // every tab.
            int tab = i;
            TabButtonController tabButton = Make<TabButtonController>(tabNames[i], tabs.transform);
            Button button = Button(tabNames[i] + "Button", tabButton.transform);
            button.onClick.AddListener(() => tabs.SetTab(tab));
            Set(tabButton, "m_button", button);
            // The label text is the tab name without "Tab", e.g. "BoostTab" shows "Boost".
            Set(tabButton, "m_text", Label(tabNames[i] + "Label", tabButton.transform, tabNames[i].Replace("Tab", "")));
            // The list object is named the same way, e.g. "BoostTab" gives "BoostList", under the
            // shared scroll rect.
            lists[i] = (RectTransform)Make(tabNames[i].Replace("Tab", "List"), fishingScroll.transform).transform;
            Set(tabButton, "m_content", lists[i].gameObject);
            Set(tabButton, "m_tabAnimator", tabButton.gameObject.AddComponent<UIAnimator>());
            // The scene opens on the controller's first tab (m_tab 0): only its list shows.
            lists[i].gameObject.SetActive(i == TabController.TAB_BOOST);
            tabButtons[i] = tabButton;
        }
        Set(tabs, "m_tabs", tabButtons);
        // The prestige tab is given once more on its own, next to the full array.
        Set(tabs, "m_prestigeTab", tabButtons[TabController.TAB_PRESTIGE]);

        // Each scroll view lives under its tab's button object and fills that tab's list with
        // cells cloned from its template.
        BoostScrollView boostView = Make<BoostScrollView>("BoostScrollView", tabButtons[TabController.TAB_BOOST].transform);
        Set(boostView, "m_upgrades", Boosts());
        Set(boostView, "m_cellPrefab", BoostCellPrefab(prefabs));
        Set(boostView, "m_content", lists[TabController.TAB_BOOST]);
        // The boost bars go on the HUD, outside the tab list, so running boosts show whatever tab
        // is open.
        Set(boostView, "m_boostBars", (RectTransform)Make("BoostBars", hud).transform);
        Set(boostView, "m_barPrefab", BoostBarPrefab(prefabs));

        UpgradeScrollView upgradeView = Make<UpgradeScrollView>("UpgradeScrollView", tabButtons[TabController.TAB_UPGRADES].transform);
        // Every upgrade that is not of PRESTIGE type goes to the upgrades tab, in UpgradeId order.
        Set(upgradeView, "m_upgrades", new List<UpgradeScriptable>(System.Array.FindAll(upgrades, u => u.type != GroupType.PRESTIGE)));
        Set(upgradeView, "m_cellPrefab", UpgradeCellPrefab(prefabs));
        Set(upgradeView, "m_content", lists[TabController.TAB_UPGRADES]);

        PrestigeScrollView prestigeView = Make<PrestigeScrollView>("PrestigeScrollView", tabButtons[TabController.TAB_PRESTIGE].transform);
        // Only PRESTIGE upgrades, which Upgrades assigns from PRESTIGE0 on, go to the prestige
        // tab.
        Set(prestigeView, "m_prestiges", new List<UpgradeScriptable>(System.Array.FindAll(upgrades, u => u.type == GroupType.PRESTIGE)));
        Set(prestigeView, "m_cellPrefab", PrestigeCellPrefab(prefabs));
        Set(prestigeView, "m_content", lists[TabController.TAB_PRESTIGE]);

        ShopScrollView shopView = Make<ShopScrollView>("ShopScrollView", tabButtons[TabController.TAB_SHOP].transform);
        Set(shopView, "m_shopItems", ShopItems());
        Set(shopView, "m_cellPrefab", ShopCellPrefab(prefabs));
        Set(shopView, "m_content", lists[TabController.TAB_SHOP]);

        // The tutorial.
        FTUE ftue = Make<FTUE>("FTUE", ui);
        Set(ftue, "m_instructions", Label("TutorialInstructions", ftue.transform));
        Set(ftue, "m_topBand", Make("TopBand", ftue.transform));
        Set(ftue, "m_bottomBand", Make("BottomBand", ftue.transform));
        // The tutorial can hide the piggy bank and the VIP holder; the holder, not the button, is
        // what it hides.
        Set(ftue, "m_hideObjects", new[] { piggyBank.gameObject, vipHolder });
        // The tutorial shares the same collect button, scroll rect and tab controller that the HUD
        // and tabs use.
        Set(ftue, "m_collectButton", collect);
        Set(ftue, "m_fishingScrollRect", fishingScroll);
        Set(ftue, "m_handOnTheSeaGroup", Make("HandOnTheSea", ftue.transform));
        Set(ftue, "m_pressCollectGroup", Make("HandOnCollect", ftue.transform));
        Set(ftue, "m_pressFishingGroup", Make("HandOnTab", ftue.transform));
        Set(ftue, "m_pressUpgradeGroup", Make("HandOnUpgrade", ftue.transform));
        Set(ftue, "m_tabController", tabs);

        // The flying offers and the boosts.
        Set(Make<LimitedOffer>("LimitedOffer", ui), "m_offerObjects", new[] { FlyingOffer("Seagull", prefabs), FlyingOffer("Balloon", prefabs) });
        Transform boosts = Make("Boosts", ui).transform;
        // One label for money feedback, shared by all boosts below.
        Text boostFeedback = Label("BoostMoney", boosts);
        Set(Make<AutoTap>("AutoTap", boosts), "m_gameplay", gameplay);
        Make<DoubleSpeed>("DoubleSpeed", boosts);
        Make<DoubleValue>("DoubleValue", boosts);
        Set(Make<Grenade>("Grenade", boosts), "m_grenadePrefab", Animator("GrenadeExplosion", prefabs));
        Set(Make<Trawler>("Trawler", boosts), "m_trawlerPrefab", Animator("TrawlerBoat", prefabs));
        Set(Make<Nuke>("Nuke", boosts), "m_nuke", Animator("NukeExplosion", prefabs));
        // Runs after every boost is made; includeInactive true also reaches boosts on inactive
        // objects, and a boost made after this loop would miss its feedback label.
        foreach (BaseBoost boost in boosts.GetComponentsInChildren<BaseBoost>(true))
        {
            Set(boost, "m_moneyFeedback", boostFeedback);
        }

        // The debug menu gets a toggle image and a text label as its panel.
        EllavioDebugMenu debugMenu = Make<EllavioDebugMenu>("EllavioDebugMenu", ui);
        Set(debugMenu, "m_panelToggle", Make<Image>("DebugPanelToggle", debugMenu.transform));
        Set(debugMenu, "m_panelText", Label("DebugPanelText", debugMenu.transform));

        // Registered before the root is activated, so each path a script loads from its start
        // already has its prefab.
        RegisterResources(prefabs);
        root.SetActive(true);
    }

    #endregion

    #region Assets

    /// <summary>
    /// Gives a sea object a sprite renderer and a 2D rigidbody, and points its m_body at that
    /// rigidbody; Set hands back the component, typed as T.
    /// </summary>
    private static T SeaBody<T>(string name, Transform prefabs) where T : SeaObject
    {
        GameObject go = Make(name, prefabs);
        go.AddComponent<SpriteRenderer>();
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        return Set(go.AddComponent<T>(), "m_body", body);
    }

    private static UpgradeScriptable[] Upgrades()
    {
        // One asset per UpgradeId from 0 up to NUM_OF - 1, so upgrades[(int)id] is always the
        // asset of id.
        UpgradeScriptable[] upgrades = new UpgradeScriptable[(int)UpgradeId.NUM_OF];
        for (int i = 0; i < upgrades.Length; i++)
        {
            UpgradeId id = (UpgradeId)i;
            // The asset takes the enum name, e.g. BAIT gives an asset "BAIT" and nameKey
            // "UPGRADE_BAIT".
            upgrades[i] = Asset<UpgradeScriptable>(id.ToString());
            upgrades[i].upgradeId = id;
            // The group follows the enum order: ids up to and including BAIT are FISHING, ids from
            // PRESTIGE0 on are PRESTIGE, and every id between them is FISHERMAN; reordering
            // UpgradeId moves upgrades between tabs.
            upgrades[i].type = id <= UpgradeId.BAIT ? GroupType.FISHING : id >= UpgradeId.PRESTIGE0 ? GroupType.PRESTIGE : GroupType.FISHERMAN;
            upgrades[i].nameKey = "UPGRADE_" + id;
        }
        return upgrades;
    }

    private static List<BoostScriptable> Boosts()
    {
        List<BoostScriptable> boosts = new List<BoostScriptable>();
        // Walks BoostId from 0 to NUM_OF - 1, one asset per value, in enum order.
        for (BoostId id = 0; id < BoostId.NUM_OF; id++)
        {
            BoostScriptable boost = Asset<BoostScriptable>(id.ToString());
            boost.boostId = id;
            // A blank sprite, so every boost has a bar image to show.
            boost.boostBarSprite = new Sprite();
            boosts.Add(boost);
        }
        return boosts;
    }

    private static List<ShopScriptable> ShopItems()
    {
        List<ShopScriptable> items = new List<ShopScriptable>();
        // Four products: the three cash multipliers and the no-ads purchase.
        string[] products = { IdleFishingProducts.GetMultiplierX2(), IdleFishingProducts.GetMultiplierX4(), IdleFishingProducts.GetMultiplierX8(), Evrario.Market.Name.NO_ADS };
        for (int i = 0; i < products.Length; i++)
        {
            // An id "X" gives an asset "Shop_X" and nameKey "Shop.X".
            ShopScriptable item = Asset<ShopScriptable>("Shop_" + products[i]);
            item.productID = products[i];
            item.nameKey = "Shop." + products[i];
            // The shop order follows this array, 0 to 3.
            item.order = i;
            items.Add(item);
        }
        return items;
    }

    private static FishermenAssetData FishermenAssets(Transform prefabs)
    {
        FishermenAssetData data = Asset<FishermenAssetData>("FishermenAssetData");
        // Four fisherman models and four avatars, filled in index by index so model k and avatar k
        // match.
        data.fishermanModels = new Fisherman[4];
        data.fishermanAvatars = new Sprite[4];
        for (int i = 0; i < data.fishermanModels.Length; i++)
        {
            data.fishermanModels[i] = Make<Fisherman>("Fisherman" + i, prefabs);
            data.fishermanModels[i].gameObject.AddComponent<UIAnimator>();
            data.fishermanAvatars[i] = new Sprite();
        }
        data.boatsModels = new Boat[5];
        // Boat N carries N stations: crew 3 makes "Boat3" with Station0 to Station2 and stores it
        // at boatsModels[2].
        for (int crew = 1; crew <= data.boatsModels.Length; crew++)
        {
            Boat boat = Make<Boat>("Boat" + crew, prefabs);
            FishingStation[] stations = new FishingStation[crew];
            for (int i = 0; i < crew; i++)
            {
                stations[i] = Station("Station" + i, boat.transform);
            }
            Set(boat, "m_stations", stations);
            Set(boat, "m_animator", boat.gameObject.AddComponent<UIAnimator>());
            data.boatsModels[crew - 1] = boat;
        }
        // A creature is its own station: it fishes into a container of its own, of its station type.
        string[] creatures = { "whale", "dolphin", "mermaid", "scuba", "seaLion" };
        // Parallel to the creature names: entry k of both arrays describes the same creature.
        FishingStation.TYPE[] creatureTypes = { FishingStation.TYPE.WHALE, FishingStation.TYPE.DOLPHIN, FishingStation.TYPE.MERMAID, FishingStation.TYPE.SCUBA, FishingStation.TYPE.SEALION };
        for (int i = 0; i < creatures.Length; i++)
        {
            string creature = creatures[i];
            // The creature's model is also its station, with its fish container as a child of the
            // model.
            GameObject model = Make(creature, prefabs);
            model.AddComponent<UIAnimator>();
            FishingStation station = model.AddComponent<FishingStation>();
            Set(station, "m_type", creatureTypes[i]);
            // This field name has no "m_" prefix, unlike the station's other fields, and has to
            // match as written.
            Set(station, "fishContainer", Make("FishContainer", model.transform).transform);
            Set(station, "m_childFish", new Renderer[0]);
            // The data asset is given one field per creature and one icon field, e.g. "whale" and
            // "whaleIcon".
            Set(data, creature, model.AddComponent<PrestigeFisherman>());
            Set(data, creature + "Icon", new Sprite());
        }
        return data;
    }

    /// <summary>
    /// Makes a child object under the parent and turns it into a fishing station.
    /// </summary>
    private static FishingStation Station(string name, Transform parent)
    {
        return Station(Make(name, parent));
    }

    /// <summary>
    /// A boat's station: an animator, a fisherman container child and an empty child-fish array;
    /// its type is left at its default.
    /// </summary>
    private static FishingStation Station(GameObject go)
    {
        go.AddComponent<UIAnimator>();
        FishingStation station = go.AddComponent<FishingStation>();
        Set(station, "m_fishermanContainer", Make("FishermanContainer", go.transform).transform);
        Set(station, "m_childFish", new Renderer[0]);
        return station;
    }

    private static FlyingSpecialOffer FlyingOffer(string name, Transform prefabs)
    {
        GameObject go = Make(name, prefabs);
        go.AddComponent<UIAnimator>();
        // One audio reference named after the offer serves both the tap and the reveal sound.
        AudioClipReference sound = new AudioClipReference { audioClip = new AudioClip(), name = name };
        FlyingSpecialOffer offer = go.AddComponent<FlyingSpecialOffer>();
        Set(offer, "m_tappedAudio", sound);
        Set(offer, "m_revealAudio", sound);
        return offer;
    }

    private static XPBar XPBarPrefab(Transform prefabs)
    {
        // Builds the XP bar with its own texts, animators, particle burst and audio source.
        XPBar bar = Make<XPBar>("XPBar", prefabs);
        Set(bar, "m_uiAnimator", bar.gameObject.AddComponent<UIAnimator>());
        Set(bar, "m_toolTipAnim", Animator("XPToolTip", bar.transform));
        Set(bar, "m_XPText", Label("XPText", bar.transform));
        Set(bar, "m_xpBarText", Label("XPBarText", bar.transform));
        Set(bar, "m_levelText", Label("XPLevel", bar.transform));
        Set(bar, "m_barAnim", Make<Animator>("XPBarFill", bar.transform));
        Set(bar, "m_flashingBarAnim", Make<Animator>("XPBarFlash", bar.transform));
        Set(bar, "m_rewardBalls", Make<ParticleSystem>("RewardBalls", bar.transform));
        Set(bar, "m_audioSource", bar.gameObject.AddComponent<AudioSource>());

        // The reward screen is a separate template under the prefabs, reached only through the
        // bar's m_rewardScreen.
        XPRewardScreen reward = Make<XPRewardScreen>("XPRewardScreen", prefabs);
        Set(reward, "m_uiAnimator", reward.gameObject.AddComponent<UIAnimator>());
        Set(reward, "m_levelText", Label("RewardLevel", reward.transform));
        Set(reward, "m_box", Make<Image>("RewardBox", reward.transform));
        // The field takes the button's object, not the Button component.
        Set(reward, "m_watchVideoButton", Button("RewardWatchVideo", reward.transform, reward, nameof(XPRewardScreen.OnWatchVideoPressed)).gameObject);
        Set(reward, "m_closeButton", Button("RewardClose", reward.transform, reward, nameof(XPRewardScreen.OnClosePressed)).gameObject);
        Set(bar, "m_rewardScreen", reward);
        return bar;
    }

    private static UpgradeCell UpgradeCellPrefab(Transform prefabs)
    {
        UpgradeCell cell = Make<UpgradeCell>("UpgradeCell", prefabs);
        // The buy button is made with no target method here, unlike the other cells' buttons.
        Set(cell, "m_buyButton", Button("UpgradeBuy", cell.transform));
        Set(cell, "m_title", Label("UpgradeName", cell.transform));
        Set(cell, "m_costUI", Label("UpgradeCost", cell.transform));
        Set(cell, "m_levelUI", Label("UpgradeLevel", cell.transform));
        Set(cell, "m_descriptionUI", Label("UpgradeDescription", cell.transform));
        Set(cell, "m_animator", cell.gameObject.AddComponent<UIAnimator>());
        Set(cell, "m_cellImage", Make<Image>("UpgradeImage", cell.transform));
        // Blank bait and rod sprites, so the cell has an image for either kind of upgrade.
        Set(cell, "m_baitImage", new Sprite());
        Set(cell, "m_rodImage", new Sprite());
        return cell;
    }

    private static PrestigeCell PrestigeCellPrefab(Transform prefabs)
    {
        PrestigeCell cell = Make<PrestigeCell>("PrestigeCell", prefabs);
        // The cell's button calls back into the same cell.
        Set(cell, "m_button", Button("PrestigeButton", cell.transform, cell, nameof(PrestigeCell.OnPressedCell)));
        Set(cell, "m_buttonText", Label("PrestigeButtonText", cell.transform));
        Set(cell, "m_costText", Label("PrestigeCost", cell.transform));
        Set(cell, "m_levelText", Label("PrestigeLevel", cell.transform));
        Set(cell, "m_icon", Make<Image>("PrestigeIcon", cell.transform));
        // The animator is added without being assigned to any field.
        cell.gameObject.AddComponent<UIAnimator>();
        return cell;
    }

    private static ShopCell ShopCellPrefab(Transform prefabs)
    {
        ShopCell cell = Make<ShopCell>("ShopCell", prefabs);
        // The description field is filled with the price label.
        Set(cell, "m_button", Button("ShopBuy", cell.transform, cell, nameof(ShopCell.OnCellPressed)));
        Set(cell, "m_title", Label("ShopTitle", cell.transform));
        Set(cell, "m_description", Label("ShopPrice", cell.transform));
        Set(cell, "m_image", Make<Image>("ShopImage", cell.transform));
        Set(cell, "m_animator", cell.gameObject.AddComponent<UIAnimator>());
        return cell;
    }

    private static BoostCell BoostCellPrefab(Transform prefabs)
    {
        BoostCell cell = Make<BoostCell>("BoostCell", prefabs);
        Set(cell, "m_icon", Make<Image>("BoostIcon", cell.transform));
        Set(cell, "m_durationText", Label("BoostDuration", cell.transform));
        // Pressing the activate button on a cell reaches BoostCell.OnPressed on that cell.
        Button("BoostActivate", cell.transform, cell, nameof(BoostCell.OnPressed));
        return cell;
    }

    private static BoostBar BoostBarPrefab(Transform prefabs)
    {
        // The template for the bars in the HUD's boost bar area, with time text, fill and icon.
        BoostBar bar = Make<BoostBar>("BoostBar", prefabs);
        Set(bar, "m_time", Label("BoostTimeLeft", bar.transform));
        Set(bar, "m_fill", Make<Image>("BoostFill", bar.transform));
        Set(bar, "m_icon", Make<Image>("BoostBarIcon", bar.transform));
        return bar;
    }

    private static void ThemeCells(Transform parent, Transform prefabs)
    {
        // The panel component goes on the settings panel itself.
        ThemeCellsPanel panel = parent.gameObject.AddComponent<ThemeCellsPanel>();
        foreach (string theme in new[] { "theme_default", "theme_night" })
        {
            InventoryItemCellBase cell = Make<InventoryItemCellBase>("ThemeCell_" + theme, parent);
            // Cells and their ids are added in step, so cells[k] always belongs to clientIDs[k].
            panel.cells.Add(cell);
            panel.clientIDs.Add(theme);
            Set(cell, "m_unlockedOverlay", Make("Unlocked", cell.transform));
            Set(cell, "m_equippedOverlay", Make("Equipped", cell.transform));
            Set(cell, "m_titleLockedImage", Make("Locked", cell.transform));
            Set(cell, "m_equipButtonVideoIcon", Make("VideoIcon", cell.transform));
            // Pressing the equip button reaches the cell's OnCellPressed; the field keeps the
            // button's object.
            Set(cell, "m_equipButton", Button("Equip_" + theme, cell.transform, cell, nameof(InventoryItemCellBase.OnCellPressed)).gameObject);
            Set(cell, "m_title", Label("ThemeName_" + theme, cell.transform));
            Set(cell, "m_image", Make<Image>("ThemeImage", cell.transform));
        }
    }

    #endregion

    #region Resources

    /// <summary>The prefabs that the scripts load by their Resources path.</summary>
    private static void RegisterResources(Transform prefabs)
    {
        // The money feedback template, with its amount label, sound and audio source.
        MoneyEarned money = Make<MoneyEarned>("MoneyEarned", prefabs);
        Set(money, "m_amount", Label("MoneyEarnedAmount", money.transform));
        Set(money, "m_audio", new AudioClipReference { audioClip = new AudioClip(), name = "MoneyEarned" });
        Set(money, "m_audioSource", money.gameObject.AddComponent<AudioSource>());
        // Registered under the path the MoneyEarned script defines for itself.
        Resources.Register(MoneyEarned.PREFAB_NAME, money.gameObject);
        Resources.Register("Prefabs/Widgets/LimitedOfferTutorial", Make<LimitedOfferTutorial>("LimitedOfferTutorial", prefabs).gameObject);

        // Registered by its PREFAB_NAME through Popup, which also names the object after the
        // path's last part.
        MoneyEarnedPopup moneyPopup = Popup<MoneyEarnedPopup>(MoneyEarnedPopup.PREFAB_NAME, prefabs);
        Set(moneyPopup, "m_amountText", Label("MoneyEarnedPopupAmount", moneyPopup.transform));
        Set(moneyPopup, "m_doubleAmountText", Label("MoneyEarnedPopupDouble", moneyPopup.transform));
        Set(moneyPopup, "m_tripleAmountText", Label("MoneyEarnedPopupTriple", moneyPopup.transform));
        Button("MoneyEarnedCollect", moneyPopup.transform, moneyPopup, nameof(MoneyEarnedPopup.OnCollectPressed));
        Button("MoneyEarnedDouble", moneyPopup.transform, moneyPopup, nameof(MoneyEarnedPopup.OnDoublePressed));
        Button("MoneyEarnedTriple", moneyPopup.transform, moneyPopup, nameof(MoneyEarnedPopup.OnTriplePressed));
        Button("MoneyEarnedClose", moneyPopup.transform, moneyPopup, nameof(MoneyEarnedPopup.OnClosePressed));

        UI.Popups.PopupWhileAway away = Popup<UI.Popups.PopupWhileAway>(UI.Popups.PopupWhileAway.PREFAB_NAME, prefabs);
        Set(away, "m_amountText", Label("WhileAwayAmount", away.transform));
        Set(away, "m_doubleAmountText", Label("WhileAwayDouble", away.transform));
        Button("WhileAwayCollect", away.transform, away, nameof(UI.Popups.PopupWhileAway.OnCollectPressed));
        Button("WhileAwayDoubleButton", away.transform, away, nameof(UI.Popups.PopupWhileAway.OnDoublePressed));

        Core.Utils.PopupNoConnection noConnection = Popup<Core.Utils.PopupNoConnection>(Core.Utils.PopupNoConnection.PREFAB_NAME, prefabs);
        // The text is looked up in the localisation once, while the scene is built.
        Set(noConnection, "m_text", Label("NoConnectionText", noConnection.transform, Core.Localisation.TextManager.Get("PopupNoConnection.NoConnection")));
        Button("NoConnectionOk", noConnection.transform, noConnection, nameof(Core.Utils.PopupNoConnection.OnOkPressed));

        // The prestige popup only needs its two answer buttons.
        PrestigePopup prestige = Popup<PrestigePopup>(PrestigePopup.PREFAB_NAME, prefabs);
        Button("PrestigeYes", prestige.transform, prestige, nameof(PrestigePopup.OnYes));
        Button("PrestigeNo", prestige.transform, prestige, nameof(PrestigePopup.OnNo));

        LimitedOfferPopup offer = Popup<LimitedOfferPopup>(LimitedOfferPopup.PREFAB_NAME, prefabs);
        Set(offer, "m_title", Label("OfferTitle", offer.transform));
        Set(offer, "m_icon", Make<Image>("OfferIcon", offer.transform));
        // Blank sprites for the offer kinds the popup shows, double speed and instant cash.
        Set(offer, "m_doubleSpeedSprite", new Sprite());
        Set(offer, "m_instaCashSprite", new Sprite());
        // The button fields hold the buttons' text labels, not the buttons.
        Set(offer, "m_topButton", Label("OfferOkText", offer.transform));
        Set(offer, "m_bottomButton", Label("OfferDoubleText", offer.transform));
        Button("OfferOk", offer.transform, offer, nameof(LimitedOfferPopup.OnOkPressed));
        Button("OfferDouble", offer.transform, offer, nameof(LimitedOfferPopup.OnDoublePressed));
        Button("OfferClose", offer.transform, offer, nameof(LimitedOfferPopup.OnClosePressed));

        PopupPiggyBank piggy = Popup<PopupPiggyBank>(PopupPiggyBank.PREFAB_NAME, prefabs);
        Set(piggy, "m_amount", Label("PiggyBankPopupAmount", piggy.transform));
        Set(piggy, "m_price", Label("PiggyBankPopupPrice", piggy.transform));
        Set(piggy, "m_multiplierText", Label("PiggyBankPopupMultiplier", piggy.transform));
        Set(piggy, "m_multiplierBadge", Make("PiggyBankPopupBadge", piggy.transform));
        Button("PiggyBankBuy", piggy.transform, piggy, nameof(PopupPiggyBank.OnPurchasePressed));
        Button("PiggyBankClose", piggy.transform, piggy, nameof(PopupPiggyBank.ClosePressed));

        Evrario.Market.PopupSpecialOffer special = Popup<Evrario.Market.PopupSpecialOffer>(Evrario.Market.PopupSpecialOffer.PREFAB_NAME, prefabs);
        Set(special, "m_title", Label("SpecialOfferTitle", special.transform));
        Set(special, "m_subtitle", Label("SpecialOfferSubtitle", special.transform));
        Set(special, "m_body", Label("SpecialOfferBody", special.transform));
        Set(special, "m_price", Label("SpecialOfferPrice", special.transform));
        Button("SpecialOfferBuy", special.transform, special, nameof(Evrario.Market.PopupSpecialOffer.OnBuyPressed));
        Button("SpecialOfferClose", special.transform, special, nameof(Evrario.Market.PopupSpecialOffer.OnClosePressed));

        // A literal path, not a PREFAB_NAME constant, so it has to match the path used to load the
        // popup.
        MissionsPopup missions = Popup<MissionsPopup>("Prefabs/Popups/MissionsPopup", prefabs);
        // The mission cell template is a sibling of the popup, not a child, and reaches the popup
        // only through m_cellPrefab.
        MissionCell mission = Make<MissionCell>("MissionCell", prefabs);
        Set(mission, "m_image", Make<Image>("MissionImage", mission.transform));
        Set(mission, "m_title", Label("MissionTitle", mission.transform));
        Set(mission, "m_description", Label("MissionDescription", mission.transform));
        Set(mission, "m_rewardText", Label("MissionReward", mission.transform));
        Set(mission, "m_button", Button("MissionCollect", mission.transform, mission, nameof(MissionCell.OnCollect)));
        // The progress image sits inside its own holder object within the cell.
        Set(mission, "m_progesssBar", Make<Image>("MissionProgress", Make("MissionProgressHolder", mission.transform).transform));
        // Four blank icons for the cell to choose from.
        Set(mission, "m_icons", new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() });
        Set(missions, "m_cellPrefab", mission);
        Set(missions, "m_content", Make("MissionList", missions.transform).transform);
        Button("MissionsClose", missions.transform, missions, nameof(MissionsPopup.OnClosePressed));

        // Registered with no fields set and no buttons of its own.
        Popup<Evrario.Market.PopUpSubscription>("Prefabs/PopUps/PopUpSubscription", prefabs);
        Core.Utils.RatePopUp rate = Popup<Core.Utils.RatePopUp>(Core.Utils.RatePopUp.PREFAB_NAME, prefabs);
        // The question label is made but kept in no field; it only shows the localised text.
        Label("RateQuestion", rate.transform, Core.Localisation.TextManager.Get("RatePopUp.Question"));
        Button("RateClose", rate.transform, rate, nameof(Core.Utils.RatePopUp.OnClosePressed));
        Core.Utils.CrossPromotionInterstitialPopup interstitial = Popup<Core.Utils.CrossPromotionInterstitialPopup>(Core.Utils.CrossPromotionInterstitialPopup.PREFAB_NAME, prefabs);
        // The interstitial's ad view is a child of the popup, with a CrossPromotion on the popup's
        // own object.
        Set(interstitial.gameObject.AddComponent<CrossPromotion>(), "m_adView", Make("CrossPromotionInterstitialAd", interstitial.transform));
        Button("CrossPromotionClose", interstitial.transform, interstitial, nameof(Core.Utils.CrossPromotionInterstitialPopup.OnClosePressed));

        // Three postcards, each carrying a DownloadedAsset component.
        for (int i = 0; i < 3; i++)
        {
            Postcard postcard = Make<Postcard>("Postcard" + i, prefabs);
            postcard.gameObject.AddComponent<Core.AssetDownload.DownloadedAsset>();
            Label("PostcardText" + i, postcard.transform, "Postcard " + i);
            Button("PostcardClose" + i, postcard.transform, postcard, nameof(Postcard.OnClosePressed));
            // Postcard i is registered as "Prefabs/Postcards/Postcard" + i + "/Main", e.g.
            // "Prefabs/Postcards/Postcard1/Main".
            Resources.Register("Prefabs/Postcards/Postcard" + i + "/Main", postcard.gameObject);
        }
    }

    private static T Popup<T>(string path, Transform prefabs) where T : Component
    {
        // Names the object after the path's last part, e.g. "Prefabs/Popups/MissionsPopup" gives
        // "MissionsPopup"; a path with no '/' gives LastIndexOf -1, so the whole path is the name.
        T popup = Make<T>(path.Substring(path.LastIndexOf('/') + 1), prefabs);
        // The popup is both a template under the prefabs and the object registered for its path.
        Resources.Register(path, popup.gameObject);
        return popup;
    }

    #endregion
}
