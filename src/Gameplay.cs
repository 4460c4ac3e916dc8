/*
 * Handles each screen tap: it plays feedback, computes a catch rate from the rod level, and spawns
 * either fish or an empty hook at the player spawn point. It then notifies the tutorial or the
 * quest system. A pending rod boost is used up by the next tap, which starts a coroutine that adds
 * a curve-shaped bonus to the rate for the boost duration. It also starts the music and the
 * slow-device check, and counts each normal or rewarded ad toward a quest.
 */
using System;
using Core.Audio;
using Core.Events;
using Core.Utils;
using IdleFishingServerObjects;
using Quests;
using UnityEngine;

public class Gameplay : BaseBehaviour
{
    [SerializeField]
    private Transform m_playerFishSpawn;

    [SerializeField]
    private SeaObject m_hook;

    [SerializeField]
    private AnimationCurve m_rodBoostCurve;

    private float m_rodBoostValue;

    protected override void Awake()
    {
        // Both ad events share one handler, so either kind of ad counts once toward the quest.
        AdEvents.AdShown += AdShown;
        AdEvents.RewardAdShown += AdShown;
    }

    protected override void OnDestroy()
    {
        AdEvents.AdShown -= AdShown;
        AdEvents.RewardAdShown -= AdShown;
    }

    protected override void Start()
    {
        base.Start();

        // Start the background music
        AudioManager.Instance.Play(AudioClips.MUSIC, AudioChannels.CHANNEL_MUSIC, 0, true, true);

        SlowDeviceCheck.StartCheck();
    }

    public void OnScreenPressed()
    {
        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        // Play tap sound
        AudioManager.Instance.PlayOneShot(AudioClips.POP_SOUND);

        // Trigger haptic feedback
        HapticFeedbackManager.LIGHT_IMPACT_HAPTIC.Trigger(true);

        // Play sound and fling fish
        SeaObject seaObject;

        // The rate is used to calculte a multiplier of fish
        float stretchX = gameSettings.gameplaySettings.rodSettings.catchRateStretchX;
        float stretchY = gameSettings.gameplaySettings.rodSettings.catchRateStretchY;
        float moveX = gameSettings.gameplaySettings.rodSettings.catchRateMoveX;
        float moveY = gameSettings.gameplaySettings.rodSettings.catchRateMoveY;
        
        // The +1 means a rod upgrade level of 0 enters the formula as 1.
        int level = UpgradesManager.Instance.GetLevel(UpgradeId.ROD) + 1;
        if (UpgradesManager.Instance.GetRodBoostActive())
        {
            // The flag is cleared before the coroutine starts, so one activation is used up by
            // exactly one tap.
            UpgradesManager.Instance.SetRodBoostActive(false);
            StartCoroutine(DoRodBoost(gameSettings.gameplaySettings.rodSettings));
        }

        // Caclulate the rate
        var rate = stretchY * (moveY - Mathf.Exp(-(1.0f / stretchX) * (level - moveX))) * DoubleSpeed.GetSpeed() + m_rodBoostValue;
        
        // Check if clamping is turned on
        // Note: this effects how fish are spawned
        // The clamped rate can only ever drop 1 fish, anything extra is an increased chance
        if (gameSettings.gameplaySettings.rodSettings.catchRateOverOneGivesMoreFish == false)
        {
            rate = Mathf.Clamp01(rate);
        }

        // For a rate of 1.4, rateCeil is 2 and randomRate is uniform over 0 to 2. It falls below
        // 1.4 with 70% chance, and the loop then spawns 1 fish for values up to 1 or 2 fish for
        // values above 1. For a rate of 0.3, a single fish is caught 30% of the time. A rate of 0
        // or below always yields the hook.
        var rateCeil = Mathf.CeilToInt(rate);
        var randomRate = UnityEngine.Random.value * rateCeil;
        // Catch fish
        if (randomRate < rate)
        {
            // A randomRate of exactly 0 passes the check but ceils to 0, so no fish is spawned on
            // that tap.
            int ceiledRate = Mathf.CeilToInt(randomRate);
            for (int i = 0; i < ceiledRate; ++i)
            {
                int baitLevel = UpgradesManager.Instance.GetLevel(UpgradeId.BAIT);
                // The fish is placed on BOATLINE1 under the player spawn point and flies left,
                // with reward-in-fall and the player flag set.
                SeaObjectFish fish = FishManager.Instance.SpawnRandomFish(baitLevel, FishManager.BOATLINE1, m_playerFishSpawn, SeaObject.Direction.LEFT, true, true);

                // The multiplier is divided by 100, so a setting of 50 adds half of the fish's
                // reward to the piggy bank.
                Kitty.Instance.AddToPiggyBankKitty(fish.GetRewardAmount() * gameSettings.gameplaySettings.piggyBankSettings.collectedMultiplier / 100);

                seaObject = fish;
            }
        }
        else
        {
            AudioManager.Instance.PlayOneShot(AudioClips.HOOK_ONLY_SOUND);

            seaObject = Instantiate(m_hook, m_playerFishSpawn);
            seaObject.Fling(SeaObject.Direction.LEFT, false);
        }
        
        // Tell menu tutorial, if any, that a tap has happened
        GameEvents.SendScreenTapped();

        // During the tutorial, taps go only to FTUE and do not count toward the TapXTimes quest.
        if (FTUE.IsFinished())
        {
            QuestSystem.Instance.SendQuestObjectiveEvent("TapXTimes", new TargetValueMetadata(1));
        }
        else
        {
            FTUE.NotifyTutorial(FTUE.TutorialActions.SCREEN_TAPPED);
        }
    }

    private System.Collections.IEnumerator DoRodBoost(IdleFishingGameSettings.GameplaySettings.RodSettings settings)
    {
        float timer = 0;

        // boostDuration is in milliseconds, so it is divided by 1000 to compare with the timer in
        // seconds.
        while (timer < settings.boostDuration / 1000.0f)
        {
            timer += Time.deltaTime;

            // A 2000 ms boost at 0.5 s elapsed gives 0.25, so the bonus is the curve value at 0.25
            // times boostStrength. On the last frame the value can go slightly past 1.
            var percentage = timer * 1000.0f / settings.boostDuration; 
            m_rodBoostValue = m_rodBoostCurve.Evaluate(percentage) * settings.boostStrength;

            yield return null;
        }

        // Resetting to 0 ensures taps after the boost get no leftover bonus from the last
        // evaluated frame.
        m_rodBoostValue = 0;
    }

    private void AdShown(string location)
    {
        QuestSystem.Instance.SendQuestObjectiveEvent("WatchXAds", new TargetValueMetadata(1));
    }
}
