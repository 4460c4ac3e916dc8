using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario.Market
{
    public class SpecialOfferManager : Core.Utils.MonoSingleton<Evrario.Market.SpecialOfferManager>
    {
        protected override void Init() { }
        public void TryShowSpecialOfferAtLocation(string location, bool p1) { throw new System.NotImplementedException(); }
    }
}
