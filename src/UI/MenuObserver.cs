using System;
using Core.Utils;

namespace UI
{
    /// <summary>
    /// Knows which screen is showing and passes menu triggers (with a value, e.g. the level
    /// reached) on to whoever listens.
    /// </summary>
    public class MenuObserver : MonoSingleton<MenuObserver>
    {
        public enum Triggers
        {
            COMPLETED_CHALLENGE,
        }

        public static event Action<Triggers, int> TriggerFired;

        private ScreenID m_currentScreen = ScreenID.NONE;

        protected override void Init()
        {
        }

        public ScreenID GetCurrentScreen()
        {
            return m_currentScreen;
        }

        public void SetCurrentScreen(ScreenID screenId)
        {
            m_currentScreen = screenId;
        }

        public void FireTrigger(Triggers trigger, int value)
        {
            TriggerFired?.Invoke(trigger, value);
        }
    }
}
