using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public static class IntExtensions
    {
        public static string GetRemainingTimeAsString(this int seconds) { throw new System.NotImplementedException(); }
    }
}
