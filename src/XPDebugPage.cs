using Core.Utils;
using Core.XP;
using UnityEngine;

/// <summary>
/// Debug page of the XP system: level and XP, and a button to fill the XP up to the level cap.
/// </summary>
public class XPDebugPage : EllavioDebugPage
{
    protected override void AddFunctionButtonsToList()
    {
        m_debugButtons.Add(new EllavioDebugMenu.DebugButtonConfig("SetXPToLevelCap", SetXPToLevelCap, Color.yellow, Color.black));
    }

    protected override void AddTextStringsToList()
    {
        XPManager xp = MonoSingleton<XPManager>.Instance;
        AddText("Level: " + xp.GetLevel());
        AddText("XP: " + xp.GetXP() + " / " + xp.GetNextLevelXPForLevel());
    }

    public void SetXPToLevelCap()
    {
        MonoSingleton<XPManager>.Instance.SetXPToLevelCap();
    }
}
