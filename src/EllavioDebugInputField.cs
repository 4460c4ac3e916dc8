/*
 * Wraps an InputField, applying default text and content type from a DebugInputFieldConfig and
 * passing the final text to the config's callback when editing ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class EllavioDebugInputField : MonoBehaviour
{
    [SerializeField]
    private InputField m_inputField;

    private EllavioDebugMenu.DebugInputFieldConfig m_config;

    public void Config(EllavioDebugMenu.DebugInputFieldConfig settings)
    {
        m_config = settings;

        m_inputField.text = settings.m_defaultText;
        m_inputField.contentType = settings.m_contentType;
        m_inputField.onEndEdit.AddListener(OnEndEdit);
    }

    void OnEndEdit(string value)
    {
        m_config.m_onEndEdit(value);
    }
}
