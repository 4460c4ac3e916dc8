using System;
using System.Collections;
using Core;
using Core.Audio;
using Core.Utils;
using UI;
using UnityEngine;
using Random = UnityEngine.Random;

public class FishingStation : BaseBehaviour 
{
    public enum TYPE
    {
        NORMAL,
        CRANE,
        NET,
        PLUNGE,
        DOLPHIN,
        MERMAID,
        SCUBA,
        SEALION,
        WHALE
    }

    private const string ANIM_THROW = "Throw";
    private const string ANIM_REEL = "Reel";
    private const string ANIM_IDLE = "Idle";
    private const float ANIM_DELAY_EXTRA = 0.1f;
    
    [SerializeField] private Transform m_fishermanContainer;
    [SerializeField] private Transform fishContainer;
    [SerializeField] private bool m_lookingLeft;
    [SerializeField] private TYPE m_type;
    [SerializeField] private Renderer[] m_childFish;

    private IdleFishingServerObjects.IdleFishingGameSettings.FisherMenSettings m_settings;

    private UIAnimator m_uiAnimator;

    private Fisherman m_fisherman;

    /// <summary>
    /// Defaults until Configure runs.
    /// </summary>
    private BigInteger m_originalEarningPersecond = 1;
    private BigInteger m_earningsPerSecond = 1;

    private float m_delay = 3;
    private float m_originalDelay = 3;

    private int m_nFish = 1;
    
    private bool m_fishing;

    private string m_sortingLayer;

    private float m_animLengthDelay;

    private Vector3 m_moneyFeedbackPosition;

    protected override void Awake()
    {
        base.Awake();
        GameEvents.SpeedChanged += GameEvents_SpeedChanged;
        Evrario.Utils.EvrarioEvents.GameSettingsUpdated += EvrarioEventsGameSettingsUpdated;
    }

    private void GameEvents_SpeedChanged()
    {
        // Delay shrinks and earnings grow with speed, e.g. speed 2 turns 3 s into 1.5 s and 10/s
        // into 20/s. The int cast drops a fractional part of the speed, so 1.5 multiplies earnings
        // by 1.
        m_delay = m_originalDelay / DoubleSpeed.GetSpeed();
        m_earningsPerSecond = m_originalEarningPersecond * (int)DoubleSpeed.GetSpeed();
    }

    public void SetSortingLayer(string sorting)
    {
        m_sortingLayer = sorting;

        foreach (Renderer fish in m_childFish)
        {
            fish.sortingLayerID = SortingLayer.NameToID(sorting);
        }

        SpriteRenderer[] sprite = GetComponentsInChildren<SpriteRenderer>();

        foreach(SpriteRenderer s in sprite)
        {
            s.sortingLayerName = m_sortingLayer;
        }
    }

