/*
 * Empty class used as the control object type that InventoryItemManager holds.
 */
#pragma warning disable 1591

namespace Evrario.Market
{
    public class InventoryItems {}
}
