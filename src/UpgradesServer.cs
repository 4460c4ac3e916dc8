using System;
using System.Collections;
using System.Collections.Generic;

public class UpgradesServer
{
    public UpgradesServer(UpgradesServer.IDelegate d) { throw new System.NotImplementedException(); }
    public void RequestUpgrades() { throw new System.NotImplementedException(); }
    public interface IDelegate
    {
        void GotUpgrades(Evrario.EvrarioUpgrade[] upgrades, bool cached);
    }
}
