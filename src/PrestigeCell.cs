/*
 * A single upgrade cell works in one of two modes, chosen by the sign of its cost. With a negative
 * cost it is a prestige unlock gated by the number of fishermen, and pressing it opens a
 * confirmation popup. With a non-negative cost it is a cash purchase that buys one level right
 * away. Configure stores the upgrade and cost and then calls Reconfigure, which sets the texts,
 * the button state and the animation to play. Start, OnEnable and OnReEnable replay that stored
 * animation, and each purchase path fetches the next cost and runs Reconfigure again.
 */
using Core;
using Core.Analytics;
using Core.Audio;
using Core.Localisation;
using Core.Utils;
using IdleFishingServerObjects;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class PrestigeCell : BaseBehaviour
{
    private const string ANIM_UCLOCKED = "UCLocked";
    private const string ANIM_UCUNLOCK = "UCUnlock";
    private const string ANIM_PRESTIGEWIGGLE = "PrestigeWiggle";
    private const string ANIM_UCUNLOCKCANTAFFORD = "UCUnlockCantAfford";

    [SerializeField] private Text m_buttonText;
    [SerializeField] private Text m_costText;
    [SerializeField] private Text m_levelText;
    [SerializeField] private Image m_icon;
    [SerializeField] private Button m_button;

    private UpgradeId m_upgradeId;
    private BigInteger m_cost;
    private UIAnimator m_animator;
    /// <summary>
    /// Animation chosen by the last Reconfigure. Start, OnEnable and OnReEnable replay it after the
    /// cell has been inactive.
    /// </summary>
    private string m_anim;
    /// <summary>
    /// Set once Start has run. On first activation OnEnable fires before Start, so this flag keeps
    /// OnEnable from playing the animation before Start does.
    /// </summary>
    private bool m_started;

    protected override void Awake()
    {
        base.Awake();

        m_animator = GetComponent<UIAnimator>();
    }

    /// <summary>
    /// Must run before the cell is pressed, because m_upgradeId and m_cost drive every other
    /// method. A negative cost marks the fisherman-gated prestige mode rather than a cash purchase.
    /// </summary>
    public void Configure(UpgradeId upgradeId, BigInteger cost)
    {
        m_upgradeId = upgradeId;
        m_cost = cost;

        var upgradeData = UpgradesManager.Instance.GetUpgradeData(upgradeId);

        m_buttonText.text = FishermenManager.Instance.GetPrestigeName(upgradeId);
        m_icon.sprite = FishermenManager.Instance.GetPrestigeImage(upgradeId);

        GameEvents.SendUpgradeInitialisedEvent(upgradeId);
        Reconfigure();
    }

    /// <summary>
    /// Acts only in prestige mode, and only when the fisherman count equals the requirement
    /// exactly. With 10 needed, 10 fishermen sends prestige_unlocked with the upgrade's client id
    /// and the current cash, while 11 sends nothing.
    /// </summary>
    public void UpgradePurchased()
    {
        var upgradeData = UpgradesManager.Instance.GetUpgradeData(m_upgradeId);
        var upgradeLevel = upgradeData.serverData.upgradeLevels[0];

        if (m_cost < 0)
        {
            var fishermenCount = FishermenManager.Instance.GetNumFishermen();
            var fishermenNeeded = upgradeLevel.parameters.fishermenNeeded;

            var hitTarget = fishermenCount == fishermenNeeded;
            if (hitTarget)
            {
                var analyticsParams = new System.Collections.Generic.List<Dispatcher.Param>();
                analyticsParams.Add(new Dispatcher.Param("id", upgradeData.serverData.clientID));
                analyticsParams.Add(new Dispatcher.Param("bigint_amount", Kitty.Instance.GetCashAmount().ToString()));
                Dispatcher.SendEvent("prestige_unlocked", analyticsParams.ToArray());
            }
        }
    }

    protected override void Start()
    {
        base.Start();

        m_animator.PlayAnimation(m_anim);
        m_started = true;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (m_started)
            m_animator.PlayAnimation(m_anim);
    }

    protected override void OnReEnable()
    {
        base.OnReEnable();

        m_animator.PlayAnimation(m_anim);
    }

    private void Reconfigure()
    {
        // Fetched here as well, so Reconfigure works even if Awake has not yet cached the
        // animator.
        if (m_animator == null)
            m_animator = GetComponent<UIAnimator>();

        var upgradeData = UpgradesManager.Instance.GetUpgradeData(m_upgradeId);
        var upgradeLevel = upgradeData.serverData.upgradeLevels[0];
        var upgradeLvl = UpgradesManager.Instance.GetLevel(m_upgradeId);

        if (m_cost < 0)
        {
            var fishermenCount = FishermenManager.Instance.GetNumFishermen();
            var fishermenNeeded = upgradeLevel.parameters.fishermenNeeded;

            m_costText.text = string.Format(TextManager.Get("Prestige.Unlock"), fishermenNeeded);

            // Reaching the requirement enables the button, picks the wiggle animation and asks the
            // prestige tab to wiggle. ActivatePrestige later turns that tab wiggle off.
            var canAfford = fishermenCount >= fishermenNeeded;
            var actionText = canAfford ? "Upgrades.Unlock" : "Upgrades.Locked";

            m_levelText.text = TextManager.Get(actionText);
            m_button.interactable = canAfford;

            m_anim = canAfford ? ANIM_PRESTIGEWIGGLE : ANIM_UCLOCKED;

            if (canAfford)
            {
                GameEvents.SendTabWiggleEvent(TabController.TAB_PRESTIGE, true);
            }
        }
        else
        {
            m_costText.text = "$" + Kitty.Instance.GetStringAmount(m_cost, m_costText.fontSize, true);
            // Shows the level the purchase would reach: at level 3 the text is formatted with 4.
            m_levelText.text = string.Format(TextManager.Get("Upgrades.Level"), upgradeLvl+1);

            var cash = Kitty.Instance.GetCashAmount();
            var canAfford = cash >= m_cost;
            m_button.interactable = canAfford;

            m_anim = canAfford ? ANIM_UCUNLOCK : ANIM_UCUNLOCKCANTAFFORD;
        }

        // Inactive cells skip playback here, and the stored m_anim is played when Start or
        // OnEnable runs.
        if (gameObject.activeInHierarchy)
        {
            m_animator.PlayAnimation(m_anim);
        }
    }

    public void OnPressedCell()
    {
        // Prestige mode never buys directly. It opens a popup whose callback is ActivatePrestige.
        if (m_cost < 0)
            ShowPopUp();
        else if (m_cost <= Kitty.Instance.GetCashAmount())
        {
            var upgradeData = UpgradesManager.Instance.GetUpgradeData(m_upgradeId);
            IdleFishingUpgrade upgrade = upgradeData.serverData;

            // The level is raised first so that GetUpgradeCost returns the next level's price.
            // SpendAmount charges the old m_cost before it is overwritten, so swapping these steps
            // would charge the new price.
            UpgradesManager.Instance.IncreaseUpgradeLevel(m_upgradeId);
            Kitty.Instance.SpendAmount(m_cost);

            m_cost = UpgradesManager.Instance.GetUpgradeCost(m_upgradeId);
            AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX);

            HapticFeedbackManager.MEDIUM_IMPACT_HAPTIC.Trigger();

            Reconfigure();

            GameEvents.SendUpgradePurchasedEvent(m_upgradeId);
        }
        else
        {
            // An unaffordable press gives only haptic feedback and changes nothing.
            HapticFeedbackManager.MEDIUM_IMPACT_HAPTIC.Trigger();
        }
    }

    private void ShowPopUp()
    {
        PrestigePopup popUp = PopupBase.ShowPopup<PrestigePopup>("Prefabs/Popups/PrestigePopup");
        popUp.Configure(ActivatePrestige);
    }

    /// <summary>
    /// Raises the level, takes the next cost, announces the purchase and the prestige reset, then
    /// redraws and stops the prestige tab wiggle. A non-negative next cost moves the cell into cash
    /// mode.
    /// </summary>
    public void ActivatePrestige()
    {
        UpgradesManager.Instance.IncreaseUpgradeLevel(m_upgradeId);
        m_cost = UpgradesManager.Instance.GetUpgradeCost(m_upgradeId);
        GameEvents.SendUpgradePurchasedEvent(m_upgradeId);
        GameEvents.SendPrestigeResetEvent();

        Reconfigure();
        GameEvents.SendTabWiggleEvent(TabController.TAB_PRESTIGE, false);
    }
}
