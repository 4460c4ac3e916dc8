using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    /// <summary>
    /// Represents an in-game purchase
    /// </summary>
    [System.Serializable]
    public class Purchase : ServerObjectDocument
    {
        /// Public properties

        public string   productCode;                          // Product SKU for the IAP

        public Purchase() : base()
        {
        }

        /// <summary>
        /// Base mappings come first; only the product SKU is added.
        /// </summary>
        protected override void AddMappings()
        {
            base.AddMappings();

            // The only extra data a purchase sends is this product code.
            AddMapping<string>("product_code", () => productCode);
        }
    }
}
