// Stand-in for UnityEngine.Purchasing, the app store's billing (Unity IAP): a catalogue with localized prices, purchases that answer unpaid unless a test approves them, and restore.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseFailureReason { PurchasingUnavailable, UserCancelled, PaymentDeclined, ProductUnavailable, Unknown }

    /// <summary>
    /// A product as the store knows it (Unity IAP's Product; renamed so it never clashes with the
    /// game's LanneVik.Product).
    /// </summary>
    public class StoreProduct
    {
        public string id;
        public ProductType type;
        public string localizedPriceString;
        public string isoCurrencyCode = "USD";
        public string transactionID;
    }

    /// <summary>
    /// The store. It never takes payment: every purchase answers PaymentDeclined unless a test has
    /// set ApprovePurchases. Answers come at once, on the caller's thread.
    /// </summary>
    public static class AppStore
    {
        /// <summary>
        /// Setting: the price string the store shows per product id. A registered product missing
        /// here shows its registered price in dollars ("$0.99").
        /// </summary>
        public static readonly Dictionary<string, string> LocalizedPrices = new Dictionary<string, string>();

        /// <summary>
        /// Test switch, false by default: purchases answer unpaid. Only a test's own call may set it.
        /// </summary>
        public static bool ApprovePurchases { get; set; }

        static readonly Dictionary<string, StoreProduct> s_products = new Dictionary<string, StoreProduct>();
        static readonly HashSet<string> s_owned = new HashSet<string>();
        static int s_transactions;

        /// <summary>
        /// Adds a product to the catalogue (or updates it) and returns it with its localized price.
        /// </summary>
        public static StoreProduct Register(string id, ProductType type, decimal price)
        {
            string localized;
            if (!LocalizedPrices.TryGetValue(id, out localized))
            {
                localized = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
            }
            StoreProduct product = new StoreProduct { id = id, type = type, localizedPriceString = localized };
            s_products[id] = product;
            return product;
        }

        public static StoreProduct GetProduct(string id)
        {
            StoreProduct product;
            return s_products.TryGetValue(id, out product) ? product : null;
        }

        public static void Purchase(string id, Action<StoreProduct> onPurchased, Action<StoreProduct, PurchaseFailureReason> onFailed)
        {
            StoreProduct product = GetProduct(id);
            if (product == null)
            {
                onFailed(null, PurchaseFailureReason.ProductUnavailable);
            }
            else if (!ApprovePurchases)
            {
                onFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
            else
            {
                product.transactionID = "transaction_" + (++s_transactions);
                if (product.type != ProductType.Consumable)
                {
                    s_owned.Add(id);
                }
                onPurchased(product);
            }
        }

        /// <summary>
        /// Hands every owned non-consumable and subscription back through onRestored, then reports
        /// success through onFinished.
        /// </summary>
        public static void RestoreTransactions(Action<StoreProduct> onRestored, Action<bool> onFinished)
        {
            foreach (string id in s_owned)
            {
                StoreProduct product = GetProduct(id);
                if (product != null)
                {
                    onRestored(product);
                }
            }
            onFinished(true);
        }

        /// <summary>
        /// Forgets the catalogue, the purchases, the price setting and the approval.
        /// </summary>
        public static void Reset()
        {
            s_products.Clear();
            s_owned.Clear();
            LocalizedPrices.Clear();
            ApprovePurchases = false;
        }
    }
}
