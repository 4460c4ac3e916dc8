using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class EvrarioUpgrade : Evrario.ServerObjectDocument
    {
        public string clientID;
    }
}
