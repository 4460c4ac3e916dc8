using System;
using Core.Utils;
using static IdleFishingServerObjects.IdleFishingUpgrade;
using System.Collections.Generic;
using Core;
using UI.Popups;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// boatId is -1 until a boat is assigned; -1 is also the default when nothing was saved.
/// </summary>
public class FishermanProfile
{
    public int level;
    public UpgradeId upgradeId;
    public int fishermanId;
    public int boatId;
    public BigInteger earningsPerSecond;
}

public class FishermenManager : MonoSingleton<FishermenManager>
{
    /// <summary>
    /// Fisherman ids (upgradeId - FISHERMAN0) index m_fishermanObjects, so they must stay below this.
    /// Initial restore waits until this many fisherman upgrades have been reported.
    /// </summary>
    public const int FISHERMAN_NUMBER = 25;
    
    /// <summary>
    /// Also the seat count of each boat in AssignNewBoat. With 5 boats of 5 seats, all 25 fishermen
    /// fit. boatsModels needs one prefab per crew size from 1 to 5.
    /// </summary>
    private const int BOAT_NUMBER = 5;
    /// <summary>
    /// Prestige ids (upgradeId - PRESTIGE0) index m_prestigeObjects and must be 0..4.
    /// </summary>
    private const int PRESTIGE_NUMBER = 5;
    
    [SerializeField] private FishermenAssetData m_assetData = null;

    [SerializeField] private Transform[] m_boatParents;
    
    [SerializeField] private Transform m_whaleParent; 
    [SerializeField] private Transform m_dolphinParent; 
    [SerializeField] private Transform m_scubaParent; 
    [SerializeField] private Transform m_sealParent;
    [SerializeField] private Transform m_mermaidParent; 
    
    /// <summary>
    /// Guards against the same upgrade being initialised twice if the event repeats.
    /// </summary>
    private HashSet<UpgradeId> m_initializedUpgrades = new HashSet<UpgradeId>();
    private int m_initializedFishermen = 0;
    private int m_boatedFishermen = 0;

    private List<int>[] m_boatLink = new List<int>[BOAT_NUMBER];
    private List<FishermanProfile> m_unboatedFishermen = new List<FishermanProfile>();

    // Stores active boats GameObject
    private Boat[] m_boatsObjects = new Boat[BOAT_NUMBER];

    // Stores active fishermen GameObject
    private Fisherman[] m_fishermanObjects = new Fisherman[FISHERMAN_NUMBER];
    
    // Stores active prestige Gameobjects
    private PrestigeFisherman[] m_prestigeObjects = new PrestigeFisherman[PRESTIGE_NUMBER];


    private bool m_initialDataInitialized = false;

    protected override void Init()
    {
        
    }

    protected override void Awake()
    {
        base.Awake();

        for (int i = 0; i < BOAT_NUMBER; i++)
        {
            m_boatLink[i] = new List<int>();
        }

        GameEvents.UpgradeInitialised += GameEventsUpgradeInitialised;
        GameEvents.UpgradePurchased += GameEventsUpgradePurchased;
        GameEvents.UpgradesReset += UpgradesReset;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        
        GameEvents.UpgradeInitialised -= GameEventsUpgradeInitialised;
        GameEvents.UpgradePurchased -= GameEventsUpgradePurchased;
        GameEvents.UpgradesReset -= UpgradesReset;
    }

    /// <summary>
    /// Removes everything parented under the boat anchors and clears all boat and fisherman
    /// bookkeeping. m_boatParents needs at least BOAT_NUMBER entries.
    /// </summary>
    public void UpgradesReset()
    {
        for (int i = 0; i < m_boatsObjects.Length; i++)
        {
            Transform boat = m_boatParents[i];
            int numChildren = boat.childCount;
            for (int j = numChildren -1; j >= 0; j--)
            {
                Transform child = boat.GetChild(j);
                Destroy(child.gameObject);
            }
        }

        for (int i = 0; i < m_boatLink.Length; i++)
        {
            m_boatLink[i].Clear();
        }

        for (int i = 0; i < m_boatsObjects.Length; i++)
        {
            m_boatsObjects[i] = null;
        }

        for (int i = 0; i < m_fishermanObjects.Length; i++)
        {
            m_fishermanObjects[i] = null;
        }

        m_unboatedFishermen.Clear();
        m_initializedFishermen = 0;
        m_boatedFishermen = 0;

    }

