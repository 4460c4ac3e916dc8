using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Events
{
    public static class UIEvents
    {
        public static event System.Action XPRewardClosed;
        public static void SendItemEquipped(InventoryItemAccessor item) { throw new System.NotImplementedException(); }
    }
}
