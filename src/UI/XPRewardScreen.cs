using System;
using Core.Events;
using Core.Utils;
using Core.XP;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Shown by XPBar when the bar is full: the level reached in a coloured box. Closing it sends
    /// UIEvents.XPRewardClosed, then calls the onClosed callback (XPBar pops the screen there).
    /// </summary>
    public class XPRewardScreen : Screen
    {
        public enum BoxColours
        {
            YELLOW,
        }

        private static readonly Color[] s_boxColours = { Color.yellow };

        [SerializeField] private Text m_levelText;
        [SerializeField] private Image m_box;
        [SerializeField] private GameObject m_watchVideoButton;
        [SerializeField] private GameObject m_closeButton;

        private Action m_onClosed;
        private Action m_onWatchVideo;
        private bool m_closed;

        protected override void Start()
        {
            base.Start();
            m_levelText.text = MonoSingleton<XPManager>.Instance.GetLevel().ToString();
        }

        public void SetBoxColour(BoxColours colour)
        {
            m_box.color = s_boxColours[(int)colour];
        }

        /// <summary>
        /// onWatchVideo is what the watch-video button does; each button shows only when asked.
        /// </summary>
        public void Config(Action onClosed, Action onWatchVideo, bool showWatchVideo, bool showClose)
        {
            m_onClosed = onClosed;
            m_onWatchVideo = onWatchVideo;
            m_watchVideoButton.SetActive(showWatchVideo);
            m_closeButton.SetActive(showClose);
        }

        public void OnWatchVideoPressed()
        {
            if (m_onWatchVideo != null)
            {
                m_onWatchVideo();
            }
        }

        /// <summary>
        /// Closes once: the screen stays on the stack until its outro ends.
        /// </summary>
        public void OnClosePressed()
        {
            if (m_closed)
            {
                return;
            }
            m_closed = true;
            UIEvents.SendXPRewardClosed();
            if (m_onClosed != null)
            {
                m_onClosed();
            }
        }

        public override void OnBackPressed()
        {
            OnClosePressed();
        }

        public override void OnBlackClicked()
        {
            OnClosePressed();
        }
    }
}
