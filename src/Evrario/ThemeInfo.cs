using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class ThemeInfo
    {
        public UnityEngine.GameObject prefab;
    }
}
