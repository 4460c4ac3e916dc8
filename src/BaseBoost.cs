/*
 * Base component for boosts that subscribes to the global boost-activated event for its whole
 * lifetime and forwards each event to an overridable handler. Subclasses filter events by boost id
 * and track their own state, while FadeDown offers a shared coroutine that fades the money
 * feedback text.
 */
using Core.Utils;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BaseBoost : BaseBehaviour
{
    private const float FADE_TIME = 1;

    [SerializeField] protected Text m_moneyFeedback;

    protected bool m_active;

    protected override void Awake()
    {
        base.Awake();
        GameEvents.BoostActivated += HandleBoostActivated;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.BoostActivated -= HandleBoostActivated;
    }

    protected virtual void HandleBoostActivated(BoostScriptable boost, bool active)
    {
    }

    /// <summary>
    /// Lerps alpha to zero over FADE_TIME seconds; for example, after 0.5 s the delta is 0.5 and
    /// the alpha is half the starting value.
    /// </summary>
    protected IEnumerator FadeDown()
    {
        float timer = 0;
        Color startColour = m_moneyFeedback.color;
        Color fadeToColour = startColour;
        fadeToColour.a = 0;
        while (timer < FADE_TIME)
        {
            timer += Time.deltaTime;
            float delta = timer / FADE_TIME;
            m_moneyFeedback.color = Color.Lerp(startColour, fadeToColour , delta);
            yield return null;
        }

        // Forces the final alpha to exactly zero, since the last loop step can overshoot or stop
        // short.
        m_moneyFeedback.color = fadeToColour;
    }
} 
