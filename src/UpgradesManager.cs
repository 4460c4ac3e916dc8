/*
 * Keeps the game's upgrade definitions and turns saved upgrade levels into costs and earnings. On
 * startup events it asks a server for upgrades, and matches each reply entry to a serialized
 * scriptable definition by comparing the id name. Levels are not held here but in save data under
 * one key per id. Cost and earnings queries build tables of cumulative multipliers on first use
 * and rebuild them after each server reply. A prestige reset sets every non-prestige level to zero
 * and then raises the reset and updated events.
 */
using UnityEngine;
using Core.Utils;
using Core.Events;

public class UpgradesManager : MonoSingleton<UpgradesManager>, UpgradesServer.IDelegate
{
    /// <summary>
    /// Indexed by UpgradeId. From FISHERMAN0 upward, each slot holds the running product of every
    /// fisherman multiplier up to and including that id.
    /// </summary>
    private Core.BigInteger[] m_precalculatedValues;
    /// <summary>
    /// Entry i is the product of the bait multipliers of levels 0 through i. For example,
    /// multipliers 2 and 3 give [2, 6].
    /// </summary>
    private Core.BigInteger[] m_precalculatedBaitEarningMultipliers;
    [SerializeField] private UpgradeScriptable[] m_scriptableUpgrades;
    private UpgradeData[] m_upgrades;
    private UpgradesServer m_server;
    /// <summary>
    /// Marks the two tables as built. GotUpgrades clears it so that the tables are rebuilt from new
    /// server data.
    /// </summary>
    private bool m_precalculatedFishermanMultiplier = false;
    private bool m_rodBoostIsActive = false;

    public UpgradesManager()
    {
    }

    protected override void Init()
    { 
    }

    private void PrecalculateValues()
    {
        if(!m_precalculatedFishermanMultiplier)
        {
            m_precalculatedValues = new Core.BigInteger[(int) UpgradeId.NUM_OF];
            Core.BigInteger value = 1;
            // Every id from FISHERMAN0 up must have loaded data. Slots below it stay unset.
            for(int i = (int) UpgradeId.FISHERMAN0; i < m_precalculatedValues.Length; ++i)
            {
                UpgradeData upgradeData = m_upgrades[i];
                // The float multiplier keeps one decimal place: it is scaled by 10 and cast to
                // int, and the product is then divided by 10. For example, with multiplier 2.5 and
                // value 4, the step gives 4 * 25 / 10 = 10.
                value = value * (int) (upgradeData.serverData.upgradeLevels[0].parameters.fishermenEarningsMultiplier * 10f) / 10;
                m_precalculatedValues[i] = value;
            }

            value = 1;
            UpgradeData baitUpgradeData = m_upgrades[(int) UpgradeId.BAIT];
            int numUpgrades = baitUpgradeData.serverData.upgradeLevels.Length;
            m_precalculatedBaitEarningMultipliers = new Core.BigInteger[numUpgrades];
            for(int i = 0; i < numUpgrades; ++i)
            {
                value *= baitUpgradeData.serverData.upgradeLevels[i].parameters.baitEarningsMultiplier;
                m_precalculatedBaitEarningMultipliers[i] = value;
            }

            m_precalculatedFishermanMultiplier = true;
        }
    }

    private Core.BigInteger GetPrecalculatedMultiplier(UpgradeId id)
    {
        return m_precalculatedValues[(int) id];
    }

    protected override void Awake()
    {
        base.Awake();

        // Both events lead to a new server request, so upgrades can be fetched more than once and
        // each reply replaces the data.
        GameEvents.KittyInitialized += RequestUpgrades;
        GameEvents.PrestigeReset += HandlePrestigeReset;
        MarketEvents.ProductsFetched += RequestUpgrades;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEvents.KittyInitialized -= RequestUpgrades;
        GameEvents.PrestigeReset -= HandlePrestigeReset;
        MarketEvents.ProductsFetched -= RequestUpgrades;
    }

    public void RequestUpgrades()
    {
        // Each request builds a fresh server object with this manager as its delegate; the answer
        // arrives in GotUpgrades.
        m_server = new UpgradesServer(this);
        m_server.RequestUpgrades();
    }

    void HandlePrestigeReset()
    {
        Reset();
    }

    private void Reset()
    {
        for(int i = 0; i < (int) UpgradeId.NUM_OF; i++)
        {
            UpgradeId id = (UpgradeId) i;
            // Looks up data for every id, so upgrades must already have been received.
            GroupType groupType = GetUpgradeData(id).scriptableData.type;
            // Prestige levels survive a prestige reset; every other group goes back to 0.
            if(groupType != GroupType.PRESTIGE)
                SaveDataManager.SetInt("upgrade_level_", id.ToString(), 0);
        }

        GameEvents.SendUpgradesResetEvent();
        GameEvents.SendUpdatedUpgradesEvent();
    }

