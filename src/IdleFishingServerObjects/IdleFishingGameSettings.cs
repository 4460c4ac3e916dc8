/*
 * Describes the server's game-settings document as a tree of mapped objects. In AddMappings, each
 * class registers a snake_case key together with a lambda naming the field that key fills. A key
 * that holds an object fills a field whose own class maps the keys one level down. The root keeps
 * the framework's keys and adds five top-level sections, while GameplaySettings holds seven more
 * sections. The field that holds an object decides where its keys are read, not the region its
 * class is declared in, so a class in the Economy or World region still sits inside
 * "gameplay_settings".
 */
using System;
using Evrario;

namespace IdleFishingServerObjects
{
    /// <summary>
    /// The game's remote settings: the framework's "game_settings" document with the game's own
    /// keys added. The game's settings are null until the server's document arrives (the
    /// framework's start empty); within them, camera zooming is optional. Times are in
    /// milliseconds unless said otherwise.
    /// </summary>
    [Serializable]
    public class IdleFishingGameSettings : LanneVik.GameSettings
    {
        #region Gameplay

        /// <summary>
        /// Read from the root's "gameplay_settings" key. It maps twenty-one keys: seven whole
        /// sub-objects, each read by its own class, and fourteen plain values.
        /// </summary>
        [Serializable]
        public class GameplaySettings : ServerObjectBase
        {
            /// <summary>
            /// The player's catch rate: stretchY * (moveY - e^(-(rodLevel + 1 - moveX) / stretchX)).
            /// </summary>
            [Serializable]
            public class RodSettings : ServerObjectBase
            {
                /// <summary>
                /// Each field is filled from the key in the AddMapping call whose lambda names it.
                /// Renaming a field means changing its lambda too, while renaming a key changes
                /// what the server must send.
                /// </summary>
                public float catchRateStretchX;
                public float catchRateStretchY;
                public float catchRateMoveX;
                public float catchRateMoveY;
                public bool catchRateOverOneGivesMoreFish;
                public float boostDuration;
                public float boostStrength;
                public int rodLevelToMaxCatchRate;
                /// <summary>
                /// The only double in these settings. The type argument of every AddMapping call
                /// matches its field's type, so a change to one needs the same change to the other.
                /// </summary>
                public double costCurveScale;
                public bool abScaleEarningByRodLevel;

                /// <summary>
                /// Keys here are read inside the "rod_settings" object, so they only need to be
                /// unique within this class.
                /// </summary>
                protected override void AddMappings()
                {
                    AddMapping<float>("catch_rate_stretch_x", () => catchRateStretchX);
                    AddMapping<float>("catch_rate_stretch_y", () => catchRateStretchY);
                    AddMapping<float>("catch_rate_move_x", () => catchRateMoveX);
                    AddMapping<float>("catch_rate_move_y", () => catchRateMoveY);
                    AddMapping<bool>("catch_rate_over_one_gives_more_fish", () => catchRateOverOneGivesMoreFish);
                    AddMapping<float>("boost_duration", () => boostDuration);
                    AddMapping<float>("boost_strength", () => boostStrength);
                    AddMapping<int>("rod_level_to_max_catch_rate", () => rodLevelToMaxCatchRate);
                    AddMapping<double>("cost_curve_scale", () => costCurveScale);
                    AddMapping<bool>("ab_scale_earning_by_rod_level", () => abScaleEarningByRodLevel);
                }
            }

            /// <summary>
            /// Six of these seven sections are classes declared at the root's level but read
            /// through this object, under the key given in AddMappings below.
            /// </summary>
            public RodSettings rodSettings;
            public BoostSettings boostSettings;
            public BaitSettings baitSettings;
            public PiggyBankSettings piggyBankSettings;
            public LimitedOfferSettings limitedOfferSettings;
            public CameraZoomingSettings cameraZoomingSettings;
            public FisherMenSettings fisherMenSettings;
            /// <summary>
            /// These two multipliers are separate keys at this level, apart from the seagull and
            /// balloon entries inside limited_offer_settings.
            /// </summary>
            public float seagullSpeedMultiplier;
            public float balloonSpeedMultiplier;
            /// <summary>
            /// The long values below are read as whole numbers of the unit set in the class
            /// summary, while the float multipliers above can be fractional.
            /// </summary>
            public long upgradeTabAnimateLength;
            public long upgradeTabAnimationRepeat;
            public long refreshPiggyBankRate;
            public long missionMinimumReward;
            public bool prestigeTabEnabled;
            public long cashToAwardAfterLevelUp;
            public bool abExponentialFisherman;
            public bool abShowDecimal;
            public long collectButtonTimeout;
            public long collectButtonWaitTime;
            public long collectButtonShakeTime;
            public long cashAnimationTime;

