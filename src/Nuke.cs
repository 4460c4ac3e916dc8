/*
 * Handles the nuke boost. On activation it plays the bomb animation and sound and waits NUKE_DELAY
 * seconds. It then shows the reward text and spawns the configured number of fish one per frame,
 * at a fixed serialized position and scale. Last, it credits the cash and starts the inherited
 * fade.
 */
using Core;
using Core.Audio;
using Core.Utils;
using UI;
using UI.Popups;
using UnityEngine;
using System.Collections;

public class Nuke : BaseBoost
{
    private const float NUKE_DELAY = 2f;
    private const string ANIM_NUKEBOMB = "nukeBomb";
	private const string ANIM_DEFAULT = "default";

	[SerializeField]private UIAnimator m_nuke;
    [SerializeField] private Vector3 m_position;
    [SerializeField] private float m_scale;

	private UIAnimator m_nukeAnimator;

    protected override void HandleBoostActivated(BoostScriptable boost, bool active)
    {
        if (boost.boostId == BoostId.NUKE && active)
        {
            // The coroutine runs up to its first yield at once, so the sound plays before the
            // animation call below.
            StartCoroutine(Detonate(boost));
			m_nuke.PlayAnimation(ANIM_NUKEBOMB);
        }
    }

    private IEnumerator Detonate(BoostScriptable boost)
    {
        // Play nuke shot sound
        AudioManager.Instance.PlayOneShot(AudioClips.NUKE);

        yield return new WaitForSeconds(NUKE_DELAY);

        IdleFishingServerObjects.IdleFishingGameSettings.BoostSettings.NukeSettings boosterSettings = 
            (IdleFishingServerObjects.IdleFishingGameSettings.BoostSettings.NukeSettings)boost.GetPowerUpSetting();

        // earningTime is in milliseconds; integer division gives whole seconds, so 90500 becomes
        // 90.
        BigInteger amount = PopupWhileAway.GetMoneyForTimeAway(boosterSettings.earningTime / 1000L);

		Color colour = m_moneyFeedback.color;
		colour.a = 1f;
		m_moneyFeedback.color = colour;
		m_moneyFeedback.text = "+$" + Kitty.Instance.GetStringAmount(amount, m_moneyFeedback.fontSize, true);

        int count = 0;

        SeaObjectFish seaObject;

        // One fish per frame, so a numFish of 20 takes 20 frames before the cash is credited.
        while (count < boosterSettings.numFish)
        {
            seaObject = FishManager.Instance.SpawnFishermenFish(1f, FishManager.BOATLINE4, null, SeaObject.Direction.NONE);
            seaObject.transform.position = m_position;
            seaObject.transform.localScale = Vector3.one * m_scale;
            yield return null;
            count++;
        }

        Kitty.Instance.AddToCash(amount);

        StartCoroutine(FadeDown());
    }
}
