using UnityEngine;

/// <summary>
/// The built-in part of an upgrade (its id, group and name); the server's IdleFishingUpgrade
/// whose clientID is the upgradeId name gives its levels.
/// </summary>
public class UpgradeScriptable : ScriptableObject
{
    public UpgradeId upgradeId;
    public GroupType type;
    public string nameKey;
}
