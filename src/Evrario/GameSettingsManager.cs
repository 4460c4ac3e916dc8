using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class GameSettingsManager : Core.Utils.MonoSingleton<Evrario.GameSettingsManager>
    {
        protected override void Init() { }
        public LanneVik.GameSettings GetGameSettings() { throw new System.NotImplementedException(); }
    }
}
