/*
 * Debug button component that takes its label, colours and click callback from a
 * DebugButtonConfig, and runs that callback on each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class EllavioDebugButton : MonoBehaviour
{
    [SerializeField]
    private Text m_buttonDesc;
    [SerializeField]
    private Button m_button;
    [SerializeField]
    private Image m_buttonImage;

    private EllavioDebugMenu.DebugButtonConfig m_config;

    public void Config(EllavioDebugMenu.DebugButtonConfig settings)
    {
        m_config = settings;

        // Each call adds another listener, and OnButtonClicked reads the latest m_config, so
        // repeated Config calls make one click run the latest callback once per call.
        m_button.onClick.AddListener(OnButtonClicked);
        m_buttonDesc.text = settings.m_buttonDesc;
        m_buttonImage.color = settings.m_buttonColour;
        m_buttonDesc.color = settings.m_textColour;
    }

    void OnButtonClicked()
    {
        m_config.m_callBack();
    }

    /// <summary>
    /// Changes only the label; the colours and callback stay as configured.
    /// </summary>
    public void SetButtonText(string text)
    {
        m_buttonDesc.text = text;
    }
}
