using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class HapticFeedbackManager
    {
        public static Core.Utils.HapticFeedback LIGHT_IMPACT_HAPTIC;
        public static Core.Utils.HapticFeedback MEDIUM_IMPACT_HAPTIC;
    }
}
