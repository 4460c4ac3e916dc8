namespace Core.Utils
{
    /// <summary>
    /// One kind of haptic impulse. Impulses closer together than MIN_INTERVAL_MS are dropped
    /// unless forced (a tap forces one, a burst of coins does not), and none play while haptics
    /// are switched off. The device's vibration motor is not part of the stand-in engine, so a
    /// played impulse is only counted in TriggerCount.
    /// </summary>
    public class HapticFeedback
    {
        public const long MIN_INTERVAL_MS = 100;

        private long m_lastTime;

        public int TriggerCount { get; private set; }

        public void Trigger(bool force = false)
        {
            long now = Date.GetEpochTimeMills();
            if (!HapticFeedbackManager.IsEnabled() || (!force && now - m_lastTime < MIN_INTERVAL_MS))
            {
                return;
            }
            m_lastTime = now;
            TriggerCount++;
        }
    }
}
