namespace LanneVik
{
    public static class InventoryExtensions
    {
        /// <summary>
        /// The server's quantity of the item, 0 when the inventory does not hold it.
        /// </summary>
        public static int GetInventoryItemBalance(this Inventory obj, string itemCode)
        {
            int balance = 0;

            if (obj.balances != null && itemCode != null)
            {
                obj.balances.TryGetValue(itemCode, out balance);
            }

            return balance;
        }
    }
}
