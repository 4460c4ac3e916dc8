using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settings panel's part of the customise screen: each theme cell gets its server item when
/// the panel opens, and every cell is redrawn when one is equipped. The cells ask for a reward
/// video before equipping.
/// </summary>
public class ThemeCellsPanel : MonoBehaviour
{
    public List<InventoryItemCellBase> cells = new List<InventoryItemCellBase>();
    public List<string> clientIDs = new List<string>();

    private void OnEnable()
    {
        Configure(null);
        Core.Events.UIEvents.ItemEquipped += Configure;
    }

    private void OnDisable()
    {
        Core.Events.UIEvents.ItemEquipped -= Configure;
    }

    private void Configure(InventoryItemAccessor equipped)
    {
        for (int i = 0; i < cells.Count; i++)
        {
            cells[i].Config(Evrario.Market.InventoryItemManager.Instance.GetInventoryItemWithClientID(clientIDs[i]), true);
        }
    }
}
