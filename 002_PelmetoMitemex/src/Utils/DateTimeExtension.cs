using System;

namespace Pelmeto.Mitemex.Utils
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// The local time of a unix timestamp in seconds.
        /// </summary>
        public static DateTime GetDateTimeForUnixTimestamp(this DateTime dateTime, long timestamp)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
        }
    }
}
