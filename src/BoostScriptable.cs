using System;
using System.Collections;
using System.Collections.Generic;

public class BoostScriptable : UnityEngine.ScriptableObject, System.IComparable<BoostScriptable>
{
    public BoostId boostId;
    public UnityEngine.Sprite boostBarSprite;
    public long GetDuration() { throw new System.NotImplementedException(); }
    public object GetPowerUpSetting() { throw new System.NotImplementedException(); }
    public int CompareTo(BoostScriptable other) { throw new System.NotImplementedException(); }
}
