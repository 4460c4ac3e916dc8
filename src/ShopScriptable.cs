using System;
using System.Collections;
using System.Collections.Generic;

public class ShopScriptable : UnityEngine.ScriptableObject, System.IComparable<ShopScriptable>
{
    public string productID;
    public string nameKey;
    public UnityEngine.Sprite image;
    public int CompareTo(ShopScriptable other) { throw new System.NotImplementedException(); }
}
