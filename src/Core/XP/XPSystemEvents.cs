using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.XP
{
    public static class XPSystemEvents
    {
        public static event System.Action<int> XPUpdated;
        public static event System.Action LevelUp;
        public static event System.Action<bool> DoubleXPLevelUp;
        public static void SendXPBarFinishedFilling(bool isLevelUp) { throw new System.NotImplementedException(); }
    }
}
