using System;
using System.Collections;
using System.Collections.Generic;

namespace LanneVik
{
    public class Currency : Evrario.ServerObjectDocument
    {
        public string code;
    }
}
