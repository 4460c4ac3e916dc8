using System;
using System.Collections;
using System.Collections.Generic;

namespace UI.Popups
{
    public class PopupWhileAway : Core.Utils.PopupBase
    {
        public static void Check() { throw new System.NotImplementedException(); }
        public static Core.BigInteger GetMoneyForTimeAway(long seconds) { throw new System.NotImplementedException(); }
    }
}
