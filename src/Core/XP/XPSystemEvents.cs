using System;

namespace Core.XP
{
    /// <summary>
    /// Notifications of the XP system.
    /// </summary>
    public static class XPSystemEvents
    {
        /// <summary>
        /// The player's XP within the current level changed; carries the new value.
        /// </summary>
        public static event Action<int> XPUpdated;

        /// <summary>
        /// The player reached the next level.
        /// </summary>
        public static event Action LevelUp;

        /// <summary>
        /// True when the XP carried into a new level already fills it, so another level-up waits.
        /// </summary>
        public static event Action<bool> DoubleXPLevelUp;

        /// <summary>
        /// The XP bar finished filling; true when that filling levelled the player up.
        /// </summary>
        public static event Action<bool> XPBarFinishedFilling;

        public static void SendXPUpdated(int xp)
        {
            XPUpdated?.Invoke(xp);
        }

        public static void SendLevelUp()
        {
            LevelUp?.Invoke();
        }

        public static void SendDoubleXPLevelUp(bool pending)
        {
            DoubleXPLevelUp?.Invoke(pending);
        }

        public static void SendXPBarFinishedFilling(bool isLevelUp)
        {
            XPBarFinishedFilling?.Invoke(isLevelUp);
        }
    }
}
