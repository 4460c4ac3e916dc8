using Core.Utils;

namespace Core.XP
{
    /// <summary>
    /// The player's XP level. Level n (from 1) needs n * XP_PER_LEVEL XP; GetXP is the XP gained
    /// within the current level. Reaching the target raises the level, up to LEVEL_CAP, and starts
    /// the new level at 0 XP until the XP bar hands over what was left over. Saved in BucketXP.
    /// </summary>
    public class XPManager : MonoSingleton<XPManager>
    {
        public const int XP_PER_LEVEL = 100;
        public const int LEVEL_CAP = 50;

        protected override void Init()
        {
        }

        #region Public Methods

        public int GetXP()
        {
            return SaveDataManager.GetInt(BucketXP.EXPERIENCE, 0);
        }

        public int GetLevel()
        {
            return SaveDataManager.GetInt(BucketXP.LEVEL, 1);
        }

        /// <summary>
        /// The XP that completes the current level.
        /// </summary>
        public int GetNextLevelXPForLevel()
        {
            return GetLevel() * XP_PER_LEVEL;
        }

        /// <summary>
        /// Adds XP to the current level (not beyond the target once at the level cap) and reports
        /// the new value; the XP bar then fills towards it and levels up when it gets there.
        /// </summary>
        public void AddXP(int xp)
        {
            int total = GetXP() + xp;
            if (HasUserHitLevelCap() && total > GetNextLevelXPForLevel())
            {
                total = GetNextLevelXPForLevel();
            }
            SaveDataManager.SetInt(BucketXP.EXPERIENCE, total);
            XPSystemEvents.SendXPUpdated(total);
        }

        /// <summary>
        /// An XP gain that completed a level while the game was closed levels up now, keeping
        /// the rest of the XP.
        /// </summary>
        public void CheckLevelUpSinceReturning()
        {
            int xp = GetXP();
            int target = GetNextLevelXPForLevel();
            if (CheckLevelUp(xp))
            {
                LeftOverXP(xp - target);
            }
        }

        /// <summary>
        /// Levels up when xp reaches the current level's target (below the level cap): the level
        /// rises, XP restarts at 0 and LevelUp is raised. Returns whether that happened.
        /// </summary>
        public bool CheckLevelUp(int xp)
        {
            if (HasUserHitLevelCap() || xp < GetNextLevelXPForLevel())
            {
                return false;
            }
            SaveDataManager.SetInt(BucketXP.LEVEL, GetLevel() + 1);
            SaveDataManager.SetInt(BucketXP.EXPERIENCE, 0);
            XPSystemEvents.SendLevelUp();
            return true;
        }

        /// <summary>
        /// Carries XP over into the new level; if it already completes that level too,
        /// DoubleXPLevelUp(true) is raised.
        /// </summary>
        public void LeftOverXP(int xp)
        {
            SaveDataManager.SetInt(BucketXP.EXPERIENCE, xp);
            if (!HasUserHitLevelCap() && xp >= GetNextLevelXPForLevel())
            {
                XPSystemEvents.SendDoubleXPLevelUp(true);
            }
        }

        public bool HasUserHitLevelCap()
        {
            return GetLevel() >= LEVEL_CAP;
        }

        /// <summary>
        /// At the level cap the bar stays full.
        /// </summary>
        public void SetXPToLevelCap()
        {
            SaveDataManager.SetInt(BucketXP.EXPERIENCE, GetNextLevelXPForLevel());
        }

        #endregion
    }
}
