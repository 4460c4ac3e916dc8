/*
 * Keeps the item catalogue and the player's inventory, and answers ownership and quantity
 * questions for the shop. Init creates an InventoryServer with this object as delegate and
 * requests both the catalogue and the inventory. SetInventoryItems rebuilds the catalogue lookup
 * tables, and the inventory callbacks store the response handler that ownership queries read. An
 * item counts as owned when any one of three sources says so: the server balance, a pending
 * mutation from MutationHistoryManager, or a client-side record of a non-consumable purchase.
 * New-player and account-swap events clear those client-side records and refetch both.
 */
#pragma warning disable 1591
using Core.Utils;
using Evrario.Utils;
using EvrarioServer;
using LanneVik;
using System.Collections.Generic;
using Core.Events;

namespace Evrario.Market
{
    public class InventoryItemManager : MonoSingleton<InventoryItemManager>, InventoryServer.IDelegate
    {
        InventoryServer m_inventoryServer;

        /// <summary>
        /// Catalogue items in server order with nulls removed. The list is null until
        /// SetInventoryItems runs, and the filter methods then return empty results.
        /// </summary>
        List<LanneVik.InventoryItem> m_inventoryItems;
        /// <summary>
        /// The same items keyed by code, used by GetInventoryItem.
        /// </summary>
        Dictionary<string, LanneVik.InventoryItem> m_inventoryItemsByCode;
        /// <summary>
        /// Groups are keyed by objectID and categories by code. Both are rebuilt together with the
        /// item list.
        /// </summary>
        Dictionary<string, LanneVik.InventoryGroup> m_inventoryGroups;
        Dictionary<string, LanneVik.InventoryCategory> m_inventoryCategories;
        List<LanneVik.ItemRarity> m_itemRarities;
        InventoryItems m_inventoryItemControl;
        /// <summary>
        /// Codes of items granted by non-consumable purchases on the client only. They count as
        /// owned even when the server balance is zero, and the set is cleared when the player
        /// changes.
        /// </summary>
        HashSet<string> m_clientNonConsumablePurchases = new HashSet<string>();
        /// <summary>
        /// Last inventory response, from cache or from the server; null until one of the inventory
        /// callbacks runs.
        /// </summary>
        ResponseObjectHandler m_responseObjectHandler;

        #region Initialize

        const int INVENTORY_REQUEST_CACHE_TIME = 9 * 60 * 1000; // 9 minutes
        protected override void Init()
        {
            m_inventoryServer = new InventoryServer(this);
            m_inventoryServer.GetInventoryItems();
            m_inventoryServer.GetInventory();

            EvrarioEvents.NewPlayer += HandleNewPlayer;
            EvrarioEvents.PlayerSwappedAccount += HandleSwappedAccount;
        }

        public void SetInventoryItemControlOverride(InventoryItems items)
        {
            // A null argument is ignored, so the previous control object stays in place.
            if (items != null)
            {
                m_inventoryItemControl = items;
            }
        }

        public InventoryItems GetInventoryItemControl()
        {
            return m_inventoryItemControl;
        }

        public bool HasInventory()
        {
            // True once any inventory response, cached or live, has been received.
            return m_responseObjectHandler != null;
        }

        void HandleNewPlayer(LanneVik.Player player)
        {
            // Client-side grants belong to the previous player, so they are dropped before the new
            // player's data is requested.
            m_clientNonConsumablePurchases.Clear();
            m_inventoryServer.GetInventoryItems();
            m_inventoryServer.GetInventory();
        }

        void HandleSwappedAccount(LanneVik.Player player)
        {
            m_clientNonConsumablePurchases.Clear();
            m_inventoryServer.GetInventoryItems();
            m_inventoryServer.GetInventory();
        }

        LanneVik.Inventory GetInventoryObjectFromCache()
        {
            LanneVik.Inventory inventory = null;
            if (m_responseObjectHandler != null)
            {
                // The first hit of the response is preferred, with the helper object as the
                // fallback when there is no Inventory hit at index 0.
                inventory = m_responseObjectHandler.GetHitFromIndex<LanneVik.Inventory>(0);
                if (inventory == null)
                {
                    inventory = m_responseObjectHandler.GetHelperObject<LanneVik.Inventory>();
                }
            }

            return inventory;
        }
        #endregion

