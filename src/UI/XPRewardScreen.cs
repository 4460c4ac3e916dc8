using System;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public class XPRewardScreen : UI.Screen
    {
        public void SetBoxColour(UI.XPRewardScreen.BoxColours colour) { throw new System.NotImplementedException(); }
        public void Config(System.Action onClosed, System.Action p1, bool p2, bool p3) { throw new System.NotImplementedException(); }
        public enum BoxColours
        {
            YELLOW,
        }
    }
}
