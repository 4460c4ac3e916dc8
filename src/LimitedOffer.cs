/*
 * Periodically spawns a flying special offer, choosing by configured weight between a double-speed
 * seagull and an instant-cash balloon. Once the tutorial is finished, a coroutine loop waits a
 * delay, then polls every five seconds until the ads manager allows it or ads are off. It then
 * spawns the chosen prefab, updates the per-offer tutorial and seen flags, and picks the next
 * offer. m_offerObjects shares its index with m_offerSettings, so its prefabs must follow the
 * seagull, balloon order.
 */
using System.Collections;
using System.Collections.Generic;
using UI;
using UnityEngine;
using Core.Ads;
using Core;
using Core.Utils;
using Core.Analytics;
using IdleFishingServerObjects;

public class LimitedOffer : MonoBehaviour
{
    const string TUTORIAL_PREFAB = "Prefabs/Widgets/LimitedOfferTutorial";
    const float RETRY_TIME = 5;

    struct OfferSettings
    {
        public IdleFishingGameSettings.FlyinObjectSettings objectSettings;
        public FlyingSpecialOffer.OfferType offerType;
        public OfferSettings(IdleFishingGameSettings.FlyinObjectSettings _objectSettings, FlyingSpecialOffer.OfferType _offerType)
        {
            objectSettings = _objectSettings;
            offerType = _offerType;
        }
    }

	[SerializeField] FlyingSpecialOffer[] m_offerObjects;
    int m_index = 0;

    List<OfferSettings> m_offerSettings = new List<OfferSettings>();

    void Start()
    {
        IdleFishingGameSettings.LimitedOfferSettings limitedOfferSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings().gameplaySettings.limitedOfferSettings;

        m_offerSettings.Add(new OfferSettings(limitedOfferSettings.seagull, FlyingSpecialOffer.OfferType.DOUBLE_SPEED));
        m_offerSettings.Add(new OfferSettings(limitedOfferSettings.balloon, FlyingSpecialOffer.OfferType.INSTANT_CASH));

        m_index = GetNextOfferIndex();

        if (FTUE.IsFinished())
        {
            StartCoroutine(ShowSpecialOffer());
        }
        else
        {
            GameEvents.FTUEFinished += FTUEFinished;
        }
    }

    void OnDestroy()
    {
        GameEvents.FTUEFinished -= FTUEFinished;
    }

    /// <summary>
    /// Weighted pick: with weights 3 and 1 the total is 4, so a roll of 2.5 returns 0 and a roll of
    /// 3.2 returns 1. If every weight is zero the roll is 0, no cumulative weight exceeds it, and 0
    /// is returned.
    /// </summary>
    int GetNextOfferIndex()
    {
        float totalWeight = 0f;

        foreach (OfferSettings settings in m_offerSettings)
        {
            totalWeight += settings.objectSettings.appearanceWeight;
        }

        float randomWeight = Random.Range(0, totalWeight);
        float cummulativeWeight = 0;


        for (int i = 0; i < m_offerSettings.Count; ++i)
        {
            OfferSettings settings = m_offerSettings[i];
            cummulativeWeight += settings.objectSettings.appearanceWeight;

            if (randomWeight < cummulativeWeight)
            {
                return i;
            }
        }

        return 0; //fall back
    }

    /// <summary>
    /// Unsubscribes after the first call, so the loop is started only once.
    /// </summary>
    void FTUEFinished()
    {
        StartCoroutine(ShowSpecialOffer());
        GameEvents.FTUEFinished -= FTUEFinished;
    }

    IEnumerator ShowSpecialOffer()
    {
        while (true)
        {
            OfferSettings offerSettings = m_offerSettings[m_index];
            IdleFishingGameSettings.FlyinObjectSettings objectSettings = offerSettings.objectSettings;
            FlyingSpecialOffer.OfferType offerType = offerSettings.offerType;
            string offerKey = offerType.ToString();

            bool seenBefore = SaveDataManager.GetBool("offer_seen_before", offerKey);

            // Delays are configured in milliseconds; each offer type's first appearance uses its
            // own delay.
            float delay = seenBefore ? objectSettings.appearanceDelay : objectSettings.firstAppearanceDelay;
            delay /= 1000;
            yield return new WaitForSeconds(delay);

            bool shown = false;
            //keep asking on shown is false
            while (!shown)
            {
                // With ads enabled the offer follows the interstitial pacing for flying_offer;
                // with ads off it shows as soon as the delay has passed.
                if (MonoSingleton<AdsManager>.Instance.CanShowIntersitial("flying_offer") || !MonoSingleton<AdsManager>.Instance.GetAdsEnabled())
                {
                    FlyingSpecialOffer obj = Instantiate(m_offerObjects[m_index], transform);
                    obj.SetOfferType(offerType);
                    shown = true;

                    Dispatcher.SendEvent("timed_offer_shown", "name", offerKey);

                    bool tutorialDone = SaveDataManager.GetBool("offer_tutorial_done", offerKey);
                    // Each offer type counts its appearances. Reaching tutorialThreshold, or
                    // repeatedTutorialThreshold once a tutorial has been shown, shows a tutorial
                    // pointing at the new offer and resets the count.
                    int tutorialThreshold = tutorialDone ? objectSettings.repeatedTutorialThreshold : objectSettings.tutorialThreshold;
                    int counter = SaveDataManager.GetInt("offer_tutorial_counter", offerKey);
                    ++counter;
                    if (counter >= tutorialThreshold)
                    {
                        SaveDataManager.SetBool("offer_tutorial_done", offerKey, true);
                        SaveDataManager.SetInt("offer_tutorial_counter", offerKey, 0);
                        LimitedOfferTutorial tutorial = Resources.Load<LimitedOfferTutorial>(TUTORIAL_PREFAB);
                        LimitedOfferTutorial tut = Instantiate(tutorial, MonoSingleton<ScreenManager>.Instance.GetCanvas().transform);
                        tut.SetTarget(obj.transform);
                    }
                    else
                    {
                        SaveDataManager.SetInt("offer_tutorial_counter", offerKey, counter);
                    }

                    if (!seenBefore)
                    {
                        SaveDataManager.SetBool("offer_seen_before", offerKey, true);
                    }
                    // The next offer is chosen right after showing, and the outer loop then waits
                    // that offer's delay.
                    m_index = GetNextOfferIndex();
                }
                else
                {
                    yield return new WaitForSeconds(RETRY_TIME); // try again later
                }
            }
        }
    }
}