        ///
        /// Is product already purchased.
        /// 
        public bool HasPurchasedProduct(LanneVik.Product product)
        {
            if (product != null)
            {
                var skus = product.GetInventoryItemCodes();

                LanneVik.Inventory inventory = GetInventoryObjectFromCache();

                // A null product, or one with no inventory codes, is never reported as purchased.
                if (skus != null && skus.Count > 0)
                {
                    foreach (string sku in skus)
                    {
                        // Every code must be owned for a true result. For codes A and B: if A has
                        // server balance 1, but B has zero server balance, no pending mutation and
                        // no client record, the method returns false.
                        if (inventory == null || inventory.GetInventoryItemBalance(sku) == 0)
                        {
                            // Look for pending (hold-on) mutations, if this item was purchased (included in pending [server not accepted or refused mutation] mutations), count owning item.
                            // So player can play with unlocked item/items until we recieve response of innventory request from server.
                            if(MonoSingleton<MutationHistoryManager>.Instance.GetInventoryItemBalance(sku) == 0 && !m_clientNonConsumablePurchases.Contains(sku))
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        ///
        /// Checks whether a player has inventory item or not.
        /// 
        public bool GetPlayerOwnsInventoryItem(LanneVik.InventoryItem invItem)
        {
            if (invItem != null)
            {
                LanneVik.Inventory inventory = GetInventoryObjectFromCache();
                // Same three-way test as HasPurchasedProduct, for a single item. Any nonzero
                // server balance is enough; otherwise a pending mutation or a client-side record
                // is needed.
                if (inventory == null || inventory.GetInventoryItemBalance(invItem.code) == 0)
                {
                    // Look for pending (hold-on) mutations, if this item was purchased (included in pending [server not accepted or refused mutation] mutations), count owning item.
                    // So player can play with unlocked item/items until we recieve response of innventory request from server.
                    if(MonoSingleton<MutationHistoryManager>.Instance.GetInventoryItemBalance(invItem.code) == 0 && !m_clientNonConsumablePurchases.Contains(invItem.code))
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        ///
        /// Get inventory items by category code.
        /// 
        public List<LanneVik.InventoryItem> GetInventoryItemsByCategory(string categoryCode)
        {
            List<LanneVik.InventoryItem> filteredInventoryList = new List<LanneVik.InventoryItem>();

            // An unknown category code yields an empty list, not null.
            if (m_inventoryItems != null && m_inventoryCategories.ContainsKey(categoryCode))
            {
                LanneVik.InventoryCategory category = m_inventoryCategories[categoryCode];
                foreach (LanneVik.InventoryItem invItem in m_inventoryItems)
                {
                    if (invItem.categoryID == category.objectID)
                    {
                        filteredInventoryList.Add(invItem);
                    }
                }
            }

            return filteredInventoryList;
        }

        public List<LanneVik.InventoryItem> GetInventoryItemsByRarity(string rarity)
        {
            List<LanneVik.InventoryItem> filteredInventoryList = new List<LanneVik.InventoryItem>();

            if (m_inventoryItems != null)
            {
                LanneVik.ItemRarity filterRarity = null;
                // If several rarities share the code, the last one in the list is used. No match
                // leaves the result empty.
                foreach (LanneVik.ItemRarity itemRarity in m_itemRarities)
                {
                    if (itemRarity.code == rarity)
                    {
                        filterRarity = itemRarity;
                    }
                }

                foreach (LanneVik.InventoryItem invItem in m_inventoryItems)
                {
                    if (filterRarity != null && invItem.itemRarityID == filterRarity.objectID)
                    {
                        filteredInventoryList.Add(invItem);
                    }
                }
            }

            return filteredInventoryList;
        }

        #region Inventory Group and Category

        public string GetCategoryCode(string categoryID)
        {
            string categoryCode = string.Empty;

            // Categories are keyed by code, so finding a code from an ID needs a full scan. The
            // last matching category wins, and an unknown ID returns an empty string.
            foreach (var keyValuePair in m_inventoryCategories)
            {
                LanneVik.InventoryCategory invCategory = keyValuePair.Value;
                if (invCategory.objectID == categoryID) { categoryCode = invCategory.code; }
            }

            return categoryCode;
        }

        public LanneVik.InventoryItem GetInventoryItemWithClientID(string clientID)
        {
            if (m_inventoryItems != null)
            {
                // Returns the first item whose clientID matches, or null.
                foreach (LanneVik.InventoryItem invItem in m_inventoryItems)
                {
                    if (invItem.clientID == clientID)
                    {
                        return invItem;
                    }
                }
            }

            return null;
        }

        public int GetPlayerInventoryQuantityOfInventoryItem(LanneVik.InventoryItem invItem)
        {
            int balance = 0;

            LanneVik.Inventory inventory = GetInventoryObjectFromCache();
            // invItem must not be null, because its code is read. A missing inventory or missing
            // key counts as zero.
            if (inventory != null && inventory.balances.ContainsKey(invItem.code))
            {
                balance = inventory.balances[invItem.code];
            }

            int inventoryMutation = MonoSingleton<MutationHistoryManager>.Instance.GetInventoryMutation(invItem.code);
            // The sum is not clamped. A server balance of 2 with a pending -3 returns -1; with a
            // pending +1 it returns 3.
            balance += inventoryMutation;

            return balance;
        }

        public LanneVik.Product GetProductFromInventoryItem(LanneVik.InventoryItem invItem, bool showInShop)
        {
            // Purchase rules are tried in order. The first product that exists and whose
            // showInShop equals the requested flag is returned, otherwise null.
            foreach (LanneVik.PurchaseRule rule in invItem.purchaseRules)
            {
                LanneVik.Product productToBuy = MonoSingleton<ProductManager>.Instance.GetProductFromProductCode(rule.productCode);
                if (productToBuy != null && productToBuy.showInShop == showInShop)
                {
                    return productToBuy;
                }
            }

            return null;
        }

        public LanneVik.InventoryItem GetInventoryItem(string code)
        {
            if (m_inventoryItemsByCode != null && m_inventoryItemsByCode.ContainsKey(code))
            {
                return m_inventoryItemsByCode[code];
            }

            return null;
        }

        #endregion

        #region Inventory Items

        public LanneVik.ItemRarity GetInventoryItemRarietyWithClientID(string clientID)
        {
            if (m_inventoryItems != null)
            {
                foreach (LanneVik.InventoryItem invItem in m_inventoryItems)
                {
                    if (invItem.clientID == clientID)
                    {
                        // Finds an item with the client ID, then the rarity whose objectID equals
                        // its itemRarityID. If that item has no matching rarity, later items with
                        // the same client ID are still checked.
                        foreach (LanneVik.ItemRarity rarty in m_itemRarities)
                        {
                            if (invItem.itemRarityID == rarty.objectID)
                            {
                                return rarty;
                            }
                        }
                    }
                }
            }

            return null;
        }

        public LanneVik.InventoryGroup GetInventoryItemGroupWithGroupID(string groupID)
        {
            // Groups are keyed by objectID, so this scan finds the same entry a direct key lookup
            // would.
            foreach (var keyValuePair in m_inventoryGroups)
            {
                if (groupID == keyValuePair.Key)
                {
                    return keyValuePair.Value;
                }
            }
            return null;
        }

        public List<LanneVik.InventoryItem> GetInventoryItems()
        {
            // Returns the stored list itself, so changes made by the caller affect this manager's
            // catalogue.
            return m_inventoryItems;
        }


        #endregion

        public void PurchaseInventoryItemsFromProduct(LanneVik.Product product)
        {
            if (product.sideEffects != null)
            {
                for (int i = 0; i < product.sideEffects.Length; ++i)
                {
                    var sideEffect = product.sideEffects[i];
                    if (sideEffect != null)
                    {
                        // Each non-null side effect becomes an inventory transaction of its
                        // quantity on its related code. Consumable and non-consumable products are
                        // treated alike here.
                        MonoSingleton<MutationHistoryManager>.Instance.DoInventoryTransaction(sideEffect.relatedCode, sideEffect.quantity);
                    }
                }
            }
        }

        //
        // Client Non Consumable Purchase Addition/Removal.
        // -> Client side only management for non consumable products.
        public void AddProductSideEffectsToPlayerInventory(LanneVik.Product product)
        {
            // Only non-consumable products are recorded, and each related code is stored once, so
            // repeated calls leave a single entry per code.
            if(product != null && product.sideEffects != null && !product.consumable)
            {
                for(int i = 0; i < product.sideEffects.Length; ++i)
                {
                    var sideEffect = product.sideEffects[i];
                    if(sideEffect != null && !m_clientNonConsumablePurchases.Contains(sideEffect.relatedCode))
                    {
                        m_clientNonConsumablePurchases.Add(sideEffect.relatedCode);
                    }
                }
            }
        }

        public void RemoveProductSideEffectsFromPlayerInventory(LanneVik.Product product)
        {
            // Removal follows the same rule as addition, so a consumable product never removes
            // anything from the client-side set.
            if(product != null && product.sideEffects != null && !product.consumable)
            {
                for(int i = 0; i < product.sideEffects.Length; ++i)
                {
                    var sideEffect = product.sideEffects[i];
                    if(sideEffect != null && m_clientNonConsumablePurchases.Contains(sideEffect.relatedCode))
                    {
                        m_clientNonConsumablePurchases.Remove(sideEffect.relatedCode);
                    }
                }
            }
        }

        //
        // Inventory Delegates.
        //

        #region Inventory Delegates

        public void InventorySuccess(ResponseObjectHandler responseObjectHandler)
        {
            m_responseObjectHandler = responseObjectHandler;
            // The event flag tells listeners whether the data came from cache (true) or from the
            // server (false).
            InventoryEvents.SendInventoryFetchedEvent(false);
        }

        public void InventoryCacheSuccess(ResponseObjectHandler responseObjectHandler)
        {
            m_responseObjectHandler = responseObjectHandler;
            InventoryEvents.SendInventoryFetchedEvent(true);
        }

        public void FailedInventory()
        {
            
        }

        public void SetInventoryItems(List<LanneVik.InventoryItem> inventoryitems, List<LanneVik.InventoryGroup> inventoryGroups, List<LanneVik.InventoryCategory> inventoryCategories, List<LanneVik.ItemRarity> itemRarities)
        {
            // All lookup tables are replaced, not merged, so items absent from the new lists
            // disappear. Null entries in any list are skipped.
            m_inventoryItems = new List<LanneVik.InventoryItem>();
            m_inventoryItemsByCode = new Dictionary<string, LanneVik.InventoryItem>();
            for (int i = 0; i < inventoryitems.Count; ++i)
            {
                LanneVik.InventoryItem invItem = inventoryitems[i];
                if (invItem != null)
                {
                    m_inventoryItems.Add(invItem);
                    // Dictionary.Add throws on a repeated key, so item codes, group IDs and
                    // category codes must each be unique within their lists.
                    m_inventoryItemsByCode.Add(invItem.code, invItem);
                }
            }

            m_inventoryGroups = new Dictionary<string, LanneVik.InventoryGroup>();
            for (int i = 0; i < inventoryGroups.Count; ++i)
            {
                LanneVik.InventoryGroup invItemGroup = inventoryGroups[i];
                if (invItemGroup != null)
                {
                    m_inventoryGroups.Add(invItemGroup.objectID, invItemGroup);
                }
            }

            m_inventoryCategories = new Dictionary<string, LanneVik.InventoryCategory>();
            for (int i = 0; i < inventoryCategories.Count; ++i)
            {
                LanneVik.InventoryCategory invItemCategory = inventoryCategories[i];
                if (invItemCategory != null)
                {
                    m_inventoryCategories.Add(invItemCategory.code, invItemCategory);
                }
            }

            // The rarity list is kept by reference, not copied.
            m_itemRarities = itemRarities;

            // Sent only after every table is built, so listeners can query any lookup.
            EvrarioEvents.SendInventoryItemsFetchedEvent();
        }

        public void FailedInventoryItems()
        {

        }
        #endregion
    }
}
