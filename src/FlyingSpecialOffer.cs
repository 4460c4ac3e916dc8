/*
 * A tappable flying bonus that plays its "Cross" animation and destroys itself when the animation
 * ends, unless it is tapped first. SetOfferType must be called before Start, because Start reads
 * the type to pick the animation speed; otherwise the type defaults to DOUBLE_SPEED. Tapping it
 * fires haptics, sound and a quest event, opens LimitedOfferPopup for the same type, and resets
 * that type's tutorial counter.
 */
using System.Collections;
using Core.Utils;
using Core.Audio;
using IdleFishingServerObjects;
using UI;
using UnityEngine;

public class FlyingSpecialOffer : MonoBehaviour
{
    public enum OfferType
    {
        DOUBLE_SPEED,
        INSTANT_CASH
    }

    [SerializeField]
    private float m_audioDelayTime = 0.0f;

    [SerializeField]
    private AudioClipReference m_tappedAudio = default(AudioClipReference);

    [SerializeField]
    private AudioClipReference m_revealAudio = default(AudioClipReference);
    
    private const string ANIM_CROSS = "Cross";

    private UIAnimator m_animator;
    private OfferType m_type;

    public void SetOfferType(OfferType offer)
    {
        m_type = offer;
    }

    private void Start()
    {
        m_animator = GetComponent<UIAnimator>();
        m_animator.PlayAnimation(ANIM_CROSS, AnimFinished, 0.0f, false);

        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        // Double-speed offers use the seagull speed multiplier, and every other type uses the
        // balloon one.
        m_animator.GetAnimator().speed = m_type == OfferType.DOUBLE_SPEED
            ? gameSettings.gameplaySettings.seagullSpeedMultiplier
            : gameSettings.gameplaySettings.balloonSpeedMultiplier;

        StartCoroutine(PlaySFXAfterDelay());
    }

    private IEnumerator PlaySFXAfterDelay()
    {
        // Unity stops this coroutine when the object is destroyed, so tapping it before the delay
        // ends means the reveal sound never plays.
        yield return new WaitForSeconds(m_audioDelayTime);

        AudioManager.Instance.PlayOneShot(m_revealAudio);
    }

    private void AnimFinished()
    {
        Destroy(gameObject);
    }

    private void OnMouseDown()
    {
        HapticFeedbackManager.MEDIUM_IMPACT_HAPTIC.Trigger();
        AudioManager.Instance.PlayOneShot(m_tappedAudio);
        Quests.QuestSystem.Instance.SendQuestObjectiveEvent("TapXFlyingBonuses", new Quests.TargetValueMetadata(1));

        LimitedOfferPopup popup = PopupBase.ShowPopup<LimitedOfferPopup>("Prefabs/Popups/LimitedOfferPopup");
        popup.Init(m_type);

        // The counter key uses the enum name, such as "DOUBLE_SPEED", so each offer type has its
        // own counter.
        SaveDataManager.SetInt("offer_tutorial_counter", m_type.ToString(), 0);
        Destroy(gameObject);
    }
}
