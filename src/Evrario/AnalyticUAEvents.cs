using Core.Analytics;
using Core.Utils;

namespace Evrario
{
    /// <summary>
    /// User-acquisition milestones: each event is sent once, when the player first reaches Y of
    /// something within X hours of the first session (for example "ua_3_sessions_in_24h"). The
    /// counts are kept under BucketAnalyticsUAEvents' keys, on the device only.
    /// </summary>
    public static class AnalyticUAEvents
    {
        private const int X_HOURS = 24;
        private const string KEY_FIRST_SESSION = BucketAnalyticsUAEvents.ANALYTICS_UA_EVENTS_TIMESTAMPS;

        private static long s_sessionStart;

        public static void BeginYTimeSpentInXHours()
        {
            s_sessionStart = Date.GetEpochTimeMills();
        }

        /// <summary>
        /// Adds the whole minutes since BeginYTimeSpentInXHours.
        /// </summary>
        public static void EndYTimeSpentInXHours()
        {
            if (s_sessionStart > 0)
            {
                Count("_Y_TimeSpentIn_X_Milliseconds", "minutes_played", (int)((Date.GetEpochTimeMills() - s_sessionStart) / 60000), 30);
                s_sessionStart = 0;
            }
        }

        public static void TryToSendEventYSessionsInXHours() { Count("_Y_SessionsIn_X_Milliseconds", "sessions", 1, 3); }
        public static void TryToSendEventYAdsWatchedInXHours() { Count("_Y_AdsWatchedIn_X_Milliseconds", "ads_watched", 1, 5); }
        public static void TryToSendEventYInterAdsWatchedInXHours() { Count("_Y_InterAdsWatchedIn_X_Milliseconds", "inter_ads_watched", 1, 3); }
        public static void TryToSendEventYRewardAdsWatchedInXHours() { Count("_Y_RewardAdsWatchedIn_X_Milliseconds", "reward_ads_watched", 1, 3); }
        public static void TryToSendEventYPlayableAdsWatchedInXHours() { Count("_Y_AdsWatchedIn_X_Milliseconds", "playable_ads_watched", 1, 1); }
        public static void TryToSendEventYAdsClickedInXHours() { Count("_Y_AdsClickedIn_X_Milliseconds", "ads_clicked", 1, 1); }

        /// <summary>
        /// Adds amount to the count kept under key and name; the event goes once, when the count
        /// reaches target.
        /// </summary>
        private static void Count(string key, string name, int amount, int target)
        {
            long now = Date.GetEpochTimeMills();
            long firstSession = SaveDataManager.GetLong(KEY_FIRST_SESSION);
            if (firstSession == 0)
            {
                firstSession = now;
                SaveDataManager.SetLong(KEY_FIRST_SESSION, now);
            }

            int count = SaveDataManager.GetInt(key, name);
            if (now - firstSession > X_HOURS * 3600000L || count >= target)
            {
                return;
            }

            count += amount;
            SaveDataManager.SetInt(key, name, count);
            if (count >= target)
            {
                Dispatcher.SendEvent("ua_" + target + "_" + name + "_in_" + X_HOURS + "h");
            }
        }
    }
}
