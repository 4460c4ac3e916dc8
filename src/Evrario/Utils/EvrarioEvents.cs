using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario.Utils
{
    public static class EvrarioEvents
    {
        public static event System.Action GameSettingsUpdated;
        public static event System.Action InventoryItemsFetched;
        public static event System.Action<LanneVik.Player> NewPlayer;
        public static event System.Action<LanneVik.Player> PlayerSwappedAccount;
        public static void SendBankFetchedEvent() { throw new System.NotImplementedException(); }
        public static void SendInventoryItemsFetchedEvent() { throw new System.NotImplementedException(); }
    }
}
