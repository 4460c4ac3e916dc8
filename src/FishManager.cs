/*
 * Maps bait upgrade levels to fish prefab indices and spawns fish from those prefabs. Initialise
 * runs on each UpdatedUpgrades event and matches every bait level's baitFishName against the
 * prefab names in m_types. SpawnRandomFish rolls a level from the bait level, and
 * SpawnFishermenFish rolls one from a variety ratio. Both go through InstantiateFish, which turns
 * the level into a prefab index, instantiates it under the parent and flings it. Until the first
 * UpdatedUpgrades event the map is empty, so every spawn uses prefab 0.
 */
using Core.Utils;
using IdleFishingServerObjects;
using UnityEngine;

public class FishManager : MonoSingleton<FishManager>
{
    public const int MAX_BAIT_LEVEL = 40;
    public const string BOATLINE4 = "BoatLine4";
    public const string BOATLINE3 = "BoatLine3";
    public const string BOATLINE2 = "BoatLine2";
    public const string BOATLINE1 = "BoatLine1";
    public const string SEALINE2 = "SeaLine2";

    [SerializeField]
    private FishTypes m_types;

    /// <summary>
    /// Keyed by position in the server upgradeLevels array. Entries are overwritten but never
    /// removed, so keys from earlier upgrade data stay in the map.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> m_levelToFishIndex = new System.Collections.Generic.Dictionary<int, int>();

    protected override void Init()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        GameEvents.UpdatedUpgrades += Initialise;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.UpdatedUpgrades -= Initialise;
    }

    private void Initialise()
    {
        UpgradeData baitUpgraderdata = UpgradesManager.Instance.GetUpgradeData(UpgradeId.BAIT);
        for (int i = 0, len = baitUpgraderdata.serverData.upgradeLevels.Length; i < len; ++i)
        {
            IdleFishingUpgrade.IdleFishingUpgradeLevel level = baitUpgraderdata.serverData.upgradeLevels[i];
            for (int j = 0; j < m_types.fish.Length; ++j)
            {
                // If several prefabs share a name, the later index overwrites the earlier one, so
                // the last match wins.
                if (m_types.fish[j].name == level.parameters.baitFishName)
                {
                    m_levelToFishIndex[i] = j;
                }
            }
        }
    }

    public SeaObjectFish SpawnRandomFish(int baitLevel, string sortingLayer = BOATLINE1, Transform parent = null, SeaObject.Direction direction = SeaObject.Direction.NONE, bool rewardInFall = true, bool isPlayer = false, bool explosion = false)
    {
        // The int overload of Random.Range excludes its max, so baitLevel 3 yields a level from 0
        // to 3 inclusive.
        int type = Random.Range(0, baitLevel + 1);

        SeaObjectFish fish = InstantiateFish(type, sortingLayer, parent, direction, isPlayer, explosion);

        // Only this path calls Configure; fish from SpawnFishermenFish are flung without it.
        fish.Configure(type, baitLevel, rewardInFall);
        fish.SetSortingLayer(sortingLayer);

        return fish;
    }

    public SeaObjectFish SpawnFishermenFish(float varietyRatio, string sortingLayer = BOATLINE1, Transform parent = null, SeaObject.Direction direction = SeaObject.Direction.NONE, bool isPlayer = false)
    {
        // Lerp clamps its t to 0..1, so a varietyRatio above 1 acts as 1. With 10 mapped levels
        // and a roll of 0.45, this gives 4.5, truncated to 4. A roll of exactly 1 gives 10, which
        // has no entry and falls back to prefab 0.
        int type = (int)Mathf.Lerp(0.0f, m_levelToFishIndex.Count, Random.Range(0.0f, varietyRatio));

        SeaObjectFish fish = InstantiateFish(type, sortingLayer, parent, direction, isPlayer);
        fish.SetSortingLayer(sortingLayer);

        return fish;
    }

    private SeaObjectFish InstantiateFish(int fishLevel, string sortingLayer, Transform parent, SeaObject.Direction direction, bool isPlayer, bool explosion = false)
    {
        int index = 0;
        // A level with no matching bait fish, or one rolled before Initialise has run, falls back
        // to the first prefab.
        if (m_levelToFishIndex.ContainsKey(fishLevel))
        {
            index = m_levelToFishIndex[fishLevel];
        }
        
        SeaObjectFish fish = Instantiate(m_types.fish[index], parent);
        fish.Fling(direction, isPlayer, explosion);

        return fish;
    }
}
