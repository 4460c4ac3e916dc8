/// <summary>
/// Holds one upgrade's scriptable asset data next to its
/// IdleFishingServerObjects.IdleFishingUpgrade server record as public fields.
/// </summary>
public struct UpgradeData
{
    public UpgradeScriptable scriptableData;
    public IdleFishingServerObjects.IdleFishingUpgrade serverData;
}