            protected override void AddMappings()
            {
                AddMapping<RodSettings>("rod_settings", () => rodSettings);
                AddMapping<BoostSettings>("boost_settings", () => boostSettings);
                AddMapping<BaitSettings>("bait_settings", () => baitSettings);
                AddMapping<PiggyBankSettings>("piggy_bank_settings", () => piggyBankSettings);
                AddMapping<LimitedOfferSettings>("limited_offer_settings", () => limitedOfferSettings);
                // The only sub-object of GameplaySettings that is mapped with init: false, which
                // is the flag the root uses for all five of its sections.
                AddMapping<CameraZoomingSettings>("camera_zooming_settings", () => cameraZoomingSettings, init: false);
                AddMapping<FisherMenSettings>("fisher_men_settings", () => fisherMenSettings);
                AddMapping<float>("seagull_speed_multiplier", () => seagullSpeedMultiplier);
                AddMapping<float>("balloon_speed_multiplier", () => balloonSpeedMultiplier);
                AddMapping<long>("upgrade_tab_animate_length", () => upgradeTabAnimateLength);
                AddMapping<long>("upgrade_tab_animation_repeat", () => upgradeTabAnimationRepeat);
                AddMapping<long>("refresh_piggy_bank_rate", () => refreshPiggyBankRate);
                AddMapping<long>("mission_minimum_reward", () => missionMinimumReward);
                AddMapping<bool>("prestige_tab_enabled", () => prestigeTabEnabled);
                AddMapping<long>("cash_to_award_after_level_up", () => cashToAwardAfterLevelUp);
                AddMapping<bool>("ab_exponential_fisherman", () => abExponentialFisherman);
                AddMapping<bool>("ab_show_decimal", () => abShowDecimal);
                AddMapping<long>("collect_button_timeout", () => collectButtonTimeout);
                AddMapping<long>("collect_button_wait_time", () => collectButtonWaitTime);
                AddMapping<long>("collect_button_shake_time", () => collectButtonShakeTime);
                AddMapping<long>("cash_animation_time", () => cashAnimationTime);
            }
        }

        #endregion

        #region Boosts

        /// <summary>
        /// One entry per boost (BoostScriptable.GetPowerUpSetting picks it by BoostId).
        /// </summary>
        [Serializable]
        public class BoostSettings : ServerObjectBase
        {
            /// <summary>
            /// What every boost has: how long it runs once activated (0 for a one-off boost).
            /// </summary>
            [Serializable]
            public class PowerUpSettings : ServerObjectBase
            {
                /// <summary>
                /// Shared by every boost class below. Each of those classes first calls
                /// base.AddMappings, so "duration" stays mapped next to its own keys.
                /// </summary>
                public long duration;

                protected override void AddMappings()
                {
                    AddMapping<long>("duration", () => duration);
                }
            }

            [Serializable]
            public class AutoTapSettings : PowerUpSettings
            {
                /// <summary>
                /// Seconds between taps.
                /// </summary>
                public float tapRate;

                protected override void AddMappings()
                {
                    // Without this call an auto-tap entry would read tap_rate but no duration.
                    base.AddMappings();
                    AddMapping<float>("tap_rate", () => tapRate);
                }
            }

            /// <summary>
            /// Pays earningTime of the fishermen's earnings and throws numFish fish.
            /// </summary>
            [Serializable]
            public class CatchSettings : PowerUpSettings
            {
                public long earningTime;
                public int numFish;

                protected override void AddMappings()
                {
                    // Needed as well by the three classes derived from this one, which add nothing
                    // of their own and depend on this chain for all three keys.
                    base.AddMappings();
                    AddMapping<long>("earning_time", () => earningTime);
                    AddMapping<int>("num_fish", () => numFish);
                }
            }

            /// <summary>
            /// Nuke, grenade and trawler add no keys: each reads exactly duration, earning_time and
            /// num_fish. The separate types only let the fields and the AddMapping calls name the
            /// boost they hold.
            /// </summary>
            [Serializable]
            public class NukeSettings : CatchSettings
            {
            }

            [Serializable]
            public class GrenadeSettings : CatchSettings
            {
            }

            [Serializable]
            public class TrawlerSettings : CatchSettings
            {
            }

