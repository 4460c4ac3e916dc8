using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class UseStatsManager : Core.Utils.MonoSingleton<Core.Utils.UseStatsManager>
    {
        protected override void Init() { }
        public int NumberOfDaysSinceInstallIgnoringTime() { throw new System.NotImplementedException(); }
        public long GetInstallTime() { throw new System.NotImplementedException(); }
        public long GetTimeSinceSessionStartTime() { throw new System.NotImplementedException(); }
    }
}
