using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class CrossPromotionManager : Core.Utils.MonoSingleton<Evrario.CrossPromotionManager>
    {
        protected override void Init() { }
        public Evrario.CrossPromotionLocation GetLocationSettings(string location) { throw new System.NotImplementedException(); }
    }
}