            public AutoTapSettings autoTap;
            /// <summary>
            /// Double speed and double value use the plain base class, so each of them reads only
            /// duration.
            /// </summary>
            public PowerUpSettings doubleSpeed;
            public PowerUpSettings doubleValue;
            public GrenadeSettings grenade;
            public TrawlerSettings trawler;
            public NukeSettings nuke;

            protected override void AddMappings()
            {
                // An entry's class decides which keys are read under its name. For example, "nuke"
                // reads duration, earning_time and num_fish through NukeSettings, while
                // "double_speed" reads duration alone.
                AddMapping<AutoTapSettings>("auto_tap", () => autoTap);
                AddMapping<PowerUpSettings>("double_speed", () => doubleSpeed);
                AddMapping<PowerUpSettings>("double_value", () => doubleValue);
                AddMapping<GrenadeSettings>("grenade", () => grenade);
                AddMapping<TrawlerSettings>("trawler", () => trawler);
                AddMapping<NukeSettings>("nuke", () => nuke);
            }
        }

        #endregion

        #region Economy

        /// <summary>
        /// A fish pays between these percentages of the target earnings per fish.
        /// </summary>
        [Serializable]
        public class BaitSettings : ServerObjectBase
        {
            /// <summary>
            /// Whole-number percentages mapped as int, so a fractional value can't be expressed
            /// here.
            /// </summary>
            public int baitLowerPercent;
            public int baitUpperPercent;

            protected override void AddMappings()
            {
                AddMapping<int>("bait_lower_percent", () => baitLowerPercent);
                AddMapping<int>("bait_upper_percent", () => baitUpperPercent);
            }
        }

        /// <summary>
        /// The multipliers are percentages: of each caught fish's reward and of the cash spent.
        /// </summary>
        [Serializable]
        public class PiggyBankSettings : ServerObjectBase
        {
            /// <summary>
            /// The four trigger times are longs, and the two multipliers are int percentages.
            /// </summary>
            public long timeSinceBootBeforeShow;
            public long timeSinceInstall;
            public long timeSinceSeenToTrigger;
            public long timeSinceLastBoughtToTrigger;
            public int collectedMultiplier;
            public int purchasedMultiplier;

            protected override void AddMappings()
            {
                AddMapping<long>("time_since_boot_before_show", () => timeSinceBootBeforeShow);
                AddMapping<long>("time_since_install", () => timeSinceInstall);
                AddMapping<long>("time_since_seen_to_trigger", () => timeSinceSeenToTrigger);
                AddMapping<long>("time_since_last_bought_to_trigger", () => timeSinceLastBoughtToTrigger);
                AddMapping<int>("collected_multiplier", () => collectedMultiplier);
                AddMapping<int>("purchased_multiplier", () => purchasedMultiplier);
            }
        }

        /// <summary>
        /// Groups the two flying offers with the double-speed and instant-cash offers. Its
        /// "double_speed" key is a different entry from the boost of the same name under
        /// boost_settings, because each class maps keys only for its own object.
        /// </summary>
        [Serializable]
        public class LimitedOfferSettings : ServerObjectBase
        {
            [Serializable]
            public class DoubleSpeedOfferSettings : ServerObjectBase
            {
                /// <summary>
                /// One time value and two int multipliers, one for the reward-ad path and one for
                /// the interstitial path.
                /// </summary>
                public long time;
                public int rewardAdMultiplier;
                public int interstitialMultiplier;

                protected override void AddMappings()
                {
                    AddMapping<long>("time", () => time);
                    AddMapping<int>("reward_ad_multiplier", () => rewardAdMultiplier);
                    AddMapping<int>("interstitial_multiplier", () => interstitialMultiplier);
                }
            }

            /// <summary>
            /// Pays the offline times' earnings, at no less than minValue per second.
            /// </summary>
            [Serializable]
            public class InstantCashOfferSettings : ServerObjectBase
            {
                /// <summary>
                /// minValue is the per-second floor, and the two offline times are the spans that
                /// are paid for, one for each ad path.
                /// </summary>
                public long minValue;
                public long interstitialOfflineTime;
                public long rewardAdOfflineTime;

                protected override void AddMappings()
                {
                    AddMapping<long>("min_value", () => minValue);
                    AddMapping<long>("interstitial_offline_time", () => interstitialOfflineTime);
                    AddMapping<long>("reward_ad_offline_time", () => rewardAdOfflineTime);
                }
            }

