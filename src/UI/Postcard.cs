using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// A downloaded promotional card. Any of its buttons closes it and reports which one it was,
    /// with the card's URL, to the callback given in Init.
    /// </summary>
    public class Postcard : MonoBehaviour
    {
        public const string BUTTON_CLOSE = "close";

        private string m_url;
        private Action<string, string> m_onClosed;

        public void Init(string url, Action<string, string> onClosed)
        {
            m_url = url;
            m_onClosed = onClosed;
        }

        public void OnClosePressed()
        {
            OnButtonPressed(BUTTON_CLOSE);
        }

        public void OnButtonPressed(string buttonID)
        {
            if (m_onClosed != null)
            {
                m_onClosed(m_url, buttonID);
            }
            Destroy(gameObject);
        }
    }
}
