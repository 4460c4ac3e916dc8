/*
 * Runs a one-time tutorial that advances through TutorialStep values as gameplay code reports
 * taps, cash collection and upgrade presses through the static NotifyTutorial. Start registers the
 * live instance in a static field and destroys the object if the saved completion flag is set;
 * otherwise it enters the tap step and reads the tap limits from remote settings. NotifyTutorial
 * moves one step at a time, from tapping to waiting for money, then collecting, upgrading and
 * finished. Update only drives the reminder shown while waiting for money. Finishing saves the
 * flag, restores the hidden objects and destroys the tutorial object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Core.Localisation;
using Core.Utils;
using Core.Analytics;
using IdleFishingServerObjects;

public class FTUE : MonoBehaviour
{
	private const float FINISH_MESSAGE_TIME = 2f;

    public enum TutorialActions
    {
        SCREEN_TAPPED,
        MONEY_COLLECTED,
        UPGRADE_PRESSED,
    }

    public enum TutorialStep
    {
        TAP_THE_SEA,
        WAIT_FOR_MONEY,
        PRESS_COLLECT,
        PRESS_FISHING,
        PRESS_UPGRADE,
        FINISHED

    }

    /// <summary>
    /// The running tutorial; NotifyTutorial ignores every action while this is null.
    /// </summary>
    private static FTUE s_currentInstance;

    [SerializeField] private Text m_instructions;
    [SerializeField] private GameObject m_topBand;
    [SerializeField] private GameObject m_bottomBand;
    [SerializeField] private GameObject[] m_hideObjects;
    [SerializeField] private Button m_collectButton;
    [SerializeField] private ScrollRect m_fishingScrollRect;
    [SerializeField] private GameObject m_handOnTheSeaGroup;
    [SerializeField] private GameObject m_pressCollectGroup;
    [SerializeField] private GameObject m_pressFishingGroup;
    [SerializeField] private GameObject m_pressUpgradeGroup;
    [SerializeField] private TabController m_tabController;

    private TutorialStep m_step;

    private float m_timer;
    /// <summary>
    /// Counts the taps made during the TAP_THE_SEA step.
    /// </summary>
    private int m_counter;

    /// <summary>
    /// Static defaults, used until Start replaces them with remote values.
    /// </summary>
    private static float s_tapReminderDelay = 2f;
    private static int s_minTapsStep0 = 5;

    void Start()
    {
        s_currentInstance = this;

        // Disable all hand pointing animations
        m_handOnTheSeaGroup.SetActive(false);
        m_pressCollectGroup.SetActive(false);
        m_pressFishingGroup.SetActive(false);
        m_pressUpgradeGroup.SetActive(false);

        // If the FTUE is completed don't do anything! Destroy game object
        if (IsFinished())
        {
            Destroy(gameObject);
            return;
        }

        // Runs before the remote settings are read; those values matter only from the first tap
        // onward.
        FirstStepTapOnTheSea();

        // Get settings from remote config
        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        // The remote delay is in milliseconds; it is kept in seconds.
        s_tapReminderDelay = gameSettings.ftueSettings.tapReminderDelay / 1000f;
        s_minTapsStep0 = gameSettings.ftueSettings.minTapsStep0;

        m_tabController.ShowFishingTab();
    }

    //Step 0
    private void FirstStepTapOnTheSea()
    {
        m_fishingScrollRect.horizontal = false;
        m_bottomBand.SetActive(true);
        m_collectButton.interactable = false;
        m_step = TutorialStep.TAP_THE_SEA;

        ShowTapInstruction();

        // The same objects are shown again in FinishTutorialCo; null entries are skipped in both
        // places.
        foreach (GameObject go in m_hideObjects)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }
        m_handOnTheSeaGroup.SetActive(true);
    }

    //Step 1
    private void SecondStepWaitForMoney()
    {
        m_instructions.text = string.Empty;
        m_step = TutorialStep.WAIT_FOR_MONEY;
        m_handOnTheSeaGroup.SetActive(false);

        // Starts the reminder countdown that Update watches. Each further tap that still can't
        // afford an upgrade calls this again, which clears the text and restarts the countdown.
        m_timer = s_tapReminderDelay;
    }

    //Step 2
    private void ThirdStepPressCollect()
    {
        m_collectButton.interactable = true;
        m_instructions.text = TextManager.Get("FTUE.StepCollect");
        m_step = TutorialStep.PRESS_COLLECT;
        m_handOnTheSeaGroup.SetActive(false);
        m_pressCollectGroup.SetActive(true);
    }

    //Step 3
    private void FourthStepPressFishing()
    {
        m_instructions.text = TextManager.Get("FTUE.StepPressTab");
        m_step = TutorialStep.PRESS_FISHING;
        m_pressFishingGroup.SetActive(true);
        m_pressCollectGroup.SetActive(false);
    }

    //Step 4
    private void FifthStepPressUpgrade()
    {
        m_fishingScrollRect.horizontal = false;
        m_instructions.text = TextManager.Get("FTUE.StepPressUpgrade");
        m_step = TutorialStep.PRESS_UPGRADE;
        m_bottomBand.SetActive(false);

        m_pressCollectGroup.SetActive(false);
        m_pressFishingGroup.SetActive(false);
        m_pressUpgradeGroup.SetActive(true);
    }

    private void FinishTutorial()
    {
        m_fishingScrollRect.horizontal = true;
        m_step = TutorialStep.FINISHED;

        StartCoroutine(FinishTutorialCo());
    }

    private IEnumerator FinishTutorialCo()
    {
        //show last message for a while and disable animations
        m_pressUpgradeGroup.SetActive(false);
        m_instructions.text = TextManager.Get("FTUE.StepKeepItGoing");

        // IsFinished reads this flag, so any later Start destroys the tutorial at once.
        SaveDataManager.SetBool("ftue_completed", true);
        Dispatcher.SendEvent("tutorial_played");

        GameEvents.SendFTUEFinishedEvent();

        // Keeps the final message on screen for FINISH_MESSAGE_TIME seconds before cleanup.
        yield return new WaitForSeconds(FINISH_MESSAGE_TIME);

        foreach(GameObject go in m_hideObjects){
			if(go != null){
				go.SetActive(true);
			}
		}

        // Cleared before destruction so that later NotifyTutorial calls return at once.
        s_currentInstance = null;

        Destroy(gameObject);
    }

    private void ShowTapInstruction()
    {
        m_instructions.text = TextManager.Get("FTUE.StepTap");
        m_handOnTheSeaGroup.SetActive(true);
    }

	public static bool IsFinished()
	{
        return SaveDataManager.GetBool("ftue_completed", false);
	}

    public static void NotifyTutorial(TutorialActions action)
    {
        if (s_currentInstance == null){
            return;
        }

        TutorialStep step = s_currentInstance.m_step;

        //Progress 1 step at a time, once a step is completed disable all other steps
        switch (action)
        {
            //player has tapped on the screen
            case TutorialActions.SCREEN_TAPPED:
                switch (step)
                {
                case TutorialStep.TAP_THE_SEA:
                    s_currentInstance.m_counter++;
                    // The test is strictly greater, so with s_minTapsStep0 of 5 the sixth tap
                    // advances the step.
                    if (s_currentInstance.m_counter > s_minTapsStep0)
                    {
                        s_currentInstance.SecondStepWaitForMoney();
                    }
                    break;
                case TutorialStep.WAIT_FOR_MONEY:
                    // True if either the cash or the kitty amount covers the cost of the ROD
                    // upgrade or the BAIT upgrade.
                    bool canAfford = Kitty.Instance.GetCashAmount() >= UpgradesManager.Instance.GetUpgradeCost(UpgradeId.ROD) ||
                        Kitty.Instance.GetCashAmount() >= UpgradesManager.Instance.GetUpgradeCost(UpgradeId.BAIT) ||
                        Kitty.Instance.GetKittyAmount() >= UpgradesManager.Instance.GetUpgradeCost(UpgradeId.ROD) ||
                        Kitty.Instance.GetKittyAmount() >= UpgradesManager.Instance.GetUpgradeCost(UpgradeId.BAIT);
                    if (canAfford)
                    {
                        s_currentInstance.ThirdStepPressCollect();
                    }
                    else
                    {
                        //show wait for money
                        s_currentInstance.SecondStepWaitForMoney();
                    }
                    break;
                }
                break;
            //player has collected money
            case TutorialActions.MONEY_COLLECTED:
                if (step == TutorialStep.PRESS_COLLECT)
                {
                    // Collecting money moves from PRESS_COLLECT straight to the upgrade step.
                    s_currentInstance.FifthStepPressUpgrade();
                }
                break;
            //player has upgraded!
            case TutorialActions.UPGRADE_PRESSED:
                if (step == TutorialStep.PRESS_UPGRADE)
                {
                    s_currentInstance.FinishTutorial();
                }
                break;
          
        }
    }

    private void Update()
    {
        // Counts down only once. After the reminder shows, m_timer stays at or below zero until
        // SecondStepWaitForMoney resets it.
        if (m_step == TutorialStep.WAIT_FOR_MONEY && m_timer > 0)
        {
            m_timer -= Time.deltaTime;
            if (m_timer <= 0f)
            {
                ShowTapInstruction();
            }
        }
    }
}