            /// <summary>
            /// Both flying offers share FlyinObjectSettings, so each reads the same five keys under
            /// its own name.
            /// </summary>
            public FlyinObjectSettings seagull;
            public FlyinObjectSettings balloon;
            public DoubleSpeedOfferSettings doubleSpeed;
            public InstantCashOfferSettings instantCash;

            protected override void AddMappings()
            {
                AddMapping<FlyinObjectSettings>("seagull", () => seagull);
                AddMapping<FlyinObjectSettings>("balloon", () => balloon);
                AddMapping<DoubleSpeedOfferSettings>("double_speed", () => doubleSpeed);
                AddMapping<InstantCashOfferSettings>("instant_cash", () => instantCash);
            }
        }

        /// <summary>
        /// How often a flying offer comes, and after how many showings its hint is shown.
        /// </summary>
        [Serializable]
        public class FlyinObjectSettings : ServerObjectBase
        {
            /// <summary>
            /// The three timing values are floats, unlike the long times in most other sections;
            /// the two thresholds are counts of showings.
            /// </summary>
            public float appearanceWeight;
            public float appearanceDelay;
            public float firstAppearanceDelay;
            public int tutorialThreshold;
            public int repeatedTutorialThreshold;

            protected override void AddMappings()
            {
                AddMapping<float>("appearance_weight", () => appearanceWeight);
                AddMapping<float>("appearance_delay", () => appearanceDelay);
                AddMapping<float>("first_appearance_delay", () => firstAppearanceDelay);
                AddMapping<int>("tutorial_threshold", () => tutorialThreshold);
                AddMapping<int>("repeated_tutorial_threshold", () => repeatedTutorialThreshold);
            }
        }

        #endregion

        #region World

        /// <summary>
        /// Taps add weight; past weightThreshold the camera zooms towards zoomOrthoSize, reached
        /// at weightTarget.
        /// </summary>
        [Serializable]
        public class CameraZoomingSettings : ServerObjectBase
        {
            /// <summary>
            /// depletionDelay is the only long in this class; the weights, ratios and zoom size are
            /// floats.
            /// </summary>
            public float tapAddedWeight;
            public long depletionDelay;
            public float depletionRatio;
            public float smoothRatio;
            public float weightThreshold;
            public float weightTarget;
            public float zoomOrthoSize;

            protected override void AddMappings()
            {
                AddMapping<float>("tap_added_weight", () => tapAddedWeight);
                AddMapping<long>("depletion_delay", () => depletionDelay);
                AddMapping<float>("depletion_ratio", () => depletionRatio);
                AddMapping<float>("smooth_ratio", () => smoothRatio);
                AddMapping<float>("weight_threshold", () => weightThreshold);
                AddMapping<float>("weight_target", () => weightTarget);
                AddMapping<float>("zoom_ortho_size", () => zoomOrthoSize);
            }
        }

        /// <summary>
        /// One station setting per kind of fishing station; a station improves with its
        /// fisherman's level up to the maximum levels.
        /// </summary>
        [Serializable]
        public class FisherMenSettings : ServerObjectBase
        {
            /// <summary>
            /// Nine stations share one class, so each reads min_delay, max_delay, min_fish and
            /// max_fish under its own key. The seaLion field is filled from "sea_lion".
            /// </summary>
            public StationSettings rod;
            public StationSettings plunger;
            public StationSettings crane;
            public StationSettings net;
            public StationSettings dolphin;
            public StationSettings mermaid;
            public StationSettings scuba;
            public StationSettings whale;
            public StationSettings seaLion;
            /// <summary>
            /// The three maximum levels are single values that apply to every station, not values
            /// kept per station.
            /// </summary>
            public int maximumFishingSpeedLevel;
            public int maximumFishAmountLevel;
            public int maximumVarietyLevel;

            protected override void AddMappings()
            {
                AddMapping<StationSettings>("rod", () => rod);
                AddMapping<StationSettings>("plunger", () => plunger);
                AddMapping<StationSettings>("crane", () => crane);
                AddMapping<StationSettings>("net", () => net);
                AddMapping<StationSettings>("dolphin", () => dolphin);
                AddMapping<StationSettings>("mermaid", () => mermaid);
                AddMapping<StationSettings>("scuba", () => scuba);
                AddMapping<StationSettings>("whale", () => whale);
                AddMapping<StationSettings>("sea_lion", () => seaLion);
                AddMapping<int>("maximum_fishing_speed_level", () => maximumFishingSpeedLevel);
                AddMapping<int>("maximum_fish_amount_level", () => maximumFishAmountLevel);
                AddMapping<int>("maximum_variety_level", () => maximumVarietyLevel);
            }
        }

