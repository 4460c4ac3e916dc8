using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class RequestBaseBehaviour : Core.Utils.BaseBehaviour
    {
    }
}
