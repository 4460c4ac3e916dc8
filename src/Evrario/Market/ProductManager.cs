using System;
using System.Collections.Generic;

using Core.Events;
using Core.Utils;
using Evrario.Utils;
using AppStore = UnityEngine.Purchasing.AppStore;
using StoreProductType = UnityEngine.Purchasing.ProductType;
using PurchaseFailureReason = UnityEngine.Purchasing.PurchaseFailureReason;

namespace Evrario.Market
{
    /// <summary>
    /// The server's product catalogue with the app store's localized prices. Purchases go through
    /// the store; a granted one becomes pending inventory mutations, so the product counts as owned
    /// before the server confirms it. A product id here is the product's code, its store SKU.
    /// </summary>
    public class ProductManager : MonoSingleton<ProductManager>
    {
        public enum PurchaseResult
        {
            SUCCESS,
            FAILED,
            CANCELLED,
            UNAVAILABLE,
        }

        Dictionary<string, LanneVik.Product> m_products = new Dictionary<string, LanneVik.Product>();

        #region Initialize

        protected override void Init()
        {
            // The catalogue needs no player, so it is asked for even before one exists.
            var request = new Request()
            {
                method = "GET",
                endpoint = "products",
                cacheToDisk = true,
                onlyUseCache = false
            };

            MonoSingleton<Server>.Instance.QueueRequest(request, string.Empty, HandleProductsFailed, HandleProductsReceived, HandleProductsReceived);

            // Ownership comes with the player's inventory, so its arrival is sent on as a products fetch.
            InventoryEvents.InventoryFetched += HandleInventoryFetched;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            InventoryEvents.InventoryFetched -= HandleInventoryFetched;
        }

        void HandleInventoryFetched(bool fromCache)
        {
            MarketEvents.SendProductsFetchedEvent();
        }

        void HandleProductsReceived(ResponseObjectHandler responseObjectHandler)
        {
            m_products.Clear();
            foreach (string objectId in responseObjectHandler.GetOrder())
            {
                LanneVik.Product product = responseObjectHandler.GetHit<LanneVik.Product>(objectId);
                if (product != null)
                {
                    // The store's localized price replaces the server's placeholder.
                    product.localizedPrice = AppStore.Register(product.code, GetStoreType(product), product.price).localizedPriceString;
                    m_products[product.code] = product;
                }
            }

            MarketEvents.SendProductsFetchedEvent();
            // The piggy bank popup refreshes its price on this event.
            EvrarioEvents.SendInventoryItemsFetchedEvent();
        }

        void HandleProductsFailed(System.Collections.Hashtable error)
        {
        }

        static StoreProductType GetStoreType(LanneVik.Product product)
        {
            if (product.code == Name.SUBSCRIPTION)
            {
                return StoreProductType.Subscription;
            }
            return product.consumable ? StoreProductType.Consumable : StoreProductType.NonConsumable;
        }

        #endregion

        #region Products

        public LanneVik.Product GetProduct(string productId)
        {
            LanneVik.Product product;
            if (productId != null && m_products.TryGetValue(productId, out product))
            {
                return product;
            }
            return null;
        }

        public LanneVik.Product GetProductFromProductCode(string productCode)
        {
            return GetProduct(productCode);
        }

        public bool HasPurchasedProduct(string productId)
        {
            return MonoSingleton<InventoryItemManager>.Instance.HasPurchasedProduct(GetProduct(productId));
        }

        public bool HasPurchasedNoAds()
        {
            return HasPurchasedProduct(Name.NO_ADS);
        }

        public bool HasPurchasedSubscription()
        {
            return HasPurchasedProduct(Name.SUBSCRIPTION);
        }

        #endregion

        #region Purchases

        public void BuyProduct(string productId, Action<LanneVik.Product, PurchaseResult> callback)
        {
            BuyProduct(GetProduct(productId), callback);
        }

        public void BuyNoAds(Action<LanneVik.Product, PurchaseResult> callback)
        {
            BuyProduct(Name.NO_ADS, callback);
        }

        /// <summary>
        /// The callback gets SUCCESS only when the store granted the purchase; a granted purchase is
        /// recorded with the attribution service.
        /// </summary>
        public void BuyProduct(LanneVik.Product product, Action<LanneVik.Product, PurchaseResult> callback)
        {
            if (product == null)
            {
                callback?.Invoke(null, PurchaseResult.UNAVAILABLE);
                return;
            }

            AppStore.Purchase(product.code,
                storeProduct =>
                {
                    GrantProduct(product);
                    MonoSingleton<Core.Analytics.TenjinSetup>.Instance.ProductPurchased(product.price, storeProduct.isoCurrencyCode, product.code);
                    MarketEvents.SendProductsFetchedEvent();
                    callback?.Invoke(product, PurchaseResult.SUCCESS);
                },
                (storeProduct, reason) => callback?.Invoke(product, GetResult(reason)));
        }

        /// <summary>
        /// Grants again every product the store says the player owns and has not been granted yet.
        /// </summary>
        public void RestorePurchases()
        {
            AppStore.RestoreTransactions(
                storeProduct =>
                {
                    LanneVik.Product product = GetProduct(storeProduct.id);
                    if (product != null && !MonoSingleton<InventoryItemManager>.Instance.HasPurchasedProduct(product))
                    {
                        GrantProduct(product);
                    }
                },
                success => MarketEvents.SendProductsFetchedEvent());
        }

        void GrantProduct(LanneVik.Product product)
        {
            InventoryItemManager inventoryItemManager = MonoSingleton<InventoryItemManager>.Instance;
            inventoryItemManager.PurchaseInventoryItemsFromProduct(product);
            inventoryItemManager.AddProductSideEffectsToPlayerInventory(product);
        }

        static PurchaseResult GetResult(PurchaseFailureReason reason)
        {
            switch (reason)
            {
                case PurchaseFailureReason.UserCancelled: return PurchaseResult.CANCELLED;
                case PurchaseFailureReason.PurchasingUnavailable:
                case PurchaseFailureReason.ProductUnavailable: return PurchaseResult.UNAVAILABLE;
                default: return PurchaseResult.FAILED;
            }
        }

        #endregion
    }
}
