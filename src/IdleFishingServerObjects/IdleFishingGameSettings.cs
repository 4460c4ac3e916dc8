using System;
using System.Collections;
using System.Collections.Generic;

namespace IdleFishingServerObjects
{
    public class IdleFishingGameSettings
    {
        public IdleFishingServerObjects.IdleFishingGameSettings.GameplaySettings gameplaySettings;
        public IdleFishingServerObjects.IdleFishingGameSettings.FTUESettings ftueSettings;
        public IdleFishingServerObjects.IdleFishingGameSettings.LevelSettings levelSettings;
        public IdleFishingServerObjects.IdleFishingGameSettings.WhileYouAreAwayTimes whileYouAreAwayTimes;
        public IdleFishingServerObjects.IdleFishingGameSettings.MoneyEarnedSettings moneyEarnedSettings;
        public class GameplaySettings
        {
            public IdleFishingServerObjects.IdleFishingGameSettings.GameplaySettings.RodSettings rodSettings;
            public IdleFishingServerObjects.IdleFishingGameSettings.BoostSettings boostSettings;
            public IdleFishingServerObjects.IdleFishingGameSettings.BaitSettings baitSettings;
            public IdleFishingServerObjects.IdleFishingGameSettings.PiggyBankSettings piggyBankSettings;
            public IdleFishingServerObjects.IdleFishingGameSettings.LimitedOfferSettings limitedOfferSettings;
            public IdleFishingServerObjects.IdleFishingGameSettings.CameraZoomingSettings cameraZoomingSettings;
            public IdleFishingServerObjects.IdleFishingGameSettings.FisherMenSettings fisherMenSettings;
            public float seagullSpeedMultiplier;
            public float balloonSpeedMultiplier;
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
            public class RodSettings
            {
                public float catchRateStretchX;
                public float catchRateStretchY;
                public float catchRateMoveX;
                public float catchRateMoveY;
                public bool catchRateOverOneGivesMoreFish;
                public float boostDuration;
                public float boostStrength;
                public int rodLevelToMaxCatchRate;
                public double costCurveScale;
                public bool abScaleEarningByRodLevel;
            }
        }
        public class BoostSettings
        {
            public IdleFishingServerObjects.IdleFishingGameSettings.BoostSettings.TrawlerSettings trawler;
            public class AutoTapSettings
            {
                public float tapRate;
            }
            public class NukeSettings
            {
                public long earningTime;
                public int numFish;
            }
            public class GrenadeSettings
            {
                public long earningTime;
                public int numFish;
            }
            public class TrawlerSettings
            {
                public long earningTime;
                public int numFish;
            }
        }
        public class BaitSettings
        {
            public int baitLowerPercent;
            public int baitUpperPercent;
        }
        public class PiggyBankSettings
        {
            public long timeSinceBootBeforeShow;
            public long timeSinceInstall;
            public long timeSinceSeenToTrigger;
            public long timeSinceLastBoughtToTrigger;
            public int collectedMultiplier;
            public int purchasedMultiplier;
        }
        public class LimitedOfferSettings
        {
            public IdleFishingServerObjects.IdleFishingGameSettings.FlyinObjectSettings seagull;
            public IdleFishingServerObjects.IdleFishingGameSettings.FlyinObjectSettings balloon;
            public IdleFishingServerObjects.IdleFishingGameSettings.LimitedOfferSettings.DoubleSpeedOfferSettings doubleSpeed;
            public IdleFishingServerObjects.IdleFishingGameSettings.LimitedOfferSettings.InstantCashOfferSettings instantCash;
            public class DoubleSpeedOfferSettings
            {
                public long time;
                public int rewardAdMultiplier;
                public int interstitialMultiplier;
            }
            public class InstantCashOfferSettings
            {
                public long minValue;
                public long interstitialOfflineTime;
                public long rewardAdOfflineTime;
            }
        }
        public class FlyinObjectSettings
        {
            public float appearanceWeight;
            public float appearanceDelay;
            public float firstAppearanceDelay;
            public int tutorialThreshold;
            public int repeatedTutorialThreshold;
        }
        public class CameraZoomingSettings
        {
            public float tapAddedWeight;
            public long depletionDelay;
            public float depletionRatio;
            public float smoothRatio;
            public float weightThreshold;
            public float weightTarget;
            public float zoomOrthoSize;
        }
        public class FisherMenSettings
        {
            public IdleFishingServerObjects.IdleFishingGameSettings.StationSettings rod;
            public IdleFishingServerObjects.IdleFishingGameSettings.StationSettings plunger;
            public IdleFishingServerObjects.IdleFishingGameSettings.StationSettings crane;
            public IdleFishingServerObjects.IdleFishingGameSettings.StationSettings net;
            public IdleFishingServerObjects.IdleFishingGameSettings.StationSettings dolphin;
            public IdleFishingServerObjects.IdleFishingGameSettings.StationSettings mermaid;
            public IdleFishingServerObjects.IdleFishingGameSettings.StationSettings scuba;
            public IdleFishingServerObjects.IdleFishingGameSettings.StationSettings whale;
            public IdleFishingServerObjects.IdleFishingGameSettings.StationSettings seaLion;
            public int maximumFishingSpeedLevel;
            public int maximumFishAmountLevel;
            public int maximumVarietyLevel;
        }
        public class StationSettings
        {
            public long minDelay;
            public long maxDelay;
            public int minFish;
            public int maxFish;
        }
        public class FTUESettings
        {
            public int highlightTabForXBoots;
            public long tapReminderDelay;
            public int minTapsStep0;
        }
        public class LevelSettings
        {
            public float unlockWeight;
            public float upgradeWeight;
            public float xpToLevelUp;
        }
        public class WhileYouAreAwayTimes
        {
            public long minTime;
            public long maxTime;
        }
        public class MoneyEarnedSettings
        {
            public long timeBeforePopup;
        }
    }
}
