using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario.Network
{
    public class PlayerHandler : Core.Utils.MonoSingleton<Evrario.Network.PlayerHandler>
    {
        protected override void Init() { }
        public void HandleConversionData(LanneVik.Player.Acquisition acquisition) { throw new System.NotImplementedException(); }
    }
}
