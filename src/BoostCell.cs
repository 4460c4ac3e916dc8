using System;
using System.Collections;
using System.Collections.Generic;

public class BoostCell : Core.Utils.BaseBehaviour
{
    public void Configure(BoostScriptable boost, System.Action<BoostScriptable> onActivated) { throw new System.NotImplementedException(); }
    public void TryShow() { throw new System.NotImplementedException(); }
    public BoostScriptable GetBoost() { throw new System.NotImplementedException(); }
}
