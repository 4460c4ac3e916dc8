using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class CrossPromotionInterstitialPopup
    {
        public static void TryShowBootPromotionInterstitial() { throw new System.NotImplementedException(); }
    }
}
