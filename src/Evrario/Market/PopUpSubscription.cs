using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario.Market
{
    public class PopUpSubscription : Core.Utils.PopupBase
    {
    }
}
