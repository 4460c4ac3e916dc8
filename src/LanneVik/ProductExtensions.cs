/*
 * Reads a product's price and what it grants. The cost helpers use only the first entry of costs.
 * The side-effect helpers walk every non-null side effect, either collecting related codes or
 * summing quantities for one code.
 */
using System.Collections.Generic;

namespace LanneVik
{
    public static class ProductExtensions
    {
        public static int GetCost(this Product obj)
        {
            // -1 marks a product with no cost entries, as distinct from a real cost of 0.
            int cost = -1;

            if(obj.costs != null && obj.costs.Length > 0)
            {
                cost = obj.costs[0].value;
            }

            return cost;
        }

        public static string GetCostCurrency(this Product obj)
        {
            string costCode = string.Empty;

            if(obj.costs != null && obj.costs.Length > 0)
            {
                costCode = obj.costs[0].relatedCode;
            }

            return costCode;
        }

        public static List<string> GetInventoryItemCodes(this Product obj)
        {
            // Codes keep side-effect order and duplicates, and a null relatedCode is added as
            // null.
            List<string> inventoryItemCodes = new List<string>();

            if(obj.sideEffects != null)
            {
                for(int i = 0; i < obj.sideEffects.Length; i++)
                {
                    Product.SideEffect sideEffect = obj.sideEffects[i];

                    if(sideEffect != null)
                    {
                        inventoryItemCodes.Add(sideEffect.relatedCode);
                    }
                }
            }

            return inventoryItemCodes;
        }

        public static int GetCurrencyQuantity(this Product obj, string currencyCode)
        {
            int quantity = 0;

            if (obj.sideEffects != null)
            {
                for (int i = 0; i < obj.sideEffects.Length; i++)
                {
                    Product.SideEffect sideEffect = obj.sideEffects[i];

                    // Matching side effects add up, so quantities 50 and 25 for one currency give
                    // 75. No match gives 0.
                    if (sideEffect != null && sideEffect.relatedCode == currencyCode)
                    {
                        quantity += sideEffect.quantity;
                    }
                }
            }

            return quantity;
        }
    }
}
