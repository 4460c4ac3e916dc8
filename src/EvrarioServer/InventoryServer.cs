using System;
using System.Collections;
using System.Collections.Generic;

namespace EvrarioServer
{
    public class InventoryServer
    {
        public InventoryServer(EvrarioServer.InventoryServer.IDelegate d) { throw new System.NotImplementedException(); }
        public void GetInventory() { throw new System.NotImplementedException(); }
        public void GetInventoryItems() { throw new System.NotImplementedException(); }
        public interface IDelegate
        {
            void InventorySuccess(Evrario.ResponseObjectHandler responseObjectHandler);
            void InventoryCacheSuccess(Evrario.ResponseObjectHandler responseObjectHandler);
            void FailedInventory();
            void SetInventoryItems(System.Collections.Generic.List<LanneVik.InventoryItem> inventoryItems, System.Collections.Generic.List<LanneVik.InventoryGroup> inventoryGroups, System.Collections.Generic.List<LanneVik.InventoryCategory> inventoryCategories, System.Collections.Generic.List<LanneVik.ItemRarity> itemRarities);
            void FailedInventoryItems();
        }
    }
}
