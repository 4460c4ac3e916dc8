using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Events
{
    public static class AdEvents
    {
        public static event Core.Events.AdEvents.BasicEvent AdStartedShow;
        public static event Core.Events.AdEvents.StringEvent AdShown;
        public static event Core.Events.AdEvents.StringEvent RewardAdShown;
        public static event Core.Events.AdEvents.BasicEvent CrossPromotionAdStartedShow;
        public static event Core.Events.AdEvents.StringEvent CrossPromotionAdShown;
        public delegate void BasicEvent();
        public delegate void StringEvent(string location);
    }
}
