/*
 * Simulates screen taps while the AUTOTAP boost is active by calling the gameplay press handler at
 * the interval given in that boost's settings.
 */
using UnityEngine;

public class AutoTap : BaseBoost
{
    [SerializeField] private Gameplay m_gameplay;

    private BoostScriptable m_boost;
    private float m_timer;

    protected override void HandleBoostActivated(BoostScriptable boost, bool active)
    {
        if (boost.boostId == BoostId.AUTOTAP)
        {
            m_boost = boost;
            // Only AUTOTAP events change m_active here, so activating another boost leaves tapping
            // unaffected; m_boost is always set in the same step, which Update relies on when it
            // reads the settings.
            m_active = active;
        }
    }

    protected override void Update()
    {
        base.Update();

        if (m_active)
        {
            m_timer += Time.deltaTime;
            IdleFishingServerObjects.IdleFishingGameSettings.BoostSettings.AutoTapSettings autoTapSettings =
                (IdleFishingServerObjects.IdleFishingGameSettings.BoostSettings.AutoTapSettings)m_boost.GetPowerUpSetting();
            // The timer resets to zero rather than subtracting tapRate, so leftover time is
            // dropped and at most one tap fires per frame.
            if (m_timer > autoTapSettings.tapRate)
            {
                m_gameplay.OnScreenPressed();
                m_timer = 0;
            }
        }
    }
}
