namespace Core.Utils
{
    /// <summary>
    /// The haptic impulses the game uses; they play only while BucketHaptic's "haptic_enabled" is
    /// on (the default).
    /// </summary>
    public class HapticFeedbackManager
    {
        public static HapticFeedback LIGHT_IMPACT_HAPTIC = new HapticFeedback();
        public static HapticFeedback MEDIUM_IMPACT_HAPTIC = new HapticFeedback();

        public static bool IsEnabled()
        {
            return SaveDataManager.GetBool(BucketHaptic.HAPTIC_ENABLED, true);
        }
    }
}
