using Core.Analytics;
using Core.Utils;

namespace Evrario
{
    /// <summary>
    /// User-acquisition milestones: each event is sent once, when the player first reaches Y of
    /// something within X hours of the first session (for example "ua_3_sessions_in_24h").
    /// </summary>
    public static class AnalyticUAEvents
    {
        private const int X_HOURS = 24;
        private const string KEY_FIRST_SESSION = "ua_first_session";
        private const string KEY_COUNT = "ua_count_";
        private const string KEY_SENT = "ua_sent_";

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
                Count("minutes_played", (int)((Date.GetEpochTimeMills() - s_sessionStart) / 60000), 30);
                s_sessionStart = 0;
            }
        }

        public static void TryToSendEventYSessionsInXHours() { Count("sessions", 1, 3); }
        public static void TryToSendEventYAdsWatchedInXHours() { Count("ads_watched", 1, 5); }
        public static void TryToSendEventYInterAdsWatchedInXHours() { Count("inter_ads_watched", 1, 3); }
        public static void TryToSendEventYRewardAdsWatchedInXHours() { Count("reward_ads_watched", 1, 3); }
        public static void TryToSendEventYPlayableAdsWatchedInXHours() { Count("playable_ads_watched", 1, 1); }
        public static void TryToSendEventYAdsClickedInXHours() { Count("ads_clicked", 1, 1); }

        private static void Count(string name, int amount, int target)
        {
            long now = Date.GetEpochTimeMills();
            long firstSession = SaveDataManager.GetLong(KEY_FIRST_SESSION);
            if (firstSession == 0)
            {
                firstSession = now;
                SaveDataManager.SetLong(KEY_FIRST_SESSION, now);
            }

            if (now - firstSession > X_HOURS * 3600000L || SaveDataManager.GetBool(KEY_SENT, name))
            {
                return;
            }

            int count = SaveDataManager.GetInt(KEY_COUNT, name) + amount;
            SaveDataManager.SetInt(KEY_COUNT, name, count);
            if (count >= target)
            {
                SaveDataManager.SetBool(KEY_SENT, name, true);
                Dispatcher.SendEvent("ua_" + target + "_" + name + "_in_" + X_HOURS + "h");
            }
        }
    }
}
