using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario.Market
{
    public class SubscriptionManager : Core.Utils.MonoSingleton<Evrario.Market.SubscriptionManager>
    {
        protected override void Init() { }
        public bool GetSubscriptionEnabled() { throw new System.NotImplementedException(); }
        protected virtual bool SubscriptionEnabledClientSwitch() { throw new System.NotImplementedException(); }
    }
}
