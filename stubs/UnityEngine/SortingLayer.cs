using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct SortingLayer
    {
        public static int NameToID(string name) { throw new System.NotImplementedException(); }
    }
}
