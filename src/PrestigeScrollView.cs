/*
 * Keeps the prestige list in step with upgrade state by destroying every cell and building one per
 * configured upgrade whenever upgrades change or one is bought. Both handlers are hooked in Start
 * and unhooked in OnDestroy, so the rebuild is driven entirely by GameEvents.
 */
using System.Collections.Generic;
using Core;
using Core.Utils;
using UnityEngine;

public class PrestigeScrollView : BaseBehaviour
{
    [SerializeField] private List<UpgradeScriptable> m_prestiges = null;
    [SerializeField] private PrestigeCell m_cellPrefab = null;
    [SerializeField] private RectTransform m_content = null;

    private List<PrestigeCell> m_cells = new List<PrestigeCell>();

    protected override void Start()
    {
        base.Start();

        GameEvents.UpdatedUpgrades += UpdatedUpgrades;
        GameEvents.UpgradePurchased += UpgradePurchased;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEvents.UpdatedUpgrades -= UpdatedUpgrades;
        GameEvents.UpgradePurchased -= UpgradePurchased;
    }

    private void UpgradePurchased(UpgradeId type)
    {
        // We just unlocked a new upgrade, so animate the new upgrade in.
        var lvl = MonoSingleton<UpgradesManager>.Instance.GetLevel(type);

        // A level of exactly 1 means the upgrade was just unlocked, so the existing cells are told
        // about it before the rebuild below replaces them.
        if (lvl == 1)
        {
            for (int i = 0; i < m_cells.Count; i++)
            {
                m_cells[i].UpgradePurchased();
            }
        }

        UpdatedUpgrades();
    }

    public void UpdatedUpgrades()
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old cells are still
            // present while the replacements are created in the same pass.
            Destroy(m_cells[i].gameObject);
        }

        m_cells.Clear();

        var cashAmount = MonoSingleton<Kitty>.Instance.GetCashAmount();

        // Clears the attention wiggle on the prestige tab each time the list is rebuilt.
        GameEvents.SendTabWiggleEvent(TabController.TAB_PRESTIGE, false);

        for(int i = 0; i < m_prestiges.Count; i++)
        {
            UpgradeId type = m_prestiges[i].upgradeId;
            int level = MonoSingleton<UpgradesManager>.Instance.GetLevel(type);
            // An unbought upgrade (level 0) passes -1 to the cell instead of a real cost.
            BigInteger cost = level == 0 ? -1 : MonoSingleton<UpgradesManager>.Instance.GetUpgradeCost(type);

            var cell = Instantiate(m_cellPrefab, m_content, false);
            m_cells.Add(cell);
            cell.Configure(type, cost);
        }
    }
}
