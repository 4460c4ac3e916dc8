using System;
using System.Collections;
using System.Collections.Generic;

namespace LanneVik
{
    public static class InventoryExtensions
    {
        public static int GetInventoryItemBalance(this LanneVik.Inventory obj, string itemCode) { throw new System.NotImplementedException(); }
    }
}