    /// <summary>
    /// Includes fishermen not yet on a boat, plus every prestige creature.
    /// </summary>
    public BigInteger GetTotalEarningsPerSecond()
    {
        BigInteger total = 0;
        foreach (var fm in m_fishermanObjects)
        {
            if (fm != null)
                total += fm.Profile.earningsPerSecond;
        }
        foreach (var pm in m_prestigeObjects)
        {
            if (pm != null)
                total += pm.Profile.earningsPerSecond;
        }
        return total;
    }

    public Sprite GetFishermanAvatar(UpgradeId upgradeId)
    {
        return m_assetData.GetFishermanAvatar(upgradeId);
    }

    public Sprite GetPrestigeImage(UpgradeId upgradeId)
    {
        return m_assetData.GetPrestigeSprite(upgradeId);
    }

    public string GetPrestigeName(UpgradeId upgradeId)
    {
        return m_assetData.GetPrestigeName(upgradeId);
    }

    /// <summary>
    /// Counts only fishermen with a boat; FishermenCount counts every created fisherman.
    /// </summary>
    public int GetNumFishermen()
    {
        return m_boatedFishermen;
    }

    private void GameEventsUpgradeInitialised(UpgradeId upgradeId)
    {
        if (!m_initializedUpgrades.Contains(upgradeId))
        {
            GroupType type = UpgradesManager.Instance.GetUpgradeGroup(upgradeId);
            if (type == GroupType.FISHERMAN)
            {
                InitializeFisherman(upgradeId);
            }
            else if (type == GroupType.PRESTIGE)
            {
                int level = UpgradesManager.Instance.GetLevel(upgradeId);
                
                if (level > 0)
                {
                    CreatePrestige(upgradeId, level);
                }
            }
            m_initializedUpgrades.Add(upgradeId);
        }

        // Checked after each event, but runs once: when the last fisherman upgrade has been
        // reported. Prestige upgrades do not count towards the threshold. The popup check comes
        // after the boats are restored.
        if (!m_initialDataInitialized && m_initializedFishermen >= FISHERMAN_NUMBER)
        {
            InitialFishermanDataGathered();
            m_initialDataInitialized = true;
            
            //Check for WhileWeRewardYou popup
            WhileYouWhereAwayPopupCheck();
        }
    }

    private void InitializeFisherman(UpgradeId upgradeId)
    {
        int level = UpgradesManager.Instance.GetLevel(upgradeId);

        if (level > 0)
        {
            // Relies on fisherman upgrade ids being contiguous from FISHERMAN0, so FISHERMAN0 + 3
            // gives id 3.
            int fishermanId = upgradeId - UpgradeId.FISHERMAN0;
            BigInteger earningPerSecond = UpgradesManager.Instance.GetEarningsPerSecond(upgradeId,-1);
            FishermanProfile fm = CreateFisherMan(upgradeId, fishermanId, level, earningPerSecond);
            
            // A saved boat is reused as is, without a new random roll.
            if (fm.boatId >= 0)
            {
                // We already have the boat where this Fisherman were on last time
                m_boatLink[fm.boatId].Add(fm.fishermanId);
                m_boatedFishermen++;
            }
            else
            {
                // We still need to find a boat for this Fisherman
                m_unboatedFishermen.Add(fm);
            }
        }

        // Counted even at level 0, so the threshold counts reported upgrades, not owned fishermen.
        m_initializedFishermen += 1;
    }

    private void CreatePrestige(UpgradeId upgradeId, int level)
    {
        int prestigeId = upgradeId - UpgradeId.PRESTIGE0;
        BigInteger earningPerSecond = UpgradesManager.Instance.GetEarningsPerSecond(upgradeId,-1);
        
        FishermanProfile profile = new FishermanProfile();
        profile.upgradeId = upgradeId;
        profile.fishermanId = prestigeId;
        profile.level = level;
        profile.earningsPerSecond = earningPerSecond;

        PrestigeFisherman modelAsset = m_assetData.GetPrestigeModel(upgradeId);
        Transform container = GetPrestigeParent(upgradeId);

        // Init must follow Instantiate in the same frame. The station's Start then runs Configure,
        // which reads the profile's level and earnings.
        PrestigeFisherman prestigeFisher = Instantiate(modelAsset, container);
        prestigeFisher.Init(profile);
        prestigeFisher.Intro();

        m_prestigeObjects[prestigeId] = prestigeFisher;
    }

