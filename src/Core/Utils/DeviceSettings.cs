using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public abstract class DeviceSettings
    {
        public static void SendRecievedCountryCodeEvent(string countryCode) { throw new System.NotImplementedException(); }
    }
}
