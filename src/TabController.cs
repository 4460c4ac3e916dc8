/*
 * Runs the tab buttons. Selecting a tab disables its own button, enables the rest, stops its
 * wiggle and may play a sound, while wiggle events start or stop a tab's wiggle. It shows or hides
 * the prestige tab from the game settings, both at start and on each settings update. At start and
 * on each application pause change, it forces the upgrades tab during the early sessions after the
 * FTUE.
 */
using Core.Audio;
using Core.Utils;
using IdleFishingServerObjects;
using Evrario.Utils;
using UI;
using UnityEngine;

public class TabController : BaseBehaviour
{
    /// <summary>
    /// These are indices into m_tabs, so the array must be ordered boost, upgrades, prestige, shop.
    /// </summary>
    public const int TAB_BOOST = 0;
    public const int TAB_UPGRADES = 1;
    public const int TAB_PRESTIGE = 2;
    public const int TAB_SHOP = 3;

    private const float JIGGLE_ANGLE = 1.5f;
    private const float SPEED_MULT = 6f;

    [SerializeField]
    private TabButtonController[] m_tabs;

    [SerializeField]
    private TabButtonController m_prestigeTab;

    private int m_tab;

    protected override void Awake()
    {
        base.Awake();

        GameEvents.TabWiggle += HandleWiggleEvent;
        EvrarioEvents.GameSettingsUpdated += EvrarioEventsGameSettingsUpdated;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEvents.TabWiggle -= HandleWiggleEvent;
        EvrarioEvents.GameSettingsUpdated -= EvrarioEventsGameSettingsUpdated;
    }

    private void EvrarioEventsGameSettingsUpdated()
    {
        var gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        // The prestige tab is shown only when the settings and gameplaySettings exist and
        // prestigeTabEnabled is true.
        if (gameSettings != null && gameSettings.gameplaySettings != null && gameSettings.gameplaySettings.prestigeTabEnabled)
        {
            m_prestigeTab.gameObject.SetActive(true);
        }
        else
        {
            m_prestigeTab.gameObject.SetActive(false);
        }
    }

    protected override void Start()
    {
        base.Start();

        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        CheckHighlightFishermenTab();
        EvrarioEventsGameSettingsUpdated();
    }

    void OnApplicationPause(bool paused)
    {
        CheckHighlightFishermenTab();
    }

    void CheckHighlightFishermenTab()
    {
        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        int sessionCount = SaveDataManager.GetInt("stats_session_count", 0);

        // If they haven't done the FTUE then ignore this
        if (FTUE.IsFinished() && sessionCount < gameSettings.ftueSettings.highlightTabForXBoots && m_tab != TAB_SHOP)
        {
            // This call resolves to the public one-argument SetTab, so it passes the FTUE gate
            // again and plays the sound. Example: with highlightTabForXBoots at 3 and a saved
            // session count of 2, the upgrades tab is selected unless the shop tab is open.
            SetTab(TAB_UPGRADES); 
        }
    }

    private void SetTab(int tab, bool silent = false)
    {
        m_tab = tab;

        for(int i=0; i<m_tabs.Length; i++)
        {
            // The selected tab's button is disabled and all others are enabled.
            m_tabs[i].SetEnabled(i != tab);
        }

        m_tabs[tab].StopWiggle();

        if (!silent)
            AudioManager.Instance.Play(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX);

        // If boost tab then lets also show boost cells incase they're hidden
        if (tab == TAB_BOOST)
            BoostScrollView.Instance.TryShowBoostCells();
    }
    
    public void SetTab(int tab)
    {
        // Player-driven tab changes are ignored until the FTUE is finished.
        if (FTUE.IsFinished())
        {
            SetTab(tab, false);
        }  
    }

    private void HandleWiggleEvent(int tabId, bool wiggle)
    {
        if (wiggle && tabId != m_tab)
        {
            // A wiggle starts only for a tab other than the current one whose button reports not
            // enabled. A false flag, or a request for the current tab, stops the wiggle instead.
            if(!m_tabs[tabId].IsEnabled())
                m_tabs[tabId].Wiggle();
        }
        else
        {
            m_tabs[tabId].StopWiggle();
        }
    }

    public void ShowFishingTab()
    {
        // This path skips the FTUE check and plays no sound.
        SetTab(TAB_UPGRADES, true);
    }
}
