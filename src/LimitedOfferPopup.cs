/*
 * Shows a timed offer of one of two kinds, a speed multiplier or a lump of cash, and pays it out
 * after an ad. Init must be called first: it stores the offer type that Reward later switches on,
 * and it fills the title, icon and button labels from the game settings. OnOkPressed plays an
 * interstitial and OnDoublePressed a rewarded video. Either path ends in Reward, which applies the
 * offer, sends an analytics event and the offer-started event, and closes the popup. The speed
 * boost ends later in a coroutine that outlives the popup.
 */
using Core.Ads;
using Core.Analytics;
using Core.Audio;
using Core.Localisation;
using Core.Utils;
using System.Collections;
using System.Collections.Generic;
using IdleFishingServerObjects;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class LimitedOfferPopup : PopupBase
{
    public const string PREFAB_NAME = "Prefabs/Popups/LimitedOfferPopup";

    public const int FISH_RAIN_AMMOUNT = 100;
    public const float FISH_WAVE_DELAY = 0.01f;

    [SerializeField]
    private Text m_title;

    [SerializeField]
    private Image m_icon;

    [SerializeField]
    private Sprite m_doubleSpeedSprite;

    [SerializeField]
    private Sprite m_instaCashSprite;

    [Header("Buttons")]
    [SerializeField]
    private Text m_topButton;

    [SerializeField]
    private Text m_bottomButton;

    private FlyingSpecialOffer.OfferType m_type;

    public void Init(FlyingSpecialOffer.OfferType type)
    {
        // Reward reads the settings again rather than using a cached copy, so a change in between
        // affects the payout but not the text.
        IdleFishingGameSettings.LimitedOfferSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings().gameplaySettings.limitedOfferSettings;
        m_type = type;
        switch (m_type)
        {
            case FlyingSpecialOffer.OfferType.DOUBLE_SPEED:
                // Settings times are in milliseconds; integer division gives whole seconds for the
                // title, so 30 000 becomes 30.
                long seconds = settings.doubleSpeed.time / 1000;
                m_title.text = string.Format(TextManager.Get("LimitedOffer.DoubleSpeed"), seconds);
                m_icon.sprite = m_doubleSpeedSprite;
                m_topButton.text = TextManager.Get("LimitedOffer.Times2Button");
                m_bottomButton.text = TextManager.Get("LimitedOffer.Times4Button");
                break;
            case FlyingSpecialOffer.OfferType.INSTANT_CASH:
                int divider = 2;
                // Earnings per second are raised to the settings minimum, so a player earning
                // nothing still sees a nonzero offer.
                BigInteger earningsPerSecond = BigInteger.Max(MonoSingleton<FishermenManager>.Instance.GetTotalEarningsPerSecond(), settings.instantCash.minValue);
                BigInteger interstitialReward = earningsPerSecond * (settings.instantCash.interstitialOfflineTime / 1000);
                BigInteger adReward = earningsPerSecond * (settings.instantCash.rewardAdOfflineTime / 1000);
                BigInteger muliply4Reward = settings.instantCash.rewardAdOfflineTime / settings.instantCash.interstitialOfflineTime * divider;
                // The title shows the interstitial amount halved, which is what Reward(false)
                // pays: 10 per second over 60 000 ms gives 600, shown as 300.
                m_title.text = string.Format(TextManager.Get("LimitedOffer.InstantCash"), MonoSingleton<Kitty>.Instance.GetStringAmount(interstitialReward / divider, m_title.fontSize));
                m_icon.sprite = m_instaCashSprite;
                m_topButton.text = TextManager.Get("LimitedOffer.OkayButton");
                m_bottomButton.text = TextManager.Get("LimitedOffer.DoubleButton");
                break;
        }
    }

    public void OnClosePressed()
    {
        Close();
    }

    public void OnOkPressed()
    {
        // The reward is granted only in the callback, so if it never fires the popup stays open
        // and nothing is paid.
        AdsManager.Instance.TryToShowInterstitial("flying_offer", OnInterstitialFinished);
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
    }

    public void OnDoublePressed()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
        else if (AdsManager.Instance.CanShowUserRequestedAd("flying_offer"))
        {
            AdsManager.Instance.ShowUserRequestedAd(OnRewardAdFinished,"flying_offer");
        }
        else
        {
            PopupNoConnection popup = PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
            popup.Init("PopupNoConnection.NoAdToShow");
        }

        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
    }

    private void OnRewardAdFinished(AdsManager.VideoResult result)
    {
        // A finished video pays the premium reward, and a failed one falls back to an interstitial
        // with the normal reward; any other result does nothing and leaves the popup open.
        switch (result)
        {
            case AdsManager.VideoResult.Finished:
                Reward(true);
                break;
            case AdsManager.VideoResult.Failed:
                AdsManager.Instance.TryToShowInterstitial("flying_offer", OnInterstitialFinished);
                break;
        }
    }

    private void OnInterstitialFinished()
    {
        Reward(false);
    }

    private void Reward(bool premium)
    {
        IdleFishingGameSettings.LimitedOfferSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings().gameplaySettings.limitedOfferSettings;
        switch (m_type)
        {
            case FlyingSpecialOffer.OfferType.DOUBLE_SPEED:
                // The integer division happens before the conversion to float, so the duration is
                // in whole seconds.
                float offerTime = settings.doubleSpeed.time / 1000;
                int speedMultiplier = premium ? settings.doubleSpeed.rewardAdMultiplier : settings.doubleSpeed.interstitialMultiplier;
                // Started on the shared coroutine helper rather than on this popup, so the speed
                // is still reset after the popup closes.
                MonoSingleton<CoroutineHelper>.Instance.StartCoroutine(DoubleSpeedCoroutine(speedMultiplier, offerTime));
                break;
            case FlyingSpecialOffer.OfferType.INSTANT_CASH:
                BigInteger earningsPerSecond = BigInteger.Max(MonoSingleton<FishermenManager>.Instance.GetTotalEarningsPerSecond(), settings.instantCash.minValue);
                BigInteger reward = 0;
                if (premium)
                {
                    reward = earningsPerSecond * (settings.instantCash.rewardAdOfflineTime / 1000);
                }
                else
                {
                    reward = earningsPerSecond * (settings.instantCash.interstitialOfflineTime / 1000);
                }
                // Both payouts are halved to match the amount shown in Init; with 120 000 ms for
                // the video and 10 per second, the premium payout is 600.
                reward /= 2;
                MonoSingleton<Kitty>.Instance.AddToCash(reward);
                MonoSingleton<CoroutineHelper>.Instance.StartCoroutine(FishRain());
                break;
        }
        List<Dispatcher.Param> paramList = new List<Dispatcher.Param>();
        paramList.Add(new Dispatcher.Param("name", m_type.ToString()));
        paramList.Add(new Dispatcher.Param("doubled_int", premium ? 1 : 0));
        Dispatcher.SendEvent("timed_offer_taken", paramList.ToArray());
        GameEvents.SendLimitedOfferStartedEvent(m_type);
        Close();
    }

    private IEnumerator FishRain()
    {
        int baitLevel = MonoSingleton<UpgradesManager>.Instance.GetLevel(UpgradeId.BAIT);
        int fishWaveSize = 5;

        // 100 fish in 20 waves of 5; each fish is followed by a random pause of up to 0.01 s, and
        // each wave by a further 0.01 s.
        for (int i = 0; i < FISH_RAIN_AMMOUNT / fishWaveSize; i++)
        {
            for (int j = 0; j < fishWaveSize; j++)
            {
                MonoSingleton<FishManager>.Instance.SpawnRandomFish( baitLevel, FishManager.BOATLINE1, MonoSingleton<FishManager>.Instance.transform);
                yield return new WaitForSeconds(UnityEngine.Random.Range(0, FISH_WAVE_DELAY));
            }

            yield return new WaitForSeconds(FISH_WAVE_DELAY);
        }
    }

    private IEnumerator DoubleSpeedCoroutine(int speedMultiplier, float time)
    {
        // The multiplier is set back to 1 when the wait ends, and only then is the finish event
        // sent.
        DoubleSpeed.SetLimitedOfferSpeed(speedMultiplier);
        yield return new WaitForSeconds(time);
        DoubleSpeed.SetLimitedOfferSpeed(1);
        GameEvents.SendLimitedOfferFinishedEvent(m_type);
    }
}
