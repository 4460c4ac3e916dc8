using UnityEngine;

/// <summary>
/// How a themable inventory item is shown and found: its client id, category, whether it is the
/// category's default, its name's text key and its image. Set up in InventoryItemThemeManager.
/// </summary>
[System.Serializable]
public class InventoryItemAccessor
{
    public string clientID;
    public string category;
    public bool isDefault;
    public string localisationKey;
    public Sprite displayImage;
}
