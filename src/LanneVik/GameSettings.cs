using System;
using System.Collections;
using System.Collections.Generic;

namespace LanneVik
{
    public class GameSettings : Evrario.ServerObjectDocument
    {
        public string abGroup;
        public LanneVik.GameSettings.XPSystemSettings xpSystemSettings;
        public LanneVik.GameSettings.SubscriptionSettings subscriptionSettings;
        public class XPSystemSettings
        {
            public bool xpSystemOn;
            public float xpBarValueToGivePerFrame;
            public float xpBarMaxWaitTime;
            public bool giveRemainingXpAfterLevelUp;
        }
        public class SubscriptionSettings
        {
            public int showSubscriptionButtonAfterXDays;
        }
        public class OnboardingLevelSkipSettings
        {
            public int startLevelNumber;
            public int finishLevelNumber;
            public LanneVik.GameSettings.OnboardingLevelSkipSettings.SkipSetting[] skipSettings;
            public class SkipSetting
            {
                public int failCount;
                public int levelsToSkip;
            }
        }
    }
}
