using System;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public class MenuObserver : Core.Utils.MonoSingleton<UI.MenuObserver>
    {
        protected override void Init() { }
        public void SetCurrentScreen(UI.ScreenID screenId) { throw new System.NotImplementedException(); }
        public void FireTrigger(UI.MenuObserver.Triggers trigger, int value) { throw new System.NotImplementedException(); }
        public enum Triggers
        {
            COMPLETED_CHALLENGE,
        }
    }
}
