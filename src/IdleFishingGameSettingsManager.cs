using System;
using System.Collections;
using System.Collections.Generic;

public class IdleFishingGameSettingsManager : Core.Utils.MonoSingleton<IdleFishingGameSettingsManager>
{
        protected override void Init() { }
    public IdleFishingServerObjects.IdleFishingGameSettings GetGameSettings() { throw new System.NotImplementedException(); }
}
