using System.Diagnostics;

namespace Core
{
    /// <summary>
    /// Static forwarders, each calling the Evrario.AnalyticUAEvents method with the same name.
    /// </summary>
    public static class AnalyticUAEvents
    {
        #region Public Methods

        /// <summary>
        /// Every method here carries Conditional("EVRARIO"). In builds without that symbol the
        /// compiler removes each call site, so callers need no guard and the Evrario types are
        /// never reached.
        /// </summary>
        [Conditional("EVRARIO")]
        public static void BeginYTimeSpentInXHours()
        {
            Evrario.AnalyticUAEvents.BeginYTimeSpentInXHours();
        }

        [Conditional("EVRARIO")]
        public static void EndYTimeSpentInXHours()
        {
            Evrario.AnalyticUAEvents.EndYTimeSpentInXHours();
        }  
        
        [Conditional("EVRARIO")]
        public static void TryToSendEventYSessionsInXHours()
        {
            Evrario.AnalyticUAEvents.TryToSendEventYSessionsInXHours();
        }

// ----------- Ads ---------------

        [Conditional("EVRARIO")]
        public static void TryToSendEventYAdsWatchedInXHours()
        {
            Evrario.AnalyticUAEvents.TryToSendEventYAdsWatchedInXHours();
        }
        
        [Conditional("EVRARIO")]
        public static void TryToSendEventYInterAdsWatchedInXHours()
        {
            Evrario.AnalyticUAEvents.TryToSendEventYInterAdsWatchedInXHours();
        }

        [Conditional("EVRARIO")]
        public static void TryToSendEventYRewardAdsWatchedInXHours()
        {
            Evrario.AnalyticUAEvents.TryToSendEventYRewardAdsWatchedInXHours();
        }

        [Conditional("EVRARIO")]
        public static void TryToSendEventYPlayableAdsWatchedInXHours()
        {
            Evrario.AnalyticUAEvents.TryToSendEventYPlayableAdsWatchedInXHours();
        }

        [Conditional("EVRARIO")]
        public static void TryToSendEventYAdsClickedInXHours()
        {
            Evrario.AnalyticUAEvents.TryToSendEventYAdsClickedInXHours();
        }

        #endregion
    }
}
