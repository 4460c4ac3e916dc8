/*
 * Computes Unix-epoch timestamps in UTC, in milliseconds or seconds, from the current clock or
 * from a calendar date.
 */
using System;

namespace Core.Utils
{
    public class Date
    {
        /// <summary>
        /// 86,400,000 milliseconds, which fits in an int before widening to long.
        /// </summary>
        public const long MS_IN_DAYS = 1000 * 3600 * 24;

        public static long GetEpochTimeMills()
        {
            DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            TimeSpan timeSpan = DateTime.UtcNow - startTime;
            return (long) timeSpan.TotalMilliseconds;
        }

        public static long GetTimeMills(int year, int month, int day)
        {
            DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // One second past midnight, so 1970-01-01 returns 1000 instead of landing in the zero
            // branch.
            DateTime eventTime = new DateTime(year, month, day, 0, 0, 1, DateTimeKind.Utc);
            if (eventTime > startTime)
            {
                TimeSpan timeSpan = eventTime - startTime;
                return (long)timeSpan.TotalMilliseconds;
            }
            else
            {
                // Any earlier date clamps to 0.
                return 0;
            }
        }

        public static long GetEpochTimeSeconds()
        {
            // Integer division truncates, so 1999 ms gives 1 s.
            return GetEpochTimeMills()/1000;
        }
    }
}
