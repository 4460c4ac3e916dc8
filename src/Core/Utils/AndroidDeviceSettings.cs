using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class AndroidDeviceSettings : Core.Utils.DeviceSettings
    {
    }
}
