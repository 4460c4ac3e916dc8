/*
 * Displays a countdown bar for one running boost, showing remaining time and a fill fraction, and
 * pauses the countdown while an ad or cross-promotion ad is showing. Configure must be called
 * first to set the boost and its owning scroll view. When time runs out, it sends the
 * boost-deactivated event, asks the scroll view to drop it, and destroys its own game object.
 */
using Core.Utils;
using Core.Events;
using Core.Localisation;
using UnityEngine;
using UnityEngine.UI;

public class BoostBar : BaseBehaviour
{
    [SerializeField] private Text m_time;
    [SerializeField] private Image m_fill;
    [SerializeField] private Image m_icon;

    private BoostScriptable m_boost;
    private BoostScrollView m_boostScrollView;
    private float m_timer;
    private float m_startTime;
    private bool m_pauseTimer;

    protected override void Start()
    {
        base.Start();

        // Handlers are wrapped in delegates so that the same pair can be subscribed to both the
        // normal and the cross-promotion ad events.
        AdEvents.BasicEvent startedShow = HandleAdStarted;
        AdEvents.StringEvent shown = HandleAdShown;
        AdEvents.AdStartedShow += startedShow;
        AdEvents.AdShown += shown;
        AdEvents.CrossPromotionAdStartedShow += startedShow;
        AdEvents.CrossPromotionAdShown += shown;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        AdEvents.BasicEvent startedShow = HandleAdStarted;
        AdEvents.StringEvent shown = HandleAdShown;
        AdEvents.AdStartedShow -= startedShow;
        AdEvents.AdShown -= shown;
        AdEvents.CrossPromotionAdStartedShow -= startedShow;
        AdEvents.CrossPromotionAdShown -= shown;
    }

    private void HandleAdStarted()
    {
        m_pauseTimer = true;
    }

    private void HandleAdShown(string location)
    {
        m_pauseTimer = false;
    }

    public void Configure(BoostScriptable boost, BoostScrollView boostScrollView)
    {
        m_time.text = string.Format(TextManager.Get("PowerUpBar.CountDown"), boost.GetDuration());
        m_boost = boost;
        // Divides the duration by 1000 to get the seconds that Time.deltaTime counts down; for
        // example, 30000 becomes 30.
        m_startTime = m_timer = boost.GetDuration() / 1000;
        m_boostScrollView = boostScrollView;
        m_icon.sprite = boost.boostBarSprite;
    }

    protected override void Update()
    {
        base.Update();

        if (!m_pauseTimer)
        {
            m_timer -= Time.deltaTime;
            // Reaching zero sends the deactivation event before removal, which lets boost
            // components such as DoubleSpeed reset their multipliers.
            if (m_timer <= 0)
            {
                GameEvents.SendPowerUpActivated(m_boost, false);
                m_boostScrollView.RemoveBar(this);
                Destroy(gameObject);
            }
            else
            {
                m_time.text = ((int)m_timer).GetRemainingTimeAsString();
                // Fill is the fraction of time remaining; for example, 15 s left of 30 gives 0.5.
                m_fill.fillAmount = m_timer / m_startTime;
            }
        }
    }

    public void SetTime(float time, float startTime)
    {
        m_timer = time;
        m_startTime = startTime;
    }

    public void AddTime(float time)
    {
        m_timer += time;
        // The start time becomes the new total, so after extra time is added the bar shows as full
        // again.
        m_startTime = m_timer;
    }

    public int GetRemainingTime()
    {
        return (int)m_timer;
    }

    public int GetStartTime()
    {
        return (int)m_startTime;
    }

    public BoostScriptable GetBoost()
    {
        return m_boost;
    }
}
