/*
 * Shows one buyable upgrade and lets the player buy its next level. Configure records the upgrade
 * id, current cost and title. Reconfigure runs from Start and on every CashSpent or MoreCash
 * event, and recomputes the description, level and cost text, button state and animation from the
 * upgrade manager and current cash. A tap checks cash and hands BuyUpgrade to the ads manager as a
 * callback; BuyUpgrade raises the level, spends the stored cost, refreshes the cost and the view,
 * and reports the purchase.
 */
using Core;
using Core.Utils;
using Core.Localisation;
using IdleFishingServerObjects;
using Core.Ads;
using Core.Audio;
using Core.Analytics;
using Dispatcher = Core.Analytics.Dispatcher;

using UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class UpgradeCell : VariableKittyCell
{
    private const string ANIM_UCLOCKED = "UCLocked";
    private const string ANIM_UCUNLOCK = "UCUnlock";
    private const string ANIM_UCUNLOCKCANTAFFORD = "UCUnlockCantAfford";
    private const string ANIM_UCREADYTOUNLOCK = "UCReadyToUnlock";

    [SerializeField] private Text m_title;

    [SerializeField] private Text m_costUI;
    [SerializeField] private Text m_levelUI;
    [SerializeField] private Text m_descriptionUI;

    [SerializeField] private Button m_buyButton;

    [SerializeField] private UIAnimator m_animator;

    [SerializeField] private Image m_cellImage;
    [SerializeField] private Sprite m_baitImage;
    [SerializeField] private Sprite m_rodImage;

    private BigInteger m_cost;
    private UpgradeId m_upgradeId;

    /// <summary>
    /// Set only after the first Reconfigure in Start. Until then, Configure skips Reconfigure and
    /// the enable handlers have no animation to replay.
    /// </summary>
    bool m_started;

    /// <summary>
    /// Holds the last chosen animation, which is replayed on enable because Reconfigure only plays
    /// it while the object is active in the hierarchy.
    /// </summary>
    private string m_animation;

    protected override void Awake()
    {
        base.Awake();

        GameEvents.CashSpent += Reconfigure;
        GameEvents.MoreCash += Reconfigure;
    }

    protected override void Start()
    {
        base.Start();

        Reconfigure();

        // Set after Reconfigure so that first pass sends no tab wiggle; Configure already sends
        // one when it is called before Start and the upgrade is affordable.
        m_started = true;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (m_started)
        {
            m_animator.PlayAnimation(m_animation);
        }
    }

    protected override void OnReEnable()
    {
        base.OnReEnable();

        if (m_started)
        {
            m_animator.PlayAnimation(m_animation);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEvents.CashSpent -= Reconfigure;
        GameEvents.MoreCash -= Reconfigure;
    }

    public void Configure(UpgradeId upgradeId)
    {
        m_upgradeId = upgradeId;
        m_cost = MonoSingleton<UpgradesManager>.Instance.GetUpgradeCost(upgradeId);
        UpgradeData upgradeData = MonoSingleton<UpgradesManager>.Instance.GetUpgradeData(upgradeId);
        m_title.text = TextManager.Get(upgradeData.scriptableData.nameKey);

        GameEvents.SendUpgradeInitialisedEvent(upgradeId);

        // Before Start, the cell is not refreshed here, since Start's Reconfigure does that later;
        // only the affordability wiggle is raised now.
        if (m_started)
        {
            Reconfigure();
        }
        else
        {
            BigInteger cash = MonoSingleton<Kitty>.Instance.GetCashAmount();
            bool canAfford = cash >= m_cost;

            if (canAfford)
            {
                GameEvents.SendTabWiggleEvent(TabController.TAB_UPGRADES, true);
            }
        }
    }

    /// <summary>
    /// Reconfigure the cell.
    /// </summary>
    private void Reconfigure()
    {
        var settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        BigInteger cash = MonoSingleton<Kitty>.Instance.GetCashAmount();

        int level = MonoSingleton<UpgradesManager>.Instance.GetLevel(m_upgradeId);
        UpgradeData upgradeData = MonoSingleton<UpgradesManager>.Instance.GetUpgradeData(m_upgradeId);
        IdleFishingUpgrade upgrade = upgradeData.serverData;

        GroupType type = upgradeData.scriptableData.type;

        ConfigureImage(type);

        // No further level can be unlocked.
        if (!upgrade.upgradeIndefinately && (level + 1) > upgrade.upgradeLevels.Length || m_upgradeId == UpgradeId.ROD && settings.gameplaySettings.rodSettings.rodLevelToMaxCatchRate == level)
        {
            // This branch is reached when the upgrade is finite and level + 1 exceeds the level
            // count, or when the rod sits exactly at rodLevelToMaxCatchRate. Note that && binds
            // tighter than ||. With 5 levels, level 5 lands here, while level 4 can still buy
            // level 5.
            m_buyButton.interactable = false;

            // Maxxed, so show sold at this level.
            m_animation = ANIM_UCUNLOCKCANTAFFORD;

            if (gameObject.activeInHierarchy)
            {
                m_animator.PlayAnimation(m_animation);
            }

            m_descriptionUI.gameObject.SetActive(true);

            if(m_upgradeId == UpgradeId.ROD)
            {
                m_descriptionUI.text = string.Format(TextManager.Get(m_upgradeId == UpgradeId.ROD ? "UpgradeCell.RodDescription" : "UpgradeCell.BaitDescription"), level, upgrade.upgradeLevels.Length);
            }

            m_levelUI.text = string.Format(TextManager.Get("Upgrades.Level"), level);
            // The cost label is replaced and the method returns, leaving the cell's active state
            // as it was.
            m_costUI.text = TextManager.Get("Upgrades.FullyUpgraded");
            return;
        }

        // We're able to upgrade so reveal the cell if its hidden.
        gameObject.SetActive(true);

        // Bait describes the next level out of the total; for example, level 2 of 5 formats with 3
        // and 5.
        if(m_upgradeId == UpgradeId.BAIT)
        {
            int upgradeCount = upgradeData.serverData.upgradeLevels.Length;

            m_descriptionUI.gameObject.SetActive(true);
            m_descriptionUI.text = string.Format(TextManager.Get("UpgradeCell.BaitDescription"), level + 1, upgradeCount);
        }
        else if(m_upgradeId == UpgradeId.ROD)
        {
            m_descriptionUI.gameObject.SetActive(true);
            m_descriptionUI.text = TextManager.Get("UpgradeCell.RodDescription");
        }
        else
        {
            m_descriptionUI.gameObject.SetActive(false);
        }
        // The level label names the level a purchase would reach.
        m_levelUI.text = string.Format(TextManager.Get("Upgrades.Level"), level + 1);

        bool canAfford = cash >= m_cost;
        m_buyButton.interactable = canAfford;

        // Bait, rod and already owned upgrades use the unlock pair of animations. An unowned
        // upgrade of any other kind uses the ready-to-unlock or locked pair.
        if (m_upgradeId == UpgradeId.BAIT || m_upgradeId == UpgradeId.ROD || level > 0)
        {
            m_animation = canAfford ? ANIM_UCUNLOCK : ANIM_UCUNLOCKCANTAFFORD;
        }
        else
        {
            m_animation = canAfford ? ANIM_UCREADYTOUNLOCK : ANIM_UCLOCKED;
        }

        if (gameObject.activeInHierarchy)
        {
            m_animator.PlayAnimation(m_animation);
        }

        m_costUI.text = "$" + MonoSingleton<Kitty>.Instance.GetStringAmount(m_cost, m_costUI.fontSize);

        // Skipped during the first pass from Start, while m_started is still false.
        if (canAfford && m_started)
        {
            GameEvents.SendTabWiggleEvent(TabController.TAB_UPGRADES, true);
        }

        // An unowned fisherman replaces the level text set above with an unlock or locked label.
        if(type == GroupType.FISHERMAN && level == 0)
        {
            string key = canAfford ? "Upgrades.Unlock" : "Upgrades.Locked";
            m_levelUI.text = TextManager.Get(key);
        }

        if (canAfford)
        {
            // Sent on every pass while the upgrade is affordable, including each cash event.
            GameEvents.SendUpgradeAvailableEvent();
        }
    }

    private void ConfigureImage(GroupType group)
    {
        // Fisherman avatars take precedence over the id checks. An upgrade that matches none of
        // the branches keeps its current sprite.
        if (group == GroupType.FISHERMAN)
        {
            m_cellImage.sprite = MonoSingleton<FishermenManager>.Instance.GetFishermanAvatar(m_upgradeId);
        }
        else if (m_upgradeId == UpgradeId.BAIT)
        {
            m_cellImage.sprite = m_baitImage;
        }
        else if(m_upgradeId == UpgradeId.ROD)
        {
            m_cellImage.sprite = m_rodImage;
        }
    }

    /// <summary>
    /// Called when the cell has been tapped.
    /// </summary>
    public void OnCellTapped()
    {
        // Cash is checked against the stored cost. The purchase itself happens in BuyUpgrade,
        // passed as the callback of the interstitial request, while the tutorial is notified right
        // away.
        if (m_cost <= MonoSingleton<Kitty>.Instance.GetCashAmount())
        {
            MonoSingleton<AdsManager>.Instance.TryToShowInterstitial("inter_bought_upgrade", BuyUpgrade);

            // Reset the tutorial to continue to the fish catch.
            FTUE.NotifyTutorial(FTUE.TutorialActions.UPGRADE_PRESSED);
        }
        else
        {
            HapticFeedbackManager.MEDIUM_IMPACT_HAPTIC.Trigger();
        }
    }

    /// <summary>
    /// Actually buys the first upgrade in the group.
    /// </summary>
    private void BuyUpgrade()
    {
        UpgradeData upgradeData = MonoSingleton<UpgradesManager>.Instance.GetUpgradeData(m_upgradeId);
        IdleFishingUpgrade upgrade = upgradeData.serverData;

        int upgradeLevel = MonoSingleton<UpgradesManager>.Instance.IncreaseUpgradeLevel(m_upgradeId);
        // Captured before m_cost may be recomputed, so analytics logs the amount actually charged.
        BigInteger spentCost = m_cost;
        MonoSingleton<Kitty>.Instance.SpendAmount(spentCost);

        // Only update the cost value if theres more upgrades to come.
        if (upgrade.upgradeIndefinately || upgrade.upgradeLevels.Length > upgradeLevel)
        {
            // Recomputed only while the new level is below the level count. With 5 levels,
            // reaching level 5 keeps the last price, and Reconfigure then shows the fully upgraded
            // state.
            m_cost = MonoSingleton<UpgradesManager>.Instance.GetUpgradeCost(m_upgradeId);
        }

        if (m_upgradeId == UpgradeId.ROD)
        {
            MonoSingleton<UpgradesManager>.Instance.SetRodBoostActive(true);
        }

        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX);
        HapticFeedbackManager.MEDIUM_IMPACT_HAPTIC.Trigger();

        // Runs before the wiggle reset below, so the false sent next overrides any wiggle
        // Reconfigure requested for the next level.
        Reconfigure();

        GameEvents.SendTabWiggleEvent(TabController.TAB_UPGRADES, false);
        GameEvents.SendUpgradePurchasedEvent(m_upgradeId);

        List<Dispatcher.Param> parameters = new List<Dispatcher.Param>();
        parameters.Add(new Dispatcher.Param("id", upgradeData.serverData.clientID));
        parameters.Add(new Dispatcher.Param("level", upgradeLevel));
        // The cost is sent to analytics as a string under the bigint_amount key.
        parameters.Add(new Dispatcher.Param("bigint_amount", spentCost.ToString()));

        Dispatcher.SendEvent("upgrade_purchased", parameters.ToArray());
    }
}
