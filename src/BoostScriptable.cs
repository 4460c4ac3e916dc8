using IdleFishingServerObjects;
using UnityEngine;

/// <summary>
/// A boost of the boosts list. Its duration and settings come from the remote game settings, by
/// boostId; lists of boosts sort in boostId order.
/// </summary>
public class BoostScriptable : ScriptableObject, System.IComparable<BoostScriptable>
{
    public BoostId boostId;
    public Sprite boostBarSprite;

    /// <summary>
    /// How long the boost runs, in milliseconds (0 for a one-off boost).
    /// </summary>
    public long GetDuration()
    {
        return GetPowerUpSetting().duration;
    }

    /// <summary>
    /// This boost's entry of the boost settings; the boost casts it to its own settings class.
    /// </summary>
    public IdleFishingGameSettings.BoostSettings.PowerUpSettings GetPowerUpSetting()
    {
        IdleFishingGameSettings.BoostSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings().gameplaySettings.boostSettings;
        switch (boostId)
        {
            case BoostId.AUTOTAP:
                return settings.autoTap;
            case BoostId.DOUBLE_SPEED:
                return settings.doubleSpeed;
            case BoostId.DOUBLE_VALUE:
                return settings.doubleValue;
            case BoostId.GRENADE:
                return settings.grenade;
            case BoostId.TRAWLER:
                return settings.trawler;
            default:
                return settings.nuke;
        }
    }

    public int CompareTo(BoostScriptable other)
    {
        return boostId.CompareTo(other.boostId);
    }
}
