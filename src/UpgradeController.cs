using System;
using System.Collections;
using System.Collections.Generic;

public class UpgradeController : Core.Utils.MonoSingleton<UpgradeController>
{
        protected override void Init() { }
    public void AttemptUpgrade(UpgradeId upgradeId) { throw new System.NotImplementedException(); }
}
