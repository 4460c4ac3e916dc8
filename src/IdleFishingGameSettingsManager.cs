using Evrario;
using IdleFishingServerObjects;

/// <summary>
/// The game's settings manager: the framework's one, reading the "game_settings" document as
/// IdleFishingGameSettings. Placed in the scene it is also GameSettingsManager.Instance, so one
/// request serves both. The game's parts of the settings (gameplaySettings, ...) are null until
/// the first EvrarioEvents.GameSettingsUpdated, which the game's objects wait for.
/// </summary>
public class IdleFishingGameSettingsManager : GameSettingsManager
{
    public static new IdleFishingGameSettingsManager Instance
    {
        get { return GetTypedInstance<IdleFishingGameSettingsManager>(); }
    }

    public new IdleFishingGameSettings GetGameSettings()
    {
        return (IdleFishingGameSettings)base.GetGameSettings();
    }

    protected override LanneVik.GameSettings ReadGameSettings(ResponseObjectHandler handler)
    {
        return handler == null ? new IdleFishingGameSettings() : handler.GetHitFromIndex<IdleFishingGameSettings>(0);
    }
}
