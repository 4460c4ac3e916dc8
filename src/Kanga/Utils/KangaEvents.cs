using System;
using System.Collections;
using System.Collections.Generic;

namespace Kanga.Utils
{
    public static class KangaEvents
    {
        public static event System.Action GameSettingsUpdated;
    }
}
