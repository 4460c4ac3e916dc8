using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class CrossPromotionLocation
    {
        public bool CanShow() { throw new System.NotImplementedException(); }
        public bool CanShow_BootsBetween() { throw new System.NotImplementedException(); }
        public bool CanShow_TimeBefore() { throw new System.NotImplementedException(); }
    }
}
