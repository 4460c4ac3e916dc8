using System;
using System.Collections;
using System.Collections.Generic;

public class UpgradeScriptable : UnityEngine.ScriptableObject
{
    public UpgradeId upgradeId;
    public GroupType type;
    public string nameKey;
}
