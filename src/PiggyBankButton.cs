/*
 * Keeps a button label showing the piggy bank kitty and decides when to open PopupPiggyBank on its
 * own. Start marks the button ready and runs a first Refresh that never shows the popup; Update
 * grows m_timer and CheckRefresh reruns Refresh each time it reaches m_refreshRate. Refresh
 * reloads the rate, resets the timer, rewrites the label and checks saved bought and opened
 * timestamps against settings thresholds. Closing the popup routes back into Refresh through
 * PopUpClosed, and pressing the button opens the popup directly.
 */
using Core;
using Core.Audio;
using Core.Utils;
using Ui = UI;
using UnityEngine;
using UnityEngine.UI;
using IdleFishingServerObjects;

public class PiggyBankButton : BaseBehaviour
{
    [SerializeField]
    private Text m_text;

    private float m_timer;
    /// <summary>
    /// These two count milliseconds, unlike m_timer, which counts seconds.
    /// </summary>
    private float m_showTimer;
    private float m_boughtTimer;

    /// <summary>The amount in seconds between each check. Forced to update on start.</summary>
    private float m_refreshRate;

    private BigInteger m_cash;
    private bool m_isInitialized;

	protected override void Start ()
	{
		base.Start();
        // CheckRefresh does nothing until this is set.
        m_isInitialized = true;
		// Passing false means the first refresh only sets the label and rate and never opens the
		// popup.
		Refresh(false);
	}

	protected override void Update ()
	{
		base.Update();
        m_timer += Time.deltaTime;
        m_showTimer += Time.deltaTime * 1000f;
        m_boughtTimer += Time.deltaTime * 1000f;

        CheckRefresh();
	}

    private long GetSessionTimeToCheck ()
    {
        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        return gameSettings.gameplaySettings.piggyBankSettings.timeSinceBootBeforeShow;
    }
    
    /// <summary>
    /// Checks if the refresh rate has expired, and if it has performs a refresh.
    /// </summary>
    private void CheckRefresh()
    {
        if(m_timer >= m_refreshRate && m_isInitialized)
        {
            Refresh();
        }
    }

    private void Refresh(bool showPopup = true)
    {
        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        // The setting is in milliseconds and is converted to seconds to match m_timer, so 30000
        // gives a refresh every 30 seconds.
        m_refreshRate = gameSettings.gameplaySettings.refreshPiggyBankRate / 1000f;
        // A stored 0 means the event has never happened, which is what the two flags below test.
        long timestampPiggyBankBoughtInMills = SaveDataManager.GetLong("buy_piggy_bank_timestamp", 0);
        long timestampPiggyBankOpenedInMills = SaveDataManager.GetLong("opened_piggy_bank_timestamp", 0);
        bool hasBoughtBefore = timestampPiggyBankBoughtInMills != 0;
        bool hasBeenOpenedBefore = timestampPiggyBankOpenedInMills != 0;
        if (!hasBeenOpenedBefore)
        {
            //Never opened before, so count from the install time.
            timestampPiggyBankOpenedInMills = UseStatsManager.Instance.GetInstallTime();
        }
        // If never bought, this is the whole epoch time, but the check at 209 tests
        // hasBoughtBefore first.
        long lastTimeBoughInMills = Date.GetEpochTimeMills() - timestampPiggyBankBoughtInMills;
        long lastTimeOpenedInMills = Date.GetEpochTimeMills() - timestampPiggyBankOpenedInMills;

        m_cash = Kitty.Instance.GetPiggyBankKitty();
        // Resetting here restarts the countdown after every refresh, including ones started by
        // closing the popup.
        m_timer = 0f;
        m_text.text = "$" + Kitty.Instance.GetStringAmount( m_cash, m_text.fontSize, true);

        // longer than X seconds from USER Logging into sessio
        if (UseStatsManager.Instance.GetTimeSinceSessionStartTime() > GetSessionTimeToCheck())
        {
            //Never opened before, wait for install time.
            if (!hasBeenOpenedBefore && lastTimeOpenedInMills > gameSettings.gameplaySettings.piggyBankSettings.timeSinceInstall && showPopup)
            {
                m_showTimer = 0f;
                PopupPiggyBank.Show( m_cash, PopUpClosed );
                return;
            }

            // A second rule applies once the last opening, or the install time if never opened, is
            // older than timeSinceSeenToTrigger, and the player has never bought or bought longer
            // ago than timeSinceLastBoughtToTrigger.
            if (lastTimeOpenedInMills > gameSettings.gameplaySettings.piggyBankSettings.timeSinceSeenToTrigger)
            {
                if (!hasBoughtBefore || lastTimeBoughInMills > gameSettings.gameplaySettings.piggyBankSettings.timeSinceLastBoughtToTrigger)
                {
                    if(showPopup)
                    {
                        m_showTimer = 0f;
                        PopupPiggyBank.Show( m_cash, PopUpClosed );
                        return;
                    }
                }
            }
        }
    }

    private void PopUpClosed( int action )
    {
        // Re-runs Refresh with showPopup true, so the popup can open again at once if the timing
        // rules still pass.
        Refresh();
    }

    public void OnPressed()
    {
        AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE);
        // A press skips every timing rule and shows the kitty amount from the last refresh.
        PopupPiggyBank.Show( m_cash, PopUpClosed );
    }
}
