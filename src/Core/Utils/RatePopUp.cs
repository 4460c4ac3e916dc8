using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class RatePopUp
    {
        public static void LeaveFeedback() { throw new System.NotImplementedException(); }
    }
}
