using System;
using Core.Ads;
using Core.Audio;
using Core.Utils;
using IdleFishingServerObjects;
using Quests;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A boost in the boost list: its icon and duration, and the button that activates it. A boost
/// costs a reward video, or nothing once the no-ads product was bought. Activating sends the
/// activation event, hands the boost to BoostScrollView (a new bar, or more time on the running
/// one) and counts towards the "BoostXTimes" missions.
/// </summary>
public class BoostCell : BaseBehaviour
{
    private const string AD_LOCATION = "boost";
    private const string NO_CONNECTION_PREFAB = "Prefabs/PopUps/PopUpNoConnection";

    [SerializeField] private Image m_icon;
    [SerializeField] private Text m_durationText;

    private BoostScriptable m_boost;
    private Action<BoostScriptable> m_onActivated;

    #region Public Methods

    public void Configure(BoostScriptable boost, Action<BoostScriptable> onActivated)
    {
        m_boost = boost;
        m_onActivated = onActivated;
        m_icon.sprite = boost.boostBarSprite;
    }

    /// <summary>
    /// The cell shows once the game settings that define the boosts have arrived.
    /// </summary>
    public void TryShow()
    {
        IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        bool canShow = settings != null && settings.gameplaySettings != null;
        gameObject.SetActive(canShow);
        if (canShow)
        {
            m_durationText.text = ((int)(m_boost.GetDuration() / 1000)).GetRemainingTimeAsString();
        }
    }

    public BoostScriptable GetBoost()
    {
        return m_boost;
    }

    public void OnPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
        AdsManager ads = MonoSingleton<AdsManager>.Instance;
        if (!ads.GetAdsEnabled())
        {
            Activate();
        }
        else if (ads.CanShowUserRequestedAd(AD_LOCATION))
        {
            ads.ShowUserRequestedAd(result =>
            {
                if (result == AdsManager.VideoResult.Finished)
                {
                    Activate();
                }
            }, AD_LOCATION);
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupBase.ShowPopup<PopupNoConnection>(NO_CONNECTION_PREFAB);
        }
        else
        {
            PopupBase.ShowPopup<PopupNoConnection>(NO_CONNECTION_PREFAB).Init("PopupNoConnection.NoAdToShow");
        }
    }

    #endregion

    private void Activate()
    {
        GameEvents.SendPowerUpActivated(m_boost, true);
        if (m_onActivated != null)
        {
            m_onActivated(m_boost);
        }
        QuestSystem.Instance.SendQuestObjectiveEvent("BoostXTimes", new TargetValueMetadata(1));
    }
}