    public bool GetRodBoostActive()
    {
        return m_rodBoostIsActive;
    }

    public void SetRodBoostActive(bool active)
    {
        m_rodBoostIsActive = active;
    }

    public UpgradeData GetUpgradeData(UpgradeId upgradeId)
    {
        return m_upgrades[(int) upgradeId];
    }

    public GroupType GetUpgradeGroup(UpgradeId upgradeId)
    {
        return m_upgrades[(int) upgradeId].scriptableData.type;
    }

    public int GetLevel(UpgradeId upgradeId)
    {
        return SaveDataManager.GetInt("upgrade_level_", upgradeId.ToString(), 0);
    }

    public int IncreaseUpgradeLevel(UpgradeId upgradeId)
    {
        // Reads the saved level, adds one, writes it back and returns the new level.
        int level = SaveDataManager.GetInt("upgrade_level_", upgradeId.ToString(), 0);
        level++;
        SaveDataManager.SetInt("upgrade_level_", upgradeId.ToString(), level);

        return level;
    }
    
    public Core.BigInteger GetEarningsPerSecond(UpgradeId upgradeId, int level = -1)
    {
        PrecalculateValues();

        UpgradeData upgradeData = m_upgrades[(int) upgradeId];
        // -1 stands for the level currently saved for this id.
        if(level == -1)
        {
            level = GetLevel(upgradeId);
        }

        if(upgradeData.scriptableData.type == GroupType.FISHERMAN || upgradeData.scriptableData.type == GroupType.PRESTIGE)
        {            
            Core.BigInteger multiplier = GetPrecalculatedMultiplier(upgradeId);

            // Earnings grow linearly with level, or with level squared when the exponential
            // fisherman setting is on. For example, level 3 with multiplier 10 gives 30, or 90.
            // Groups other than fisherman and prestige earn 0.
            Core.BigInteger value = multiplier * level;
            var settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
            if (settings.gameplaySettings.abExponentialFisherman)
            {
                value *= level;
            }
            return value;
        }

        return 0;
    }

    public int GetUnlockLevel(UpgradeId upgradeId)
    {
        UpgradeData upgradeData = m_upgrades[(int) upgradeId];
        if(upgradeData.scriptableData.type == GroupType.PRESTIGE)
        {
            // Only prestige upgrades have an unlock level, read from their first level entry;
            // every other group returns 0.
            var upgradeLevel = upgradeData.serverData.upgradeLevels[0];
            return upgradeLevel.parameters.prestigeUnlockLevel;

        }

        return 0;
    }

    // PRODUCTION ---    
    public Core.BigInteger GetTargetEarningsPerFish(int baitlevel = -1)
    {
        PrecalculateValues();

        baitlevel = baitlevel == -1 ? GetLevel(UpgradeId.BAIT) : baitlevel;
        // A bait level past the end of the table uses the last entry. When rod scaling is on, the
        // value is then multiplied by the rod level plus one.
        var value = m_precalculatedBaitEarningMultipliers[Mathf.Min(m_precalculatedBaitEarningMultipliers.Length - 1, baitlevel)];
        var idleFishingGameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        if (idleFishingGameSettings.gameplaySettings.rodSettings.abScaleEarningByRodLevel)
        {
            value = value * (GetLevel(UpgradeId.ROD) + 1);
        }
        return value;
    }

    private Core.BigInteger GetFishermanUpgradeSumatory(int level)
    {
        Core.BigInteger sum;
        Core.BigInteger multiplied_level = level;
        var gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        if (gameSettings.gameplaySettings.abExponentialFisherman)
        {
            // Closed form of the sum of k squared for k from 0 to n-1, which matches the earnings
            // at level squared. For n = 3 it gives 5 * 6 / 6 = 5 = 0 + 1 + 4.
            sum = (2 * multiplied_level - 1) * (multiplied_level * multiplied_level - multiplied_level) / 6;
        }
        else
        {
            // Sum of k for k from 0 to n-1. For n = 3 it gives 3.
            sum = (multiplied_level - 1) * multiplied_level / 2;
        }
        return sum;
    }