    /// <summary>
    /// Same model strings as the FishermenAssetData constants.
    /// </summary>
    public Transform GetPrestigeParent(UpgradeId upgradeId)
    {
        UpgradeData data = UpgradesManager.Instance.GetUpgradeData(upgradeId);
        IdleFishingUpgradeLevel level = data.serverData.upgradeLevels[0];
        
        if (data.scriptableData.type == GroupType.PRESTIGE)
        {
            switch (level.parameters.prestigeModel)
            {
                case "whale":
                    return m_whaleParent;
                case "scuba":
                    return m_scubaParent;
                case "seaLion":
                    return m_sealParent;
                case "dolphin":
                    return m_dolphinParent;
                case "mermaid":
                    return m_mermaidParent;
            }
        }
        
        return null;
    }

    private void GameEventsUpgradePurchased(UpgradeId upgradeId)
    {
        GroupType type = UpgradesManager.Instance.GetUpgradeGroup(upgradeId);
        if (type == GroupType.FISHERMAN)
        {
            int level = UpgradesManager.Instance.GetLevel(upgradeId);
                
            // Only the first purchase creates a fisherman; later levels add none.
            if (level == 1)
            {
                // That's the first buy of this fisher man
                int fishermanId = upgradeId- UpgradeId.FISHERMAN0;
                BigInteger earningPerSecond = UpgradesManager.Instance.GetEarningsPerSecond(upgradeId,-1);
                
                FishermanProfile fishermanProfile = CreateFisherMan(upgradeId, fishermanId, level, earningPerSecond);

                // Must run before m_boatedFishermen is incremented, because placement depends on
                // the count before this fisherman.
                int boatId = AssignNewBoat(fishermanProfile);
                m_boatedFishermen++;

                // The boat prefab depends on crew size, so the boat is rebuilt on every arrival.
                // The replacement is built from m_boatLink, which holds the whole crew, before the
                // old boat is destroyed.
                Boat boat = m_boatsObjects[boatId];
                if (boat == null)
                {
                    Boat nBoat = CreateBoat(boatId);
                    nBoat.Intro();
                }
                else
                {
                    boat.Retire(() =>
                    {
                        Boat nBoat = CreateBoat(boatId);
                        Destroy(boat.gameObject);
                        nBoat.Intro();
                    });
                }
            }
        }
        else if (type == GroupType.PRESTIGE)
        {
            int level = UpgradesManager.Instance.GetLevel(upgradeId);
                
            if (level == 1)
            {
                CreatePrestige(upgradeId, level);
            }
        }
    }

    private FishermanProfile CreateFisherMan(UpgradeId upgradeId, int fishermanId, int level, BigInteger earningPerSecond)
    {
        FishermanProfile fishermanProfile = new FishermanProfile();
        fishermanProfile.upgradeId = upgradeId;
        fishermanProfile.fishermanId = fishermanId;
        // -1 when this fisherman has never been assigned a boat.
        fishermanProfile.boatId = SaveDataManager.GetInt("fisherman_boat", fishermanId.ToString(), -1);
        fishermanProfile.level = level;
        fishermanProfile.earningsPerSecond = earningPerSecond;
        
        Fisherman fishermanAsset = m_assetData.GetFishermanModel(upgradeId);
        
        // Set to false, we want the Fisherman to be activated when restoring the boat
        Fisherman fm = Instantiate(fishermanAsset, transform);
        fm.gameObject.SetActive(false);
        
        fm.Init(fishermanProfile);
        // Indexed by fishermanId, so the id must be below FISHERMAN_NUMBER.
        m_fishermanObjects[fishermanId] = fm;
        
        return fishermanProfile;
    }

