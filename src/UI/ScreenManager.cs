using System;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public class ScreenManager : Core.Utils.MonoSingleton<UI.ScreenManager>
    {
        protected override void Init() { }
        public UnityEngine.Canvas GetCanvas() { throw new System.NotImplementedException(); }
        public UnityEngine.Vector2 GetCanvasResolution() { throw new System.NotImplementedException(); }
        public UI.Screen PushScreen(UI.Screen screen, bool p1) { throw new System.NotImplementedException(); }
        public void PopScreen() { throw new System.NotImplementedException(); }
    }
}
