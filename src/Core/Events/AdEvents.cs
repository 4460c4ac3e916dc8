namespace Core.Events
{
    /// <summary>
    /// Ad notifications. An interstitial raises AdStartedShow when it opens and AdShown when it
    /// closes; a reward video raises RewardAdShown once watched; the cross-promotion interstitial
    /// raises its own pair.
    /// </summary>
    public static class AdEvents
    {
        public delegate void BasicEvent();
        public delegate void StringEvent(string location);

        public static event BasicEvent AdStartedShow;
        public static event StringEvent AdShown;
        public static event StringEvent RewardAdShown;
        public static event BasicEvent CrossPromotionAdStartedShow;
        public static event StringEvent CrossPromotionAdShown;

        public static void SendAdStartedShow()
        {
            AdStartedShow?.Invoke();
        }

        public static void SendAdShown(string location)
        {
            AdShown?.Invoke(location);
        }

        public static void SendRewardAdShown(string location)
        {
            RewardAdShown?.Invoke(location);
        }

        public static void SendCrossPromotionAdStartedShow()
        {
            CrossPromotionAdStartedShow?.Invoke();
        }

        public static void SendCrossPromotionAdShown(string location)
        {
            CrossPromotionAdShown?.Invoke(location);
        }
    }
}