    public Core.BigInteger GetUpgradeCost(UpgradeId upgradeId, int level = -1)
    {
        PrecalculateValues();
        
        UpgradeData upgradeData = m_upgrades[(int) upgradeId];

        if(level == -1)
        {
            level = GetLevel(upgradeId);
        }

        if(upgradeData.scriptableData.type == GroupType.FISHERMAN || upgradeData.scriptableData.type == GroupType.PRESTIGE)
        {
            // For FISHERMAN and PRESTIGE upgrade
            var upgradeLevel = upgradeData.serverData.upgradeLevels[0];
            int initialCost = upgradeLevel.parameters.fishermenUnlockCostMultiplier;
            int levelUpCost = upgradeLevel.parameters.fishermenLevelUpCostMultiplier;

            Core.BigInteger multiplier = GetPrecalculatedMultiplier(upgradeId);

            // Passing level + 1 sums the per-level factors from 0 through the current level. For
            // example, at level 2 in linear mode the sum is 3, and the cost is multiplier *
            // (levelUpCost * 3 + initialCost).
            Core.BigInteger sum = GetFishermanUpgradeSumatory(level + 1);
            return multiplier * (levelUpCost * sum + initialCost);
        }
        else if(upgradeData.scriptableData.upgradeId == UpgradeId.BAIT)
        {
            // For BAIT upgrade
            var upgradeLevel = upgradeData.serverData.upgradeLevels[Mathf.Min(upgradeData.serverData.upgradeLevels.Length - 1, level)];
            var cost = upgradeLevel.parameters.baitCostMultiplier;

            return cost * GetTargetEarningsPerFish(level);
        }
        else if(upgradeData.scriptableData.upgradeId == UpgradeId.ROD)
        {
            // The first rod level costs a flat 1.
            if (level == 0)
            {
                return 1;
            }
            IdleFishingServerObjects.IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
            var upgradeLevel = upgradeData.serverData.upgradeLevels[0];
            int rodLevelToMaxCatchRate = settings.gameplaySettings.rodSettings.rodLevelToMaxCatchRate;
            int rodCostMultiple = upgradeLevel.parameters.rodCostMultiplier;
            double reverseCostCurveScale = 1d / System.Math.Round(settings.gameplaySettings.rodSettings.costCurveScale,5);

            // The curve is exp((level + 1 - rodLevelToMaxCatchRate) / costCurveScale), with the
            // scale rounded to five decimals, so it reaches 1 at the catch-rate level.
            double baseCurve = System.Math.Exp(reverseCostCurveScale * (level + 1 - rodLevelToMaxCatchRate));
            // The cast truncates toward zero. For example, log10(0.05) = -1.30 gives order -1.
            int order = (int)System.Math.Log10(baseCurve);
            // The int cast multiplied by the 10 to increase the precision.
            int mantissa = (int)(baseCurve * System.Math.Pow(10, Mathf.Abs(order - 3)));
            // Continuing the example, the power is 10^4, so the mantissa is 500 and the divisor
            // 10000. The result is about FISHERMAN24's cost * 0.05 * rodCostMultiple.
            Core.BigInteger mantissaDivisor = Core.BigInteger.Pow(10, Mathf.Abs(order - 3));
            // Recursive call that prices the rod from FISHERMAN24's cost at that upgrade's current
            // level.
            Core.BigInteger fisherman24Cost = GetUpgradeCost(UpgradeId.FISHERMAN24);
            return fisherman24Cost * mantissa * rodCostMultiple / mantissaDivisor;
        }

        return 0;
    }
    
    public void GotUpgrades(Evrario.EvrarioUpgrade[] upgrades, bool cached)
    {
        // The array is replaced on every reply. Ids with no matching server entry stay null.
        m_upgrades = new UpgradeData[(int) UpgradeId.NUM_OF];

        foreach(Evrario.EvrarioUpgrade upgrade in upgrades)
        {
            UpgradeScriptable scriptableUpgrade = null;
            for(int i = 0; i < m_scriptableUpgrades.Length && scriptableUpgrade == null; ++i)
            {
                // Matches a server entry to a definition by comparing the enum name with the
                // client id. Entries with no match are skipped.
                if(m_scriptableUpgrades[i].upgradeId.ToString() == upgrade.clientID)
                {
                    scriptableUpgrade = m_scriptableUpgrades[i];
                }
            }

            if(scriptableUpgrade == null)
            {
                continue;
            }

            UpgradeData newData = new UpgradeData();
            newData.scriptableData = scriptableUpgrade;
            // The as-cast gives null if the server object is not an IdleFishingUpgrade.
            newData.serverData = upgrade as IdleFishingServerObjects.IdleFishingUpgrade;
            m_upgrades[(int) scriptableUpgrade.upgradeId] = newData;
        }

        m_precalculatedFishermanMultiplier = false;
        PrecalculateValues();

        GameEvents.SendUpdatedUpgradesEvent();
    }
}
