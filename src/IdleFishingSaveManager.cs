using Core.Utils;

/// <summary>
/// The game's save manager. When the app goes to the background or comes back it first sends
/// GameEvents.PrePause, so the game stores its latest values (Kitty its cash, BoostScrollView its
/// running boosts) before the data is saved. Going to the background also sends the cloud save.
/// </summary>
public class IdleFishingSaveManager : SaveDataManager
{
    public static new IdleFishingSaveManager Instance
    {
        get { return GetTypedInstance<IdleFishingSaveManager>(); }
    }

    protected override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);
        if (paused)
        {
            EvrarioServer.GameStorageServer.SetGameStorage(GetCloudSaveData());
        }
    }

    protected override void OnPrePause(bool paused)
    {
        base.OnPrePause(paused);
        GameEvents.SendPrePauseEvent(paused);
    }
}
