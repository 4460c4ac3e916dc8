using System;

namespace Evrario.Utils
{
    public static class InventoryEvents
    {
        /// <summary>
        /// Raised with true for a cached inventory response and false for a live one.
        /// </summary>
        public static event Action<bool> InventoryFetched;
        public static void SendInventoryFetchedEvent(bool fromCache)
        {
            InventoryFetched?.Invoke(fromCache);
        }
    }
}
