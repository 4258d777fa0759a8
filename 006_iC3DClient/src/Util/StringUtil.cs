using System;
using System.Globalization;

namespace iC3D_Client.Util
{
    /// <summary>
    /// String helpers for what Coliseum shows to the user
    /// </summary>
    public class StringUtil
    {
        private static readonly NumberFormatInfo MeetingIDFormat = new NumberFormatInfo { NumberGroupSeparator = "-", NumberGroupSizes = new int[] { 3 } };

        /// <summary>
        /// Shows a meeting id in groups of three digits, so 123456789 reads 123-456-789
        /// </summary>
        public static string FormatMeetingID(int meetingID)
        {
            return meetingID.ToString("#,0", MeetingIDFormat);
        }
    }
}
