using System;

namespace iC3D_Client.Util
{
    /// <summary>
    /// The server keeps meeting times in UTC; these convert between UTC and the local timezone
    /// </summary>
    public class DateTimeUtil
    {
        /// <summary>
        /// A time without a kind is taken as UTC
        /// </summary>
        public static DateTime GetLocalTime(DateTime utctime)
        {
            return utctime.ToLocalTime();
        }

        /// <summary>
        /// A time without a kind is taken as local time
        /// </summary>
        public static DateTime GetUTCTime(DateTime localtime)
        {
            return localtime.ToUniversalTime();
        }
    }
}
