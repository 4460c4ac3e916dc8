/*
 * Handles the trawler boost. It plays the sound, instantiates the trawler and starts its trawl
 * animation. After WAIT_TIME seconds it spreads fish spawns and per-fish money popups over the
 * rest of that animation. The full reward is credited once when the loop ends, then the trawler
 * object is destroyed and the inherited fade starts.
 */
using Core;
using Core.Audio;
using Core.Utils;
using UI;
using UI.Popups;
using UnityEngine;
using System.Collections;

public class Trawler : BaseBoost
{
    private const float FISH_SCALE = 0.1f;
    private const float FISH_RIGHT_OFFSET = 3f;
    private  const float WAIT_TIME = 6f;

	private const string ANIM_TRAWL = "Trawl";
	private const string ANIM_DEFAULT = "Default";

    [SerializeField] private UIAnimator m_trawlerPrefab;

	private UIAnimator m_trawlerAnimator;

    protected override void HandleBoostActivated(BoostScriptable boost, bool active)
    {        
        //only show if pass condition
        if (boost.boostId == BoostId.TRAWLER && active)
        {
            AudioManager.Instance.Play(AudioClips.TRAWLER, AudioChannels.CHANNEL_SFX);
            m_trawlerAnimator = Instantiate(m_trawlerPrefab);
			Canvas canvas = ScreenManager.Instance.GetCanvas();
			m_trawlerAnimator.PlayAnimation(ANIM_TRAWL);
            StartCoroutine(TallyUpAmount());

        }
    }

    private IEnumerator TallyUpAmount()
    {
        yield return new WaitForSeconds(WAIT_TIME);
        float timer = 0;
       
        IdleFishingServerObjects.IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        IdleFishingServerObjects.IdleFishingGameSettings.BoostSettings.TrawlerSettings settings = gameSettings.gameplaySettings.boostSettings.trawler;

		// The state length is read after the wait, from whatever state layer 0 is in at that
		// moment.
		Animator animator = m_trawlerAnimator.GetAnimator();
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// With a 16-second state and 8 fish, one fish is due every 2 seconds.
		float secondsPerFish = stateInfo.length / settings.numFish;
        float fishCounter = 0;

		BigInteger amount = PopupWhileAway.GetMoneyForTimeAway(settings.earningTime / 1000L);

        // Integer division: 1000 over 3 fish shows 333 in each popup, while the full 1000 is
        // credited at the end.
        BigInteger amountPerFish = amount / settings.numFish;

		Color colour = m_moneyFeedback.color;
		colour.a = 1f;
		m_moneyFeedback.color = colour;
		m_moneyFeedback.text = "+$" + Kitty.Instance.GetStringAmount(amount, m_moneyFeedback.fontSize, true);

        // Runs for the state length minus the six seconds already waited; with a 16-second state
        // and 2 seconds per fish, that is 10 seconds and 5 fish.
        while (timer < stateInfo.length - WAIT_TIME)
        {
            timer += Time.deltaTime;
            fishCounter += Time.deltaTime;

            if (fishCounter > secondsPerFish)
            {
				SeaObjectFish seaObject = FishManager.Instance.SpawnFishermenFish(1f, "BoatLine2", null, SeaObject.Direction.RIGHT);
				seaObject.transform.position = m_trawlerAnimator.transform.position + new Vector3(FISH_RIGHT_OFFSET, 0);
                seaObject.transform.localScale = Vector3.one * FISH_SCALE;
                
                // Subtracting instead of zeroing keeps the leftover time, so the spawns stay
                // evenly spaced.
                fishCounter -= secondsPerFish;

                MoneyEarned.Spawn(amountPerFish, m_trawlerAnimator.transform.position);                
            }
            yield return null;
        }
		
        Kitty.Instance.AddToCash(amount);

        
        Destroy(m_trawlerAnimator.gameObject);

        StartCoroutine(FadeDown());
    }
}
