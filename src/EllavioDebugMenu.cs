/*
 * Debug overlay that keeps a list of pages and cycles through them, showing only the page at the
 * current index. It tints a panel toggle by the game settings' A/B group, listening for settings
 * updates from Awake until OnDestroy. Each page is built by copying the page prefab under the
 * holder and adding a page component with a title. The nested config classes carry the data that
 * the debug button and input field components read.
 */
using Evrario;
using Kanga.Utils;
using UnityEngine;
using UnityEngine.UI;
using Core.Utils;

public class EllavioDebugMenu : MonoBehaviour
{
    [SerializeField]
    protected Canvas m_canvas;
    [SerializeField]
    protected GameObject m_pageHolder;
    [SerializeField]
    protected GameObject m_debugPage;
    [SerializeField]
    protected GameObject m_panel;
    [SerializeField]
    protected Image m_panelToggle;
    [SerializeField]
    protected Text m_panelText;

    /// <summary>
    /// Index into m_pages of the visible page; the Prev and Next handlers keep it in range by
    /// wrapping.
    /// </summary>
    protected int m_currentPage = 0;
    protected System.Collections.Generic.List<EllavioDebugPage> m_pages = new System.Collections.Generic.List<EllavioDebugPage>();

    void Awake()
    {
        // The subscription is removed in OnDestroy, so subclasses overriding OnDestroy must call
        // base to keep the unsubscribe.
        KangaEvents.GameSettingsUpdated += HandleGameSettingsUpdated;
    }

    protected virtual void Start()
    {
        // Base Start destroys the menu as soon as it starts, so a subclass that keeps the menu
        // must override Start without calling base.
        Destroy(gameObject);
    }

    protected virtual void OnDestroy()
    {
        KangaEvents.GameSettingsUpdated -= HandleGameSettingsUpdated;
    }

    protected virtual void HandleGameSettingsUpdated()
    {
        SetToggleColour();
    }

    private void SetToggleColour()
    {
        var settings = GameSettingsManager.Instance.GetGameSettings();
        // Group "A" in any letter case turns the toggle red, and every other group turns it green;
        // the raw group text is shown as the label.
        m_panelToggle.color = settings.abGroup.ToLower() == "a" ? Color.red : Color.green;
        m_panelText.text = settings.abGroup;
    }

    protected virtual void AddProjectPages()
    {
    }

    private void AddCorePages()
    {
        // Pages are appended in this order, so index 0 is Core and paging steps through Core,
        // Kanga, XP System and Ads.
        AddCorePage();
        AddKangaPage();
        AddXPPage();
        AddAdsPage();
    }

    #region "BUTTON_FUNCTIONALITY

    public void PrevPagePressed()
    {
        if (m_currentPage > 0)
        {
            m_currentPage--;
        }
        else
        {
            // Wraps from the first page to the last; with an empty list this sets -1, and
            // SetActivePage then shows no page.
            m_currentPage = m_pages.Count - 1;
        }
        SetActivePage();
    }

    public void NextPagePressed()
    {
        if (m_currentPage < (m_pages.Count - 1))
        {
            m_currentPage++;
        }
        else
        {
            // Wraps from the last page back to the first; with 4 pages, index 3 goes to 0.
            m_currentPage = 0;
        }

        SetActivePage();
    }
    public void ShowHideDebug()
    {
        // The toggle reads activeInHierarchy, so while a parent is inactive this sets the panel
        // active even if its own flag is already true.
        m_panel.SetActive(!m_panel.activeInHierarchy);
    }

    #endregion

    protected void SetActivePage()
    {
        // Every page except the one at m_currentPage is deactivated, so exactly one page is
        // visible while the index is in range.
        for (int i = 0; i < m_pages.Count; i++)
        {
            if (m_currentPage == i)
            {
                m_pages[i].gameObject.SetActive(true);
            }
            else
            {
                m_pages[i].gameObject.SetActive(false);
            }
        }
    }

    private void AddCorePage()
    {
        GameObject go = Instantiate(m_debugPage, m_pageHolder.transform);
        // The prefab copy is turned into a Core page by adding the base page component at runtime;
        // the other page builders differ only in component type and title.
        var debugPage = go.AddComponent<EllavioDebugPage>();
        debugPage.Config("Core");
        m_pages.Add(debugPage);
    }

    private void AddKangaPage()
    {
        GameObject go = Instantiate(m_debugPage, m_pageHolder.transform);
        var debugPage = go.AddComponent<KangaDebugPage>();
        debugPage.Config("Kanga");
        m_pages.Add(debugPage);
    }

    private void AddXPPage()
    {
        GameObject go = Instantiate(m_debugPage, m_pageHolder.transform);
        var debugPage = go.AddComponent<XPDebugPage>();
        debugPage.Config("XP System");
        m_pages.Add(debugPage);
    }

    private void AddAdsPage()
    {
        GameObject go = Instantiate(m_debugPage, m_pageHolder.transform);
        var debugPage = go.AddComponent<AdsDebugPage>();
        debugPage.Config("Ads");
        m_pages.Add(debugPage);
    }

    /// <summary>
    /// Data read by EllavioDebugButton.Config; m_callBack runs on each click of that button.
    /// </summary>
    public class DebugButtonConfig
    {
        public string m_buttonDesc;
        public System.Action m_callBack;
        public Color m_buttonColour;
        public Color m_textColour;

        public DebugButtonConfig(string name, System.Action callback, Color buttonColour, Color textColour)
        {
            m_buttonDesc = name;
            m_callBack = callback;
            m_buttonColour = buttonColour;
            m_textColour = textColour;
        }
    }

    public class DebugTextConfig
    {
        public string m_textString;
        public Color m_colour;
        public int m_fontSize;
        public TextAnchor m_alignment;

        public DebugTextConfig(string text, Color colour, int fontSize, TextAnchor alignment)
        {
            m_textString = text;
            m_colour = colour;
            m_fontSize = fontSize;
            m_alignment = alignment;
        }
    }

    /// <summary>
    /// Data read by EllavioDebugInputField.Config; m_onEndEdit receives the field's text each time
    /// editing ends.
    /// </summary>
    public class DebugInputFieldConfig
    {
        public string m_defaultText;
        public InputField.ContentType m_contentType;
        public System.Action<string> m_onEndEdit;

        public DebugInputFieldConfig(string defaultText, InputField.ContentType contentType, System.Action<string> onEndEdit)
        {
            m_defaultText = defaultText;
            m_contentType = contentType;
            m_onEndEdit = onEndEdit;
        }
    }
}
