using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public static class AnalyticUAEvents
    {
        public static void BeginYTimeSpentInXHours() { throw new System.NotImplementedException(); }
        public static void EndYTimeSpentInXHours() { throw new System.NotImplementedException(); }
        public static void TryToSendEventYSessionsInXHours() { throw new System.NotImplementedException(); }
        public static void TryToSendEventYAdsWatchedInXHours() { throw new System.NotImplementedException(); }
        public static void TryToSendEventYInterAdsWatchedInXHours() { throw new System.NotImplementedException(); }
        public static void TryToSendEventYRewardAdsWatchedInXHours() { throw new System.NotImplementedException(); }
        public static void TryToSendEventYPlayableAdsWatchedInXHours() { throw new System.NotImplementedException(); }
        public static void TryToSendEventYAdsClickedInXHours() { throw new System.NotImplementedException(); }
    }
}
