/*
 * Describes a sale offer for an in-app purchase: the current and higher-priced product codes with
 * their pricing descriptors, display text and an image, the locations it applies to, and its
 * repeat and cooldown settings. Its conditions are nested Trigger objects, each mapping a
 * condition-type string to a long value. The offer maps them as an array after the base document
 * keys and the scalar fields before it.
 */
using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    [System.Serializable]
    public class ProductSpecialOffer : ServerObjectDocument
    { 
        [System.Serializable]
        public class Trigger : ServerObjectBase
        {
            public string conditionType;
            public long value;

            public Trigger()
            {
            }

            /// <summary>
            /// Trigger registers only its two keys and does not call base.AddMappings, in the same
            /// way as GDPRConsentRecord.Element.
            /// </summary>
            protected override void AddMappings()
            {
                AddMapping<string>("condition_type", () => conditionType);
                AddMapping<long>("value", () => value);
            }
        }

        /// Public properties

        public string productCode;                          // Product SKU for the IAP
        public string oldProductCode;                       // Product SKU for the higher price IAP
        public string categoryID;                           // Inventory category this offer relates to
        public string imageURL;                             // Image representing this sale
        public string title;
        public string subtitle;
        public string body;
        public string currentPricingDescriptor;             // pricing descriptor to use for product code
        public string previousPricingDescriptor;            // pricing descriptor to use for old product code
        public string[] locations;
        public Trigger[] triggers;                          // Trigger array
        /// <summary>
        /// Three separate cooldowns follow: a long timer and two int counts named for sessions and
        /// boots. This class does not fix their units.
        /// </summary>
        public int repeatCount;
        public long cooldownTimer;
        public int cooldownSessions;
        public int cooldownBoots;

        public ProductSpecialOffer() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<string>("product_code",      () => productCode);
            AddMapping<string>("old_product_code",  () => oldProductCode);
            AddMapping<string>("category_id",       () => categoryID);
            AddMapping<string>("image_url",         () => imageURL);
            AddMapping<string>("title",             () => title);
            AddMapping<string>("subtitle",          () => subtitle);
            AddMapping<string>("body",              () => body);
            // The descriptors pair with the codes: the current one with product_code and the
            // previous one with old_product_code.
            AddMapping<string>("current_pricing_descriptor",() => currentPricingDescriptor);
            AddMapping<string>("previous_pricing_descriptor", () => previousPricingDescriptor);
            AddMapping<string[]>("locations", () => locations);
            AddMapping<Trigger[]>("triggers",       () => triggers);
            AddMapping<int>("repeat_count",         () => repeatCount);
            AddMapping<long>("cooldown_timer",      () => cooldownTimer);
            AddMapping<int>("cooldown_sessions",    () => cooldownSessions);
            AddMapping<int>("cooldown_boots",       () => cooldownBoots);
        }
    }
}
