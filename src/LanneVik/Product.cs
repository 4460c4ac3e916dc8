/*
 * Describes a buyable product as a server document: nested Cost and SideEffect objects carry
 * prices and rewards by related code, while the top-level fields carry the product's identity,
 * display price and shop flags. Each nested class and the product register their own server keys
 * in AddMappings, with each key tied to a field through a getter.
 */
using System;
using Evrario;

namespace LanneVik
{
    /// <summary>
    /// Something the player can buy: what it costs (in a currency) and what it gives (currency or
    /// inventory items, by code).
    /// </summary>
    [Serializable]
    public class Product : ServerObjectDocument
    {
        [Serializable]
        public class Cost : ServerObjectBase
        {
            public int value;
            public string relatedCode;

            protected override void AddMappings()
            {
                AddMapping<int>("value", () => value);
                // related_code names the currency in which value is paid.
                AddMapping<string>("related_code", () => relatedCode);
            }
        }

        [Serializable]
        public class SideEffect : ServerObjectBase
        {
            /// <summary>
            /// Code of the granted currency or inventory item; quantity is how many of it are
            /// given.
            /// </summary>
            public string relatedCode;
            public int quantity;

            protected override void AddMappings()
            {
                AddMapping<string>("related_code", () => relatedCode);
                AddMapping<int>("quantity", () => quantity);
            }
        }

        /// Public properties

        public string code;                                 // Product code (purchase rules name it)
        public string name;
        public Cost[] costs;
        public SideEffect[] sideEffects;
        public string localizedPrice;
        /// <summary>
        /// decimal keeps the price exact, with no binary floating-point rounding.
        /// </summary>
        public decimal price;
        public bool showInShop;
        public bool consumable;

        public Product() : base()
        {
        }

        protected override void AddMappings()
        {
            // The inherited document keys are registered before the product's own.
            base.AddMappings();

            AddMapping<string>("code",              () => code);
            AddMapping<string>("name",              () => name);
            AddMapping<Cost[]>("costs",             () => costs);
            AddMapping<SideEffect[]>("side_effects", () => sideEffects);
            AddMapping<string>("localized_price",   () => localizedPrice);
            AddMapping<decimal>("price",            () => price);
            AddMapping<bool>("show_in_shop",        () => showInShop);
            AddMapping<bool>("consumable",          () => consumable);
        }
    }
}
