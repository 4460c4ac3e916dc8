using System;
using Evrario;

namespace IdleFishingServerObjects
{
    /// <summary>
    /// One of the game's upgrades as the server describes it; clientID is the UpgradeId name.
    /// Level n of the upgrade is bought with the parameters of upgradeLevels[n]; an upgrade that
    /// upgrades indefinitely goes on past the last entry, and the game then reads the entries it
    /// needs (often only the first).
    /// </summary>
    [Serializable]
    public class IdleFishingUpgrade : EvrarioUpgrade
    {
        [Serializable]
        public class IdleFishingUpgradeLevel : ServerObjectBase
        {
            public Parameters parameters;

            protected override void AddMappings()
            {
                AddMapping<Parameters>("parameters", () => parameters);
            }
        }

        /// <summary>
        /// Each kind of upgrade reads its own parameters: bait the bait ones, rod the rod one,
        /// fishermen and prestige creatures the fishermen ones (prestige also the prestige ones).
        /// </summary>
        [Serializable]
        public class Parameters : ServerObjectBase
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

            protected override void AddMappings()
            {
                AddMapping<string>("bait_fish_name", () => baitFishName);
                AddMapping<int>("bait_earnings_multiplier", () => baitEarningsMultiplier);
                AddMapping<int>("bait_cost_multiplier", () => baitCostMultiplier);
                AddMapping<int>("fisherman_model", () => fishermanModel);
                AddMapping<string>("prestige_model", () => prestigeModel);
                AddMapping<int>("fishermen_needed", () => fishermenNeeded);
                AddMapping<float>("fishermen_earnings_multiplier", () => fishermenEarningsMultiplier);
                AddMapping<int>("fishermen_unlock_cost_multiplier", () => fishermenUnlockCostMultiplier);
                AddMapping<int>("fishermen_level_up_cost_multiplier", () => fishermenLevelUpCostMultiplier);
                AddMapping<int>("prestige_unlock_level", () => prestigeUnlockLevel);
                AddMapping<int>("rod_cost_multiplier", () => rodCostMultiplier);
            }
        }

        public IdleFishingUpgradeLevel[] upgradeLevels;
        public bool upgradeIndefinately;

        public IdleFishingUpgrade() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<IdleFishingUpgradeLevel[]>("upgrade_levels", () => upgradeLevels);
            AddMapping<bool>("upgrade_indefinately", () => upgradeIndefinately);
        }
    }
}
