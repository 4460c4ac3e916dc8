using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario.Utils
{
    public static class InventoryEvents
    {
        public static void SendInventoryFetchedEvent(bool fromCache) { throw new System.NotImplementedException(); }
    }
}
