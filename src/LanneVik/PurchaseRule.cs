/*
 * Pairs a product code with an integer multiplier and quantity, and is nested as an array inside
 * InventoryItem.
 */
using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    [System.Serializable]
    public class PurchaseRule : ServerObjectDocument
    {
        public string   productCode;                        // SKU code
        public int      multiplier;
        public int      quantity;

        public PurchaseRule()
        {
        }

        /// <summary>
        /// This override does not call base.AddMappings, so it registers only these three keys.
        /// </summary>
        protected override void AddMappings()
        {
            AddMapping<string>( "product_code", () => productCode);
            AddMapping<int>( "multiplier",      () => multiplier);
            AddMapping<int>( "quantity",        () => quantity);
        }
    }
}
