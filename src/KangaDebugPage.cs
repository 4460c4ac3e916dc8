using Core.Utils;
using Evrario;

/// <summary>
/// Debug page of the remote game settings.
/// </summary>
public class KangaDebugPage : EllavioDebugPage
{
    protected override void AddTextStringsToList()
    {
        var settings = MonoSingleton<GameSettingsManager>.Instance.GetGameSettings();
        AddText("AB group: " + (settings != null ? settings.abGroup : "-"));
    }
}