    private void InitialFishermanDataGathered()
    {
        // Create Boats for each Fisherman that was left forlorn
        BoatUnboateds();
        
        // We got our fisherman, let's restore boat
        CreateInitialBoats();
    }

    /// <summary>
    /// Search for a boat for every unboated Fisherman
    /// </summary>
    private void BoatUnboateds()
    {
        // Each assignment bumps m_boatedFishermen, so the fixed placement of the first fishermen
        // carries on across this loop.
        if (m_unboatedFishermen.Count > 0)
        {
            foreach (var fishermanProfile in m_unboatedFishermen)
            {
                AssignNewBoat(fishermanProfile);
                m_boatedFishermen++;
            }
            m_unboatedFishermen.Clear();
        }
    }

    private void CreateInitialBoats()
    {
        for (int boatId = 0; boatId < BOAT_NUMBER; boatId++)
        {
            // Returns null for boats with no crew; those get no Intro.
            Boat boat = CreateBoat(boatId);

            if (boat != null)
            {
                boat.Intro();
            }
        }
    }

    private Boat CreateBoat(int boatId)
    {
        int nbFishermen = m_boatLink[boatId].Count;

        if (nbFishermen > 0)
        {
            // The prefab is chosen by crew size: 3 fishermen use boatsModels[2].
            Boat boatAsset = m_assetData.boatsModels[nbFishermen-1];
            Boat boat = Instantiate(boatAsset, m_boatParents[boatId]);

            for (int i = 0; i < nbFishermen; i++)
            {
                int fmId = m_boatLink[boatId][i];
                Fisherman fm = m_fishermanObjects[fmId];
                fm.gameObject.SetActive(true);

                boat.SetId(boatId);
                boat.AddFisherman(fm);
            }
            
            m_boatsObjects[boatId] = boat;

            return boat;
        }

        return null;
    }

    /// <summary>
    /// The first four boated fishermen go to boats 1, 0, 1, 2. After that a boat is drawn at
    /// random, weighted by free seats. Example: crews {2,2,1,0,0} give weights {3,3,4,5,5}, total
    /// 20. randomId 7 passes sums 3 and 6 and stops at 10, so boat 2.
    /// </summary>
    private int AssignNewBoat(FishermanProfile profile)
    {
        int[] availabilities = new int[BOAT_NUMBER];
        int totalAvailability = 0;
        for (int i = 0; i < BOAT_NUMBER; i++)
        { 
            int availability = (BOAT_NUMBER - m_boatLink[i].Count);
            availabilities[i] = availability;
            totalAvailability += availability;
        }

        int newBoatId = 0;
        if (m_boatedFishermen == 0)
        {
            newBoatId = 1;
        }
        else if (m_boatedFishermen == 1)
        {
            newBoatId = 0;
        }
        else if (m_boatedFishermen == 2)
        {
            newBoatId = 1;
        }
        else if (m_boatedFishermen == 3)
        {
            newBoatId = 2;
        }
        else
        {
            // The max is exclusive, so randomId is in 0..totalAvailability-1. If the total were 0
            // the loop never matches and boat 0 is kept.
            int randomId = Random.Range(0, totalAvailability);
            int sum = 0;
            for (int i = 0; i < BOAT_NUMBER; i++)
            {
                sum += availabilities[i];

                if (randomId < sum)
                {
                    newBoatId = i;
                    break;
                }
            }
        }
        
        // We found a suitable boat, which has some place for us!
        profile.boatId = newBoatId;
        m_boatLink[newBoatId].Add(profile.fishermanId);
        
        // Save
        SaveDataManager.SetInt("fisherman_boat", profile.fishermanId.ToString(), newBoatId);

        return newBoatId;
    }

    private void WhileYouWhereAwayPopupCheck()
    {
        PopupWhileAway.Check();
    }

    public void OnApplicationPause(bool paused)
    {
        // On resume only, and only once the initial restore has run.
        if (!paused && m_initialDataInitialized)
        {
            WhileYouWhereAwayPopupCheck();
        }
    }

    public int FishermenCount()
    {
        int total = 0;
        for (int i = 0; i < m_fishermanObjects.Length; i++)
        {
            if (m_fishermanObjects[i] != null)
            {
                total++;
            }
        }

        return total;
    }
}
