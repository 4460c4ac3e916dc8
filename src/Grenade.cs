/*
 * Handles the grenade boost. One second after activation it places a drop animation behind the
 * other canvas children, then detonates with two timed sounds. Detonation shows the reward text,
 * spawns the configured number of fish in batches across frames, credits the cash and starts the
 * inherited fade.
 */
using UnityEngine;
using Core;
using Core.Audio;
using Core.Utils;
using UI;
using UI.Popups;
using System.Collections;

public class Grenade : BaseBoost
{
	private const float FADE_TIME = 1f;
    private const float SPLASH_DELAY = 0.9f;
	private const float FISH_DELAY = 0.25f;
	private const float START_DELAY = 1f;

	private const string ANIM_DEFAULT = "Default";
	private const string ANIM_GRENADEDROP = "GrenadeDrop";

    [SerializeField] private UIAnimator m_grenadePrefab;

	private UIAnimator m_grenadeAnimator;

    protected override void HandleBoostActivated(BoostScriptable boost, bool active)
    {
        if (boost.boostId == BoostId.GRENADE && active)
        {
			StartCoroutine(StartDelay(boost));
        }
    }

	private IEnumerator StartDelay(BoostScriptable boost)
	{
		yield return new WaitForSeconds(START_DELAY);

		Canvas canvas = ScreenManager.Instance.GetCanvas();

		m_grenadeAnimator = Instantiate(m_grenadePrefab, canvas.transform, false);
		// Index 0 makes it the first child of the canvas, so it draws behind the others.
		m_grenadeAnimator.transform.SetSiblingIndex(0);
		m_grenadeAnimator.PlayAnimation(ANIM_GRENADEDROP, delegate()
		{
			// The spawned animator destroys its own object when the drop animation completes.
			Destroy(m_grenadeAnimator.gameObject);
		}, 0f, false);

		StartCoroutine(Detonate(boost));
	}

    private IEnumerator Detonate(BoostScriptable boost)
    {
		yield return new WaitForSeconds(SPLASH_DELAY);

        AudioManager.Instance.PlayOneShot(AudioClips.GRENADE_SPLASH);

		yield return new WaitForSeconds(FISH_DELAY);

        // Play grenade shot sound
		AudioManager.Instance.PlayOneShot(AudioClips.GRENADE);

        IdleFishingServerObjects.IdleFishingGameSettings.BoostSettings.GrenadeSettings boosterSettings =
            (IdleFishingServerObjects.IdleFishingGameSettings.BoostSettings.GrenadeSettings)boost.GetPowerUpSetting();

        // earningTime is in milliseconds and is converted to whole seconds; 30000 becomes 30
        // seconds of earnings.
        BigInteger amount = PopupWhileAway.GetMoneyForTimeAway(boosterSettings.earningTime / 1000L);

		Color colour = m_moneyFeedback.color;
		colour.a = 1f;
		m_moneyFeedback.color = colour;
		m_moneyFeedback.text = "+$" + Kitty.Instance.GetStringAmount(amount, 40f, true);

		// Spawns at most five fish per frame; with numFish of 12 the batches are 5, 5 and 2 over
		// three frames.
		int batchSize = 5;
		for (int i = 0; i < boosterSettings.numFish; i += batchSize)
		{
			batchSize = Mathf.Min(batchSize, boosterSettings.numFish - i);
			for (int j = 0; j < batchSize; j++)
			{
				FishManager.Instance.SpawnRandomFish(FishManager.MAX_BAIT_LEVEL, FishManager.BOATLINE1, transform, SeaObject.Direction.NONE);
			}

			yield return null;
		}

        // Cash is credited only after every fish has been spawned.
        Kitty.Instance.AddToCash(amount);

        StartCoroutine(FadeDown());
    }
}
