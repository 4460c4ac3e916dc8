using Core.Analytics;

namespace Core.Utils
{
    /// <summary>
    /// Rating and feedback requests.
    /// </summary>
    public class RatePopUp
    {
        /// <summary>
        /// The player asked to leave feedback. On a device this opens the feedback mail; here only
        /// the request is reported to analytics.
        /// </summary>
        public static void LeaveFeedback()
        {
            Dispatcher.SendEvent("leave_feedback");
        }
    }
}
