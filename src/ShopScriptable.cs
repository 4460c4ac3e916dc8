using UnityEngine;

/// <summary>
/// An item of the shop list: the store product it sells and how its cell shows it. Lists of shop
/// items sort by order.
/// </summary>
public class ShopScriptable : ScriptableObject, System.IComparable<ShopScriptable>
{
    public string productID;
    public string nameKey;
    public Sprite image;
    /// <summary>
    /// Place in the shop, lowest first.
    /// </summary>
    public int order;

    public int CompareTo(ShopScriptable other)
    {
        return order.CompareTo(other.order);
    }
}
