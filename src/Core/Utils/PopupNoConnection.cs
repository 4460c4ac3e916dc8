using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class PopupNoConnection : Core.Utils.PopupBase
    {
        public void Init(string textKey) { throw new System.NotImplementedException(); }
    }
}
