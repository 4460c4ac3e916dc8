using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public static class StringExtensions
    {
        public static string CalculateMD5Hash(this string input) { throw new System.NotImplementedException(); }
    }
}
