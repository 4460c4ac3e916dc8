using System;

namespace Evrario.Utils
{
    /// <summary>
    /// Static events of the Evrario client. Listeners stay subscribed until they remove themselves,
    /// and each Send call is a no-op without listeners.
    /// </summary>
    public static class EvrarioEvents
    {
        /// <summary>
        /// Raised by the settings manager when the server's game settings arrive.
        /// </summary>
        public static event Action GameSettingsUpdated;
        public static void SendGameSettingsUpdatedEvent()
        {
            GameSettingsUpdated?.Invoke();
        }

        /// <summary>
        /// Raised when the inventory catalogue is rebuilt and when the store's prices arrive.
        /// </summary>
        public static event Action InventoryItemsFetched;
        public static void SendInventoryItemsFetchedEvent()
        {
            InventoryItemsFetched?.Invoke();
        }

        /// <summary>
        /// Raised on a live (not cached) bank response.
        /// </summary>
        public static event Action BankFetched;
        public static void SendBankFetchedEvent()
        {
            BankFetched?.Invoke();
        }

        /// <summary>
        /// Raised when the server has created a player for this device.
        /// </summary>
        public static event Action<LanneVik.Player> NewPlayer;
        public static void SendNewPlayerEvent(LanneVik.Player player)
        {
            NewPlayer?.Invoke(player);
        }

        /// <summary>
        /// Raised when this device signs in to another, existing player.
        /// </summary>
        public static event Action<LanneVik.Player> PlayerSwappedAccount;
        public static void SendPlayerSwappedAccountEvent(LanneVik.Player player)
        {
            PlayerSwappedAccount?.Invoke(player);
        }
    }
}
