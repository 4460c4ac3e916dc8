using System;

namespace Core.Events
{
    /// <summary>
    /// UI notifications.
    /// </summary>
    public static class UIEvents
    {
        /// <summary>
        /// The XP reward screen was closed.
        /// </summary>
        public static event Action XPRewardClosed;

        /// <summary>
        /// An inventory item was equipped.
        /// </summary>
        public static event Action<InventoryItemAccessor> ItemEquipped;

        public static void SendXPRewardClosed()
        {
            XPRewardClosed?.Invoke();
        }

        public static void SendItemEquipped(InventoryItemAccessor item)
        {
            ItemEquipped?.Invoke(item);
        }
    }
}
