using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class ThemeManager : Core.Utils.MonoSingleton<Evrario.ThemeManager>
    {
        protected override void Init() { }
        public Evrario.ThemeInfo GetCurrentTheme() { throw new System.NotImplementedException(); }
    }
}
