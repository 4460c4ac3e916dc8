/*
 * Requests the player's inventory and the four catalogue lists through the shared Server queue,
 * with disk caching, and reports to one delegate. Catalogue parts are stored by index in two
 * arrays, one for cached responses and one for live ones. Once a set is full it is handed on as
 * typed hit lists, and a cached set goes out only while the live set is still incomplete. Each
 * failing request calls its failure method.
 */
using System;
using Core.Utils;
using Evrario;
using LanneVik;

namespace EvrarioServer
{
    /// <summary>
    /// Fetches the player's inventory (GET inventory) and the item catalogue, which is four
    /// lists: items, groups, categories and rarities. The catalogue is handed on once all four
    /// have arrived: first from the cache, if every list was cached, then from the server.
    /// </summary>
    public class InventoryServer
    {
        public interface IDelegate
        {
            void InventorySuccess(ResponseObjectHandler responseObjectHandler);
            void InventoryCacheSuccess(ResponseObjectHandler responseObjectHandler);
            void FailedInventory();
            void SetInventoryItems(System.Collections.Generic.List<InventoryItem> inventoryItems, System.Collections.Generic.List<InventoryGroup> inventoryGroups, System.Collections.Generic.List<InventoryCategory> inventoryCategories, System.Collections.Generic.List<ItemRarity> itemRarities);
            void FailedInventoryItems();
        }

        /// <summary>
        /// The order is fixed: indexes 0 to 3 must match the item, group, category and rarity
        /// arguments built in SetCataloguePart.
        /// </summary>
        static readonly string[] CATALOGUE_ENDPOINTS = { "inventory_items", "inventory_groups", "inventory_categories", "item_rarities" };

        private IDelegate m_delegate;
        /// <summary>
        /// A null entry marks a part not yet received; the cached callbacks fill this array and the
        /// live callbacks fill the next one.
        /// </summary>
        private ResponseObjectHandler[] m_cachedCatalogue;
        private ResponseObjectHandler[] m_liveCatalogue;

        public InventoryServer(IDelegate d)
        {
            m_delegate = d;
        }

        public void GetInventory()
        {
            Request request = new Request() { method = "GET", endpoint = "inventory", cacheToDisk = true };
            MonoSingleton<Server>.Instance.QueueRequest(request, "inventory", error => m_delegate.FailedInventory(), m_delegate.InventorySuccess, m_delegate.InventoryCacheSuccess);
        }

        public void GetInventoryItems()
        {
            // New arrays, so every part of this fetch starts out missing, even if an earlier fetch
            // completed.
            m_cachedCatalogue = new ResponseObjectHandler[CATALOGUE_ENDPOINTS.Length];
            m_liveCatalogue = new ResponseObjectHandler[CATALOGUE_ENDPOINTS.Length];

            for (int i = 0; i < CATALOGUE_ENDPOINTS.Length; i++)
            {
                // A per-iteration copy for the lambdas to capture: the for variable i is one
                // variable shared by all iterations, and by the time a response arrives it would
                // hold 4.
                int part = i;
                Request request = new Request() { method = "GET", endpoint = CATALOGUE_ENDPOINTS[i], cacheToDisk = true };
                MonoSingleton<Server>.Instance.QueueRequest(request, CATALOGUE_ENDPOINTS[i], error => m_delegate.FailedInventoryItems(),
                    handler => SetCataloguePart(m_liveCatalogue, part, handler),
                    handler => SetCataloguePart(m_cachedCatalogue, part, handler));
            }
        }

        private void SetCataloguePart(ResponseObjectHandler[] catalogue, int part, ResponseObjectHandler handler)
        {
            catalogue[part] = handler;

            // For example, cached parts 0 to 3 arrive and then live parts 0 to 3: the fourth
            // cached call delivers the cached set and the fourth live call delivers the live one.
            // If the live set fills first, later cached calls deliver nothing.
            bool complete = Array.IndexOf(catalogue, null) < 0;
            bool liveComplete = Array.IndexOf(m_liveCatalogue, null) < 0;
            if (complete && (catalogue == m_liveCatalogue || !liveComplete))
            {
                m_delegate.SetInventoryItems(catalogue[0].GetHits<InventoryItem>(), catalogue[1].GetHits<InventoryGroup>(), catalogue[2].GetHits<InventoryCategory>(), catalogue[3].GetHits<ItemRarity>());
            }
        }
    }
}
