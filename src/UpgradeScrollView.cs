/*
 * Rebuilds the upgrade list whenever upgrades update or reset: every existing cell is destroyed,
 * then one cell per configured upgrade asset is instantiated under the content transform and given
 * its id.
 */
using Core.Numerics;
using Core.Serialization;
using Core.Utils;
using Evrario;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeScrollView : BaseBehaviour
{
    [SerializeField] private List<UpgradeScriptable> m_upgrades;
    [SerializeField] private UpgradeCell m_cellPrefab;

    [SerializeField] private RectTransform m_content;
    private List<UpgradeCell> m_cells = new List<UpgradeCell>();

    protected override void Awake()
    {
        base.Awake();
        GameEvents.UpdatedUpgrades += UpdatedUpgrades;
        GameEvents.UpgradesReset += UpdatedUpgrades;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.UpdatedUpgrades -= UpdatedUpgrades;
        GameEvents.UpgradesReset -= UpdatedUpgrades;
    }

    public void UpdatedUpgrades()
    {
        // Unity defers Destroy to the end of the frame, so the list is cleared at once to track
        // only the new cells.
        for (int i = 0; i < m_cells.Count; i++)
        {
            Destroy(m_cells[i].gameObject);
        }
        m_cells.Clear();

        // Turns off the upgrades tab wiggle before the list is rebuilt.
        GameEvents.SendTabWiggleEvent(TabController.TAB_UPGRADES, false);
        Core.BigInteger cashAmount = Kitty.Instance.GetCashAmount();
        // Cells appear in the same order as the serialized upgrade list.
        for (int i = 0; i < m_upgrades.Count; i++)
        {
            UpgradeId upgradeId = m_upgrades[i].upgradeId;
            UpgradeCell cell = Instantiate(m_cellPrefab, m_content, false);            
            m_cells.Add(cell);
            cell.Configure(upgradeId);
            cell.transform.SetParent(m_content, false);
        }
    }    
}
