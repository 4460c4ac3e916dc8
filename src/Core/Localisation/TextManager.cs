using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Localisation
{
    public static class TextManager
    {
        public static string Get(string key) { throw new System.NotImplementedException(); }
    }
}
