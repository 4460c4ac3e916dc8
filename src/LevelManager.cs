/*
 * Tracks player experience and level. Buying upgrades awards XP, and crossing the current level's
 * threshold raises the saved level and tries an interstitial. The level-up feedback then plays
 * once no popup is open. XP and level are stored through SaveDataManager, and each level spans a
 * band of xpToLevelUp points.
 */
using Core.Audio;
using Core.Analytics;
using Core.Utils;
using UI;
using UnityEngine;
using UnityEngine.UI;
using IdleFishingServerObjects;
using Core;
using Core.Ads;

public class LevelManager : MonoSingleton<LevelManager>
{
    const string ANIM_READYTOLEVEL = "ReadyToLevel";
    const string ANIM_LVLUPNORMAL = "LvlUpNormal";

    const int PRESTIGE_LEVEL = 50;


    [SerializeField] Text m_numberUI;
    [SerializeField] Image m_fill;
    [SerializeField] UIAnimator m_levelUpAnim;

    float m_xp = 0.0f;
    float m_previousXp = 0.0f;
    float m_nextXp = 0.0f;

    bool m_pending = false;

	protected override void Init()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        GameEvents.ReadyToLevelUp += HandleReadyToLevelUp;
        GameEvents.UpgradePurchased += UpgradePurchased;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEvents.ReadyToLevelUp -= HandleReadyToLevelUp;
        GameEvents.UpgradePurchased -= UpgradePurchased;
    }

    void HandleReadyToLevelUp()
    {
        NewLevel();
    }

    /// <summary>
    /// Buying the first level of an upgrade counts as an unlock and awards unlockWeight; later
    /// levels award upgradeWeight.
    /// </summary>
    void UpgradePurchased(UpgradeId type)
    {
        IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        int level = UpgradesManager.Instance.GetLevel(type);

        if (level == 1)
        {
            AwardXP(settings.levelSettings.unlockWeight);
        } else
        {
            AwardXP(settings.levelSettings.upgradeWeight);
        }
    }

    protected override void Start()
    {
        base.Start();
        m_xp = SaveDataManager.GetFloat("xp");

        UpdateLevelUI();
        // Awarding zero computes the level bounds and sets the fill bar from the saved XP.
        AwardXP(0);
    }

    /// <summary>
    /// Crossing the upper bound raises the event that this class handles by bumping the level, and
    /// the bounds are then recomputed. The fill is the share of the band covered: with xpToLevelUp
    /// 100 at level 3 the band is 200 to 300, so 250 XP fills half.
    /// </summary>
    public void AwardXP(float xp)
    {
        if (m_nextXp < Mathf.Epsilon)
        {
            CalculateXPAmounts();
        }

        if (m_xp + xp > m_nextXp)
        {
            GameEvents.SendReadyToLevelUpEvent();
            CalculateXPAmounts();
        }

        m_xp += xp;

        SaveDataManager.SetFloat("xp", m_xp);

        float remaining = m_xp - m_previousXp;
        float levelLength = m_nextXp - m_previousXp;
        float progress = remaining / levelLength;

        m_fill.fillAmount = progress;
    }


    public void SetLevel(int level)
    {
        SaveDataManager.SetInt("player_level", level);
        NewLevel();
    }

    public int GetLevel()
    {
        return SaveDataManager.GetInt("player_level", 1);
    }

    /// <summary>
    /// The menu trigger, level-up event and analytics fire only above level 1, so ResetLevel's move
    /// from 0 to 1 stays silent. The pending flag is set directly when TryToShowInterstitial
    /// returns false.
    /// </summary>
    public void NewLevel()
    {
        int nextLevel = GetLevel() + 1;
        SaveDataManager.SetInt("player_level", nextLevel);

        if (nextLevel > 1)
        {
            MonoSingleton<MenuObserver>.Instance.FireTrigger(MenuObserver.Triggers.COMPLETED_CHALLENGE, nextLevel);
            GameEvents.SendLevelUpEvent();

            Dispatcher.SendEvent("level_reached", "level", nextLevel);
        }

        if (!MonoSingleton<AdsManager>.Instance.TryToShowInterstitial("level_up", LogPending))
        {
            LogPending();
        }
    }

    void LogPending()
    {
        m_pending = true;
    }


    protected override void Update()
    {
        base.Update();

        // Level-up feedback waits until no popup is open.
        if (m_pending && !PopupBase.IsTherePopupActive())
        {
            m_pending = false;
            LevelUp();
        } 
    }

    void CalculateXPAmounts()
    {
        int level = GetLevel();
        IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        m_nextXp = settings.levelSettings.xpToLevelUp * level;
        m_previousXp = settings.levelSettings.xpToLevelUp * (level - 1);
    }

    void LevelUp()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.LEVEL_UP, AudioChannels.CHANNEL_SFX, 1);
        IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        if (settings.gameplaySettings.cashToAwardAfterLevelUp > 0)
        {
            MonoSingleton<Kitty>.Instance.AddToCash(settings.gameplaySettings.cashToAwardAfterLevelUp, 0);
        }

        CalculateXPAmounts();
        m_levelUpAnim.PlayAnimation(ANIM_LVLUPNORMAL);
    }

    /// <summary>
    /// Used on prestige: zeroes XP and stores level 0, so NewLevel lands on level 1.
    /// </summary>
    public void ResetLevel()
    {
        m_xp = 0;
        SaveDataManager.SetFloat("xp", 0);
        SaveDataManager.SetInt("player_level", 0);
        NewLevel();
    }

    void UpdateLevelUI()
    {
        int level = GetLevel();
        m_numberUI.text = level.ToString();
    }

    /// <summary>
    /// The level label is refreshed only here, not in LevelUp.
    /// </summary>
    public void LevelAnimEvent()
    {
        UpdateLevelUI();
    }
}
