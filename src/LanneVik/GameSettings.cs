using System;
using Evrario;

namespace LanneVik
{
    /// <summary>
    /// The framework's remote settings, the "game_settings" document. A game derives its own
    /// settings from it, so that one document carries the framework's keys and the game's.
    /// </summary>
    [Serializable]
    public class GameSettings : ServerObjectDocument
    {
        [Serializable]
        public class XPSystemSettings : ServerObjectBase
        {
            public bool xpSystemOn;
            public float xpBarValueToGivePerFrame;
            /// <summary>
            /// Seconds.
            /// </summary>
            public float xpBarMaxWaitTime;
            public bool giveRemainingXpAfterLevelUp;

            protected override void AddMappings()
            {
                AddMapping<bool>("xp_system_on", () => xpSystemOn);
                AddMapping<float>("xp_bar_value_to_give_per_frame", () => xpBarValueToGivePerFrame);
                AddMapping<float>("xp_bar_max_wait_time", () => xpBarMaxWaitTime);
                AddMapping<bool>("give_remaining_xp_after_level_up", () => giveRemainingXpAfterLevelUp);
            }
        }

        [Serializable]
        public class SubscriptionSettings : ServerObjectBase
        {
            public int showSubscriptionButtonAfterXDays;

            protected override void AddMappings()
            {
                AddMapping<int>("show_subscription_button_after_x_days", () => showSubscriptionButtonAfterXDays);
            }
        }

        /// <summary>
        /// Levels from startLevelNumber up to (not including) finishLevelNumber may be skipped;
        /// the first skip setting whose failCount covers the fails gives how many.
        /// </summary>
        [Serializable]
        public class OnboardingLevelSkipSettings : ServerObjectBase
        {
            [Serializable]
            public class SkipSetting : ServerObjectBase
            {
                public int failCount;
                public int levelsToSkip;

                protected override void AddMappings()
                {
                    AddMapping<int>("fail_count", () => failCount);
                    AddMapping<int>("levels_to_skip", () => levelsToSkip);
                }
            }

            public int startLevelNumber;
            public int finishLevelNumber;
            public SkipSetting[] skipSettings;

            protected override void AddMappings()
            {
                AddMapping<int>("start_level_number", () => startLevelNumber);
                AddMapping<int>("finish_level_number", () => finishLevelNumber);
                AddMapping<SkipSetting[]>("skip_settings", () => skipSettings);
            }
        }

        public string abGroup;
        public XPSystemSettings xpSystemSettings;
        public SubscriptionSettings subscriptionSettings;
        public OnboardingLevelSkipSettings onboardingLevelSkipSettings;

        public GameSettings() : base()
        {
        }

        /// <summary>
        /// The nested settings start empty (AddMapping's init), so they are never null.
        /// </summary>
        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<string>("ab_group", () => abGroup);
            AddMapping<XPSystemSettings>("xp_system_settings", () => xpSystemSettings);
            AddMapping<SubscriptionSettings>("subscription_settings", () => subscriptionSettings);
            AddMapping<OnboardingLevelSkipSettings>("onboarding_level_skip_settings", () => onboardingLevelSkipSettings);
        }
    }
}
