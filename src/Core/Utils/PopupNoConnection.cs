using Core.Localisation;
using UnityEngine;
using UnityEngine.UI;

namespace Core.Utils
{
    /// <summary>
    /// Tells the player there is no connection (the prefab's text, "PopupNoConnection.NoConnection"
    /// in the text table); Init replaces the message with the text of another key.
    /// </summary>
    public class PopupNoConnection : PopupBase
    {
        public const string PREFAB_NAME = "Prefabs/PopUps/PopUpNoConnection";

        [SerializeField]
        private Text m_text;

        public void Init(string textKey)
        {
            m_text.text = TextManager.Get(textKey);
        }

        /// <summary>
        /// The popup's button.
        /// </summary>
        public void OnOkPressed()
        {
            Close();
        }
    }
}
