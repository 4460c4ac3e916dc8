using System;
using System.Collections;
using System.Collections.Generic;

public class MoneyEarnedPopup : Core.Utils.PopupBase
{
    public const string PREFAB_NAME = "";
    public void Init(Core.BigInteger amount, System.Action<string, Core.BigInteger, int> onCollected) { throw new System.NotImplementedException(); }
}
