namespace Core.Utils
{
    public static class IntExtensions
    {
        /// <summary>
        /// Seconds as "m:ss", or "h:mm:ss" from an hour up; e.g. 75 gives "1:15".
        /// </summary>
        public static string GetRemainingTimeAsString(this int seconds)
        {
            int hours = seconds / 3600;
            int minutes = seconds / 60 % 60;
            int secs = seconds % 60;
            return hours > 0 ? string.Format("{0}:{1:00}:{2:00}", hours, minutes, secs) : string.Format("{0}:{1:00}", minutes, secs);
        }
    }
}
