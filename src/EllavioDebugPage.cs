using System;
using System.Collections;
using System.Collections.Generic;

public class EllavioDebugPage : UnityEngine.MonoBehaviour
{
    protected System.Collections.Generic.List<EllavioDebugMenu.DebugButtonConfig> m_debugButtons;
    public void Config(string title) { throw new System.NotImplementedException(); }
    protected virtual void AddFunctionButtonsToList() { throw new System.NotImplementedException(); }
    protected virtual void AddTextStringsToList() { throw new System.NotImplementedException(); }
}
