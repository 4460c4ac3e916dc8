using System;
using System.Collections;
using System.Collections.Generic;

public class InventoryItemAccessor
{
    public string clientID;
    public string category;
    public bool isDefault;
    public string localisationKey;
    public UnityEngine.Sprite displayImage;
}
