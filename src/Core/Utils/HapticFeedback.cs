namespace Core.Utils
{
    /// <summary>
    /// One kind of haptic impulse. Impulses closer together than MIN_INTERVAL_MS are dropped
    /// unless forced (a tap forces one, a burst of coins does not), and none play while haptics
    /// are switched off. A played impulse vibrates the device.
    /// </summary>
    public class HapticFeedback
    {
        public const long MIN_INTERVAL_MS = 100;

        private long m_lastTime;

        public void Trigger(bool force = false)
        {
            long now = Date.GetEpochTimeMills();
            if (!HapticFeedbackManager.IsEnabled() || (!force && now - m_lastTime < MIN_INTERVAL_MS))
            {
                return;
            }
            m_lastTime = now;
            UnityEngine.Handheld.Vibrate();
        }
    }
}
