/*
 * Click handling for an upgrade cell: a button press passes this cell's upgrade id to the
 * controller's upgrade attempt.
 */
using Core.Numerics;
using Core.Serialization;
using Core.Utils;
using Evrario;
using Evrario.Market;
using UnityEngine;
using UnityEngine.UI;

#region UpgradeCell
public partial class UpgradeCell : VariableKittyCell
{
    #region fields
    private BaseUpgrade upgrade;
    protected override void OnButtonClick()
    {
        UpgradeController.Instance.AttemptUpgrade(m_upgradeId);
    }
    #endregion
}
#endregion
