using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A page of the debug menu, added to a copy of the page prefab. Config titles the page (its
/// first Text) and gathers the page's buttons and texts from the two hooks subclasses override.
/// </summary>
public class EllavioDebugPage : MonoBehaviour
{
    protected List<EllavioDebugMenu.DebugButtonConfig> m_debugButtons = new List<EllavioDebugMenu.DebugButtonConfig>();
    protected List<EllavioDebugMenu.DebugTextConfig> m_debugTexts = new List<EllavioDebugMenu.DebugTextConfig>();

    public void Config(string title)
    {
        name = title;
        Text titleText = GetComponentInChildren<Text>(true);
        if (titleText != null)
        {
            titleText.text = title;
        }

        m_debugButtons.Clear();
        m_debugTexts.Clear();
        AddFunctionButtonsToList();
        AddTextStringsToList();
    }

    protected virtual void AddFunctionButtonsToList()
    {
    }

    protected virtual void AddTextStringsToList()
    {
    }

    protected void AddText(string text)
    {
        m_debugTexts.Add(new EllavioDebugMenu.DebugTextConfig(text, Color.black, 30, TextAnchor.MiddleCenter));
    }
}
