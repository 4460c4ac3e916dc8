/*
 * Base for components that react to upgrades; both purchase and initialisation events route to one
 * virtual handler, subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;
using Core.Utils;

public class BaseUpgrade : BaseBehaviour
{
    protected override void Awake()
    {
        base.Awake();
        GameEvents.UpgradePurchased += HandleUpgradePurchased;
        GameEvents.UpgradeInitialised += HandleUpgradePurchased;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.UpgradePurchased -= HandleUpgradePurchased;
        GameEvents.UpgradeInitialised -= HandleUpgradePurchased;
    }
    /// <summary>
    /// Empty by default; subclasses override it to apply an upgrade's effect.
    /// </summary>
    protected virtual void HandleUpgradePurchased(UpgradeId type)
    {
    }
}
