using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.GDPR
{
    public class GDPRManager : Core.Utils.MonoSingleton<Core.GDPR.GDPRManager>
    {
        protected override void Init() { }
        public bool HasAnsweredGDPR() { throw new System.NotImplementedException(); }
    }
}
