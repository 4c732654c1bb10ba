using System;

namespace Ixberex
{
    public static class Helper
    {
        /// <summary>
        /// Added to the clock, so tests can move time forward.
        /// </summary>
        internal static long timeOffsetSeconds;

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static long GetCurrentTimeSecond()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + timeOffsetSeconds;
        }
    }
}
