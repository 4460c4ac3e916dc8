using Core.Utils;

/// <summary>
/// Where an upgrade cell's click goes to buy the upgrade. The purchase itself is the cell's own
/// (UpgradeCell.OnCellTapped: the cash check, the interstitial, then BuyUpgrade), so a click buys
/// once, through this one path.
/// </summary>
public class UpgradeController : MonoSingleton<UpgradeController>
{
    protected override void Init()
    {
    }

    /// <summary>
    /// Buys upgradeId through the cell that was clicked for it.
    /// </summary>
    public void AttemptUpgrade(UpgradeId upgradeId)
    {
        UpgradeCell cell = VariableKittyCell.PressedCell as UpgradeCell;
        if (cell != null)
        {
            cell.OnCellTapped();
        }
    }
}
