/*
 * Displays one quest as a row with its name, description, icon, progress bar and reward, and lets
 * the player collect the reward once the quest is complete. Configure reads only the first
 * subquest, the first reward and the first target objective, and it computes the reward from
 * current earnings. It stores the quest and the amount for collection. Collecting shows an
 * interstitial, and the payout, analytics, quest reset and refresh all happen in its callback.
 */
using Core;
using Core.Analytics;
using Core.Audio;
using Core.Localisation;
using Core.Utils;
using Quests;
using UnityEngine;
using UnityEngine.UI;
using IdleFishingServerObjects;

public class MissionCell : MonoBehaviour
{
    [SerializeField]
    private Image m_image;

    [SerializeField]
    private Text m_title;
    
    [SerializeField]
    private Text m_description;

    [SerializeField]
    private Text m_rewardText;

    [SerializeField]
    private Button m_button;

    [SerializeField]
    private Image m_progesssBar;

    [SerializeField]
    private Sprite[] m_icons;

    private Quest m_quest;
    private BigInteger m_reward;

    public void Configure(Quest quest)
    {
        SubQuest subQuest = quest.GetSubQuest(0);
        Reward reward = quest.Rewards[0];
        // Each of these must exist, because Configure does not check for a missing subquest,
        // reward or objective.
        ObjectiveTargetValue target = subQuest.GetFirstObjectiveOfType<ObjectiveTargetValue>();

        string name = quest.Name;
        string description = string.Format(subQuest.Description, target.TargetValue);

        BigInteger earningsPerSecond = MonoSingleton<FishermenManager>.Instance.GetTotalEarningsPerSecond();
        // The reward amount counts as minutes of current earnings: 5 at 10 per second gives 5 × 60
        // × 10 = 3000. When earnings are zero, the settings minimum is used instead.
        BigInteger rewardAmmount = (reward.Ammount * 60 * earningsPerSecond);
        if(rewardAmmount <= 0)
        {
            IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
            rewardAmmount = gameSettings.gameplaySettings.missionMinimumReward;
        }

        m_title.text = name;
        m_description.text = description;
        // An active quest shows its reward with the button off; a finished one enables collecting;
        // an inactive, unfinished one shows a come-back message.
        if (quest.IsActive)
        {
            m_rewardText.text = "+$" + MonoSingleton<Kitty>.Instance.GetStringAmount(rewardAmmount, m_rewardText.fontSize);
            m_button.interactable = false;
            m_progesssBar.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            m_progesssBar.transform.parent.gameObject.SetActive(false);
            if (quest.IsComplete)
            {
                m_rewardText.text = "+$" +  MonoSingleton<Kitty>.Instance.GetStringAmount(rewardAmmount,m_rewardText.fontSize);
                m_button.interactable = true;
            }
            else
            {
                m_rewardText.text = TextManager.Get("MissionPopup.ComeBack");
                m_button.interactable = false;
            }
        }

        m_image.sprite = GetImage(target.EventType);

        // Float division avoids integer truncation, and progress is clamped at 1, so 30 of 40
        // scales the bar to 0.75 and 50 of 40 to 1.
        float progressAmmount = (float)target.AccumulateValue / target.TargetValue;
        progressAmmount = Mathf.Min(1, progressAmmount);
        m_progesssBar.transform.localScale = new Vector3(progressAmmount, 1, 1);

        m_quest = quest;
        m_reward = rewardAmmount;
    }

    private Sprite GetImage(string eventType)
    {
        switch (eventType)
        {
            case "TapXTimes":
                return m_icons[0];
            case "BoostXTimes":
                return m_icons[1];
            case "TapXFlyingBonuses":
                return m_icons[2];
            default:
                // Any unlisted event type uses the fourth icon, so the array needs at least four
                // sprites.
                return m_icons[3];
        }
    }

    public void OnCollect()
    {
        MonoSingleton<Core.Ads.AdsManager>.Instance.TryToShowInterstitial("mission_collected", OnInterstitialFinished);
    }

    private void OnInterstitialFinished()
    {
        // The analytic is sent before ResetQuest so that it reports the finished quest. The amount
        // paid is the one from the last Configure, and Configure then refreshes the row for the
        // reset quest.
        SendMissionCompleteAnalytic();
        MonoSingleton<Kitty>.Instance.AddToKitty(m_reward);
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
        QuestSystem.Instance.ResetQuest(m_quest);
        Configure(m_quest);
    }

    private void SendMissionCompleteAnalytic()
    {
        string id = m_quest != null ? m_quest.Id : "no quest";
        string questName = m_quest != null ? m_quest.Name : "no quest";

        var paramList = new System.Collections.Generic.List<Dispatcher.Param>();
        paramList.Add(new Dispatcher.Param("mission_id", id));
        paramList.Add(new Dispatcher.Param("name", questName));
        paramList.Add(new Dispatcher.Param("bigint_amount", m_reward.ToString()));
        paramList.Add(new Dispatcher.Param("reward_type", "coin"));
        Dispatcher.SendEvent("idle_fishing_mission_complete", paramList.ToArray());
    }
}
