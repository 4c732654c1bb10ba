namespace Ixberex
{
    public static class DateFormatHelper
    {
        /// <summary>
        /// A duration in its two largest units, two digits each: "mm:ss" under an hour (119 ->
        /// "01:59"), "hh:mm" under a day (3720 -> "01:02"), "dd:hh" from a day on. Negative counts
        /// as 0.
        /// </summary>
        public static string FormatMaxUnitTimeOutTwo(int seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }

            int days = seconds / 86400;
            int hours = seconds / 3600 % 24;
            int minutes = seconds / 60 % 60;
            int secs = seconds % 60;

            if (days > 0)
            {
                return string.Format("{0:D2}:{1:D2}", days, hours);
            }

            if (hours > 0)
            {
                return string.Format("{0:D2}:{1:D2}", hours, minutes);
            }

            return string.Format("{0:D2}:{1:D2}", minutes, secs);
        }
    }
}
