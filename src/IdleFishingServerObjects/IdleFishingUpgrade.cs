using System;
using System.Collections;
using System.Collections.Generic;

namespace IdleFishingServerObjects
{
    public class IdleFishingUpgrade : Evrario.EvrarioUpgrade
    {
        public IdleFishingServerObjects.IdleFishingUpgrade.IdleFishingUpgradeLevel[] upgradeLevels;
        public bool upgradeIndefinately;
        public class IdleFishingUpgradeLevel
        {
            public IdleFishingServerObjects.IdleFishingUpgrade.Parameters parameters;
        }
        public class Parameters
        {
            public string baitFishName;
            public int baitEarningsMultiplier;
            public int baitCostMultiplier;
            public int fishermanModel;
            public string prestigeModel;
            public int fishermenNeeded;
            public float fishermenEarningsMultiplier;
            public int fishermenUnlockCostMultiplier;
            public int fishermenLevelUpCostMultiplier;
            public int prestigeUnlockLevel;
            public int rodCostMultiplier;
        }
    }
}
