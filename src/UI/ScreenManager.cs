using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Owns the UI canvas that screens and popups are opened on, and the stack of pushed screens.
    /// </summary>
    public class ScreenManager : MonoSingleton<ScreenManager>
    {
        [SerializeField] private Canvas m_canvas;

        /// <summary>
        /// The canvas' reference resolution; UI.Screen's layout assumes a 2208 high canvas.
        /// </summary>
        [SerializeField] private Vector2 m_canvasResolution = new Vector2(1242f, 2208f);

        private readonly List<Screen> m_screens = new List<Screen>();

        /// <summary>
        /// The screen that was current when the first screen was pushed, current again once the
        /// stack is empty.
        /// </summary>
        private ScreenID m_baseScreenID;

        protected override void Init()
        {
        }

        #region Public Methods

        public Canvas GetCanvas()
        {
            return m_canvas;
        }

        public Vector2 GetCanvasResolution()
        {
            return m_canvasResolution;
        }

        /// <summary>
        /// Opens a copy of the screen prefab on the canvas on top of the current one and returns
        /// it. With hidePrevious the screen below transitions out and is deactivated until it is
        /// on top again.
        /// </summary>
        public Screen PushScreen(Screen screen, bool hidePrevious)
        {
            Screen previous = m_screens.Count > 0 ? m_screens[m_screens.Count - 1] : null;
            if (previous == null)
            {
                m_baseScreenID = MenuObserver.Instance.GetCurrentScreen();
            }
            Screen instance = Instantiate(screen, m_canvas.transform, false);
            instance.gameObject.SetActive(true);
            m_screens.Add(instance);

            if (hidePrevious && previous != null)
            {
                previous.StartTransitionOut(instance.GetScreenID(), () => previous.gameObject.SetActive(false));
            }
            instance.StartTransitionIn(previous != null ? previous.GetScreenID() : m_baseScreenID, instance.TransitionedIn);
            instance.SendScreenEvent();
            return instance;
        }

        /// <summary>
        /// Transitions the top screen out and destroys it; the one below becomes current again.
        /// </summary>
        public void PopScreen()
        {
            if (m_screens.Count == 0)
            {
                return;
            }
            Screen top = m_screens[m_screens.Count - 1];
            m_screens.RemoveAt(m_screens.Count - 1);
            Screen below = m_screens.Count > 0 ? m_screens[m_screens.Count - 1] : null;

            top.StartTransitionOut(below != null ? below.GetScreenID() : m_baseScreenID, () =>
            {
                top.TransitionedOut();
                Destroy(top.gameObject);
            });

            if (below != null)
            {
                below.gameObject.SetActive(true);
                below.SendScreenEvent();
            }
            else
            {
                MenuObserver.Instance.SetCurrentScreen(m_baseScreenID);
            }
        }

        #endregion
    }
}
