using System;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public enum ScreenID
    {
    }
}
