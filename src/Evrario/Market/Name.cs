using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario.Market
{
    public static class Name
    {
        public const string COMP_ADS_REMOVAL = "";
    }
}