    private void ChangeSortingLayer(GameObject target)
    {
        SpriteRenderer[] sprite = target.GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer s in sprite)
        {
            s.sortingLayerName = m_sortingLayer;
        }
    }

    public void SetFeedBackPosition(Vector3 position)
    {
        m_moneyFeedbackPosition = position;
    }

    private void EvrarioEventsGameSettingsUpdated()
    {
        // Settings are fetched only once. Configure also needs a fisherman, otherwise it waits for
        // SetFisherman.
        if (m_settings == null)
        {
            var settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
            m_settings = settings.gameplaySettings.fisherMenSettings;
        }

        if (m_fisherman != null)
        {
            Configure();
        }
    }

    protected override void Start()
    {
        base.Start();

        m_uiAnimator = GetComponent<UIAnimator>();

        if (m_uiAnimator == null)
        {
            m_uiAnimator = GetComponentInChildren<UIAnimator>();
        }
        
        var settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        if (m_settings == null && settings.gameplaySettings !=null)
        {
            m_settings = settings.gameplaySettings.fisherMenSettings;
        }
        
        // Needs SetFisherman to have been called and settings to be present, since Configure reads
        // both.
        Configure();

        // A zero vector is treated as unset and falls back to the station's own position.
        if (m_moneyFeedbackPosition == Vector3.zero)
        {
            m_moneyFeedbackPosition = transform.position;
        }
    }

    protected override void OnDestroy()
    {
        if (m_fisherman != null)
        {
            m_fisherman.Upgraded -= OnFisherManUpgraded;
        }
        
        Evrario.Utils.EvrarioEvents.GameSettingsUpdated -= EvrarioEventsGameSettingsUpdated;
        GameEvents.SpeedChanged -= GameEvents_SpeedChanged;
    }

    /// <summary>
    /// Level 1 gives ratio 0, the longest delay and minFish. Example: max speed level 10, level 6,
    /// minDelay 1000 ms, maxDelay 3000 ms gives ratio 0.5 and a 2 s delay. Levels above max + 1
    /// stop improving.
    /// </summary>
    private void Configure()
    {
        int level = m_fisherman.Profile.level;

        IdleFishingServerObjects.IdleFishingGameSettings.StationSettings stationSettings = null;

        switch (m_type)
        {
            case TYPE.NORMAL:
                stationSettings = m_settings.rod;
                break;

            case TYPE.PLUNGE:
                stationSettings = m_settings.plunger;
                break;

            case TYPE.CRANE:
                stationSettings = m_settings.crane;
                break;

            case TYPE.NET:
                stationSettings = m_settings.net;
                break;

            case TYPE.DOLPHIN:
                stationSettings = m_settings.dolphin;
                SetSortingLayer("SeaLine2");
                break;

            case TYPE.MERMAID:
                stationSettings = m_settings.mermaid;
                SetSortingLayer("BoatLine4");
                break;

            case TYPE.SCUBA:
                stationSettings = m_settings.scuba;
                SetSortingLayer("SeaLine2");
                break;

            case TYPE.WHALE:
                stationSettings = m_settings.whale;
                SetSortingLayer("BoatLine2");
                break;
            case TYPE.SEALION:
                stationSettings = m_settings.seaLion;
                SetSortingLayer("BoatLine1");
                break;
        }

        // Machine stations keep their operator animation running.
        if (m_type == TYPE.CRANE || m_type == TYPE.PLUNGE || m_type == TYPE.NET)
        {
            m_fisherman.PlayOperatingAnimation(null);
        }

        int finalFishingLevel = Mathf.Min(level - 1, m_settings.maximumFishingSpeedLevel);
        float fishingRatio = (float)finalFishingLevel / (float)m_settings.maximumFishingSpeedLevel;

        float minDelay = stationSettings.minDelay / 1000;
        float maxDelay = stationSettings.maxDelay / 1000;

        m_originalDelay = Mathf.Lerp(maxDelay, minDelay, fishingRatio);
        m_delay = m_originalDelay / DoubleSpeed.GetSpeed();

        int finalFishLevel = Mathf.Min(level - 1, m_settings.maximumFishAmountLevel);
        float varietyRatio = (float)finalFishLevel / (float)m_settings.maximumFishAmountLevel;

        // Truncated: minFish 1, maxFish 4 at ratio 0.5 gives 2.5, so 2 fish.
        m_nFish = (int)Mathf.Lerp(stationSettings.minFish, stationSettings.maxFish, varietyRatio);

        m_originalEarningPersecond = m_fisherman.Profile.earningsPerSecond;
        m_earningsPerSecond = m_originalEarningPersecond * (int)DoubleSpeed.GetSpeed();
    }

    public void SetFisherman(Fisherman fisherman)
    {
        m_fisherman = fisherman;

        if (m_fishermanContainer != null)
        {
            m_fisherman.transform.SetParent(m_fishermanContainer, false);
        }

        m_fisherman.Upgraded += OnFisherManUpgraded;

        if (m_settings!=null)
        {
            Configure();
        }
    }

    public void Activate(bool active)
    {
        m_fishing = active;

        if (m_fishing)
        {
            StartCoroutine(WaitAndFish());
        }
        else
        {
            // Stopping also pays out one last catch.
            StopAllCoroutines();
            Fish();
        }
    }

    private void OnFisherManUpgraded()
    {
        Configure();
    }

    private IEnumerator WaitAndFish()
    {
        // A random 0-1 s offset keeps stations from fishing in sync.
        yield return new WaitForSeconds(Random.Range(0f, 1f));
        while (true)
        {
            PreFish();

            AudioManager.Instance.PlayOneShot(AudioClips.NET_DOWN, AudioChannels.CHANNEL_SFX, 1f);

            yield return new WaitForSeconds(m_delay);

            Fish();

            // Waits one frame so the animation started by Fish is the current state before its
            // length is read.
            yield return null;

            m_animLengthDelay = GetAnimLength();
            m_animLengthDelay += ANIM_DELAY_EXTRA;

            AudioManager.Instance.PlayOneShot(AudioClips.NET_UP, AudioChannels.CHANNEL_SFX, 1f);

            yield return new WaitForSeconds(m_animLengthDelay);
        }
    }

    private void PreFish()
    {
        switch (m_type)
        {
            case TYPE.NORMAL:
                //nothing to do
                break;
            case TYPE.DOLPHIN:
                m_uiAnimator.PlayAnimation(ANIM_IDLE);
                break;
            case TYPE.WHALE: break;
            default:
                {
                    m_uiAnimator.PlayAnimation(ANIM_THROW);
                    break;
                }
        }
    }

    private float GetAnimLength()
    {
        switch (m_type)
        {
            case TYPE.NORMAL:
                return m_fisherman.GetCurrentAnimationLenght();

            default:
                return m_uiAnimator.GetAnimator().GetCurrentAnimatorStateInfo(0).length;
        }
    }

    private bool IsPrestige()
    {
        return m_type == TYPE.DOLPHIN || m_type == TYPE.SCUBA || m_type == TYPE.MERMAID || m_type == TYPE.SEALION || m_type == TYPE.WHALE;
    }

    /// <summary>
    /// A rod pays after its pull animation, prestige creatures pay at once, and machines pay after
    /// the reel animation with the big feedback.
    /// </summary>
    private void Fish()
    {
        switch (m_type)
        {
            case TYPE.NORMAL:
                m_fisherman.PlayPullAnimation(() =>
                {
                    ThrowFish();
                    GetRevenues(false);
                    m_fisherman.PlayCastAnimation(() =>
                    {
                        m_fisherman.PlayIdleAnimation();
                    });
                });
                break;

            case TYPE.DOLPHIN:
            case TYPE.MERMAID:
            case TYPE.SCUBA:
            case TYPE.SEALION:
            case TYPE.WHALE:
                ThrowFish();
                GetRevenues(false);
                m_uiAnimator.PlayAnimation(ANIM_REEL);
                break;

            default:
                m_uiAnimator.PlayAnimation(ANIM_REEL, () =>
                {
                    ThrowFish();
                    GetRevenues(true);
                });
                break;
        }
    }

    public void ThrowFish()
    {
        float varietyRatio = 1;

        // Prestige creatures always use full variety.
        if (!IsPrestige())
        {
            int level = m_fisherman.Profile.level;
            int finalFishLevel = Mathf.Min(level - 1, m_settings.maximumVarietyLevel);
            varietyRatio = (float)finalFishLevel / (float)m_settings.maximumVarietyLevel;
        }


        for (int i = 0; i < m_nFish; i++)
        {
            SpawnFish(varietyRatio);
        }
    }

    public void SpawnFish(float varietyRatio)
    {
        // Without a fishContainer, fish go two levels above the fisherman container.
        Transform fish_container = fishContainer != null ? fishContainer : m_fishermanContainer.parent.parent;

        FishManager.Instance.SpawnFishermenFish(varietyRatio, m_sortingLayer, fish_container, SeaObject.Direction.NONE, m_fisherman.IsPlayer());
    }

    public void GetRevenues(bool big)
    {
        // Pays for one cycle in hundredths of a second. Example: delay 1.5 s and anim 0.6 s give
        // 210; at 20/s that is 20 * 210 / 100 = 42. m_animLengthDelay is from the previous cycle,
        // 0 on the first.
        int totalTime = (int) ((m_delay + m_animLengthDelay)*100) ;
        BigInteger fishEarnings = (m_earningsPerSecond * totalTime) / 100;

        MoneyEarned.Spawn(fishEarnings, m_moneyFeedbackPosition, big);

        Kitty.Instance.AddToKitty(fishEarnings);
    }
}