        /// <summary>
        /// The delay runs from maxDelay down to minDelay and the catch from minFish up to maxFish.
        /// </summary>
        [Serializable]
        public class StationSettings : ServerObjectBase
        {
            /// <summary>
            /// The delays are longs and the fish counts are ints. The code stores them as sent and
            /// does not compare minimum against maximum.
            /// </summary>
            public long minDelay;
            public long maxDelay;
            public int minFish;
            public int maxFish;

            protected override void AddMappings()
            {
                AddMapping<long>("min_delay", () => minDelay);
                AddMapping<long>("max_delay", () => maxDelay);
                AddMapping<int>("min_fish", () => minFish);
                AddMapping<int>("max_fish", () => maxFish);
            }
        }

        #endregion

        #region Progress

        /// <summary>
        /// Read from the root's "ftue_settings" key, next to gameplay_settings rather than inside
        /// it.
        /// </summary>
        [Serializable]
        public class FTUESettings : ServerObjectBase
        {
            /// <summary>
            /// The number of boots for which a tab stays highlighted.
            /// </summary>
            public int highlightTabForXBoots;
            public long tapReminderDelay;
            public int minTapsStep0;

            protected override void AddMappings()
            {
                AddMapping<int>("highlight_tab_for_x_boots", () => highlightTabForXBoots);
                AddMapping<long>("tap_reminder_delay", () => tapReminderDelay);
                AddMapping<int>("min_taps_step0", () => minTapsStep0);
            }
        }

        /// <summary>
        /// XP for a first purchase (unlock) and for a later one (upgrade); level n ends at
        /// n * xpToLevelUp.
        /// </summary>
        [Serializable]
        public class LevelSettings : ServerObjectBase
        {
            /// <summary>
            /// The two weights and the XP step are floats, so the XP totals don't have to be whole
            /// numbers.
            /// </summary>
            public float unlockWeight;
            public float upgradeWeight;
            public float xpToLevelUp;

            protected override void AddMappings()
            {
                AddMapping<float>("unlock_weight", () => unlockWeight);
                AddMapping<float>("upgrade_weight", () => upgradeWeight);
                AddMapping<float>("xp_to_level_up", () => xpToLevelUp);
            }
        }

        /// <summary>
        /// Time away shorter than minTime earns nothing; longer than maxTime earns as maxTime.
        /// </summary>
        [Serializable]
        public class WhileYouAreAwayTimes : ServerObjectBase
        {
            /// <summary>
            /// Both bounds are longs, read from "min_time" and "max_time".
            /// </summary>
            public long minTime;
            public long maxTime;

            protected override void AddMappings()
            {
                AddMapping<long>("min_time", () => minTime);
                AddMapping<long>("max_time", () => maxTime);
            }
        }

        /// <summary>
        /// Holds a single key, the wait before the money-earned popup.
        /// </summary>
        [Serializable]
        public class MoneyEarnedSettings : ServerObjectBase
        {
            public long timeBeforePopup;

            protected override void AddMappings()
            {
                AddMapping<long>("time_before_popup", () => timeBeforePopup);
            }
        }

        #endregion

        /// <summary>
        /// The five top-level sections. Every other section class is reached through
        /// gameplaySettings.
        /// </summary>
        public GameplaySettings gameplaySettings;
        public FTUESettings ftueSettings;
        public LevelSettings levelSettings;
        public WhileYouAreAwayTimes whileYouAreAwayTimes;
        public MoneyEarnedSettings moneyEarnedSettings;

        public IdleFishingGameSettings() : base()
        {
        }

        protected override void AddMappings()
        {
            // Runs first so that the framework's own keys stay mapped; the game's five sections
            // are added after them.
            base.AddMappings();

            // All five sections are mapped with init: false, so their fields follow only what the
            // server sends. Inside GameplaySettings, only camera zooming is mapped this way.
            AddMapping<GameplaySettings>("gameplay_settings", () => gameplaySettings, init: false);
            AddMapping<FTUESettings>("ftue_settings", () => ftueSettings, init: false);
            AddMapping<LevelSettings>("level_settings", () => levelSettings, init: false);
            AddMapping<WhileYouAreAwayTimes>("while_you_are_away_times", () => whileYouAreAwayTimes, init: false);
            AddMapping<MoneyEarnedSettings>("money_earned_settings", () => moneyEarnedSettings, init: false);
        }
    }
}
