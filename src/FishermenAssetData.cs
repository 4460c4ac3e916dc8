using Core.Localisation;
using Core.Utils;
using static IdleFishingServerObjects.IdleFishingUpgrade;
using UnityEngine;

[CreateAssetMenu(menuName = "FishermenAssetsData")]
public class FishermenAssetData : ScriptableObject
{
    /// <summary>
    /// These values must match the prestigeModel strings sent by the server.
    /// FishermenManager.GetPrestigeParent repeats them as literals, so keep both in sync.
    /// </summary>
    public const string WHALE     = "whale";
    public const string MERMAID   = "mermaid";
    public const string SCUBA     = "scuba";
    public const string SEALION   = "seaLion";
    public const string DOLPHIN   = "dolphin";

    public Fisherman[] fishermanModels;
    public Sprite[] fishermanAvatars;
    public Boat[] boatsModels;
    
    [SerializeField] private PrestigeFisherman whale;
    [SerializeField] private PrestigeFisherman mermaid;
    [SerializeField] private PrestigeFisherman scuba;
    [SerializeField] private PrestigeFisherman seaLion;
    [SerializeField] private PrestigeFisherman dolphin;

    [SerializeField] private Sprite whaleIcon;
    [SerializeField] private Sprite mermaidIcon;
    [SerializeField] private Sprite scubaIcon;
    [SerializeField] private Sprite seaLionIcon;
    [SerializeField] private Sprite dolphinIcon;

    /// <summary>
    /// Only the first upgrade level's parameters are read. fishermanModel is an index into
    /// fishermanModels, and an out-of-range value throws. Returns null for upgrades outside the
    /// FISHERMAN group.
    /// </summary>
    public Fisherman GetFishermanModel(UpgradeId upgradeId)
    {
        UpgradeData data = UpgradesManager.Instance.GetUpgradeData(upgradeId);
        IdleFishingUpgradeLevel level = data.serverData.upgradeLevels[0];

        if (data.scriptableData.type == GroupType.FISHERMAN)
        {
            return fishermanModels[level.parameters.fishermanModel];
        }

        return null;
    }

    public Sprite GetFishermanAvatar(UpgradeId upgradeId)
    {
        UpgradeData data = UpgradesManager.Instance.GetUpgradeData(upgradeId);
        IdleFishingUpgradeLevel level = data.serverData.upgradeLevels[0];

        if (data.scriptableData.type == GroupType.FISHERMAN)
        {
            // Indexed like fishermanModels, so the two arrays must stay parallel.
            return fishermanAvatars[level.parameters.fishermanModel];
        }

        return null;
    }

    public PrestigeFisherman GetPrestigeModel(UpgradeId upgradeId)
    {
        UpgradeData data = UpgradesManager.Instance.GetUpgradeData(upgradeId);
        IdleFishingUpgradeLevel level = data.serverData.upgradeLevels[0];
        
        if (data.scriptableData.type == GroupType.PRESTIGE)
        {
            // An unknown prestigeModel falls through and returns null.
            switch (level.parameters.prestigeModel)
            {
                case WHALE:
                    return whale;
                case SCUBA:
                    return scuba;
                case SEALION:
                    return seaLion;
                case DOLPHIN:
                    return dolphin;
                case MERMAID:
                    return mermaid;
            }
        }

        return null;
    }

    public string GetPrestigeName(UpgradeId upgradeId)
    {
        UpgradeData data = UpgradesManager.Instance.GetUpgradeData(upgradeId);
        IdleFishingUpgradeLevel level = data.serverData.upgradeLevels[0];
        
        if (data.scriptableData.type == GroupType.PRESTIGE)
        {
            // The key is built from the raw model string, so "whale" looks up
            // "Upgrade.Prestigewhale".
            return TextManager.Get($"Upgrade.Prestige{level.parameters.prestigeModel}");
        }

        return null;
    }

    public Sprite GetPrestigeSprite(UpgradeId upgradeId)
    {
        UpgradeData data = UpgradesManager.Instance.GetUpgradeData(upgradeId);
        IdleFishingUpgradeLevel level = data.serverData.upgradeLevels[0];
        
        if (data.scriptableData.type == GroupType.PRESTIGE)
        {
            switch (level.parameters.prestigeModel)
            {
                case WHALE:
                    return whaleIcon;
                case SCUBA:
                    return scubaIcon;
                case SEALION:
                    return seaLionIcon;
                case DOLPHIN:
                    return dolphinIcon;
                case MERMAID:
                    return mermaidIcon;
            }
        }

        return null;
    }
}
