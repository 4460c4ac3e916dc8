namespace Core.Utils
{
    /// <summary>
    /// Install and session statistics, times in epoch milliseconds. The install time is saved on
    /// the first run; a session starts when the app starts and each time it returns from the
    /// background, counted under "stats_session_count"; app starts (boots) are counted under
    /// "stats_boot_count".
    /// </summary>
    public class UseStatsManager : MonoSingleton<UseStatsManager>
    {
        public const string INSTALL_TIME = "stats_install_time";
        public const string SESSION_COUNT = "stats_session_count";
        public const string BOOT_COUNT = "stats_boot_count";

        private long m_sessionStartTime;

        protected override void Init()
        {
            if (SaveDataManager.GetLong(INSTALL_TIME, 0) == 0)
            {
                SaveDataManager.SetLong(INSTALL_TIME, Date.GetEpochTimeMills());
            }
            SaveDataManager.SetInt(BOOT_COUNT, SaveDataManager.GetInt(BOOT_COUNT, 0) + 1);
            StartSession();
        }

        protected virtual void OnApplicationPause(bool paused)
        {
            if (!paused)
            {
                StartSession();
            }
        }

        #region Public Methods

        /// <summary>
        /// Whole days since install (the remainder of a day is dropped), so the first day is 0.
        /// </summary>
        public int NumberOfDaysSinceInstallIgnoringTime()
        {
            return (int)((Date.GetEpochTimeMills() - GetInstallTime()) / Date.MS_IN_DAYS);
        }

        public long GetInstallTime()
        {
            return SaveDataManager.GetLong(INSTALL_TIME, 0);
        }

        public long GetTimeSinceSessionStartTime()
        {
            return Date.GetEpochTimeMills() - m_sessionStartTime;
        }

        #endregion

        private void StartSession()
        {
            m_sessionStartTime = Date.GetEpochTimeMills();
            SaveDataManager.SetInt(SESSION_COUNT, SaveDataManager.GetInt(SESSION_COUNT, 0) + 1);
        }
    }
}
