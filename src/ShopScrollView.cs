/*
 * Builds the shop list once, in Start. Items are sorted, then one cell is created and configured
 * per item. The ad-removal product is skipped unless the subscription manager reports
 * subscriptions enabled.
 */
using System.Collections.Generic;
using Core.Utils;
using Evrario.Market;
using UnityEngine;

public class ShopScrollView : BaseBehaviour
{
    [SerializeField] private List<ShopScriptable> m_shopItems = null;
    [SerializeField] private ShopCell m_cellPrefab = null;
    [SerializeField] private RectTransform m_content = null;

    private List<ShopCell> m_cells = new List<ShopCell>();

    protected override void Start()
    {
        base.Start();

        // List.Sort with no comparer relies on ShopScriptable's own default comparison to decide
        // the cell order.
        m_shopItems.Sort();

        for (int i = 0; i < m_shopItems.Count; i++)
        {
            if (m_shopItems[i].productID == Name.COMP_ADS_REMOVAL && !MonoSingleton<SubscriptionManager>.Instance.GetSubscriptionEnabled())
            {
                continue;
            }

            var cell = Instantiate(m_cellPrefab, m_content, false);
            cell.Configure(m_shopItems[i]);

            m_cells.Add(cell);
        }
    }
}
