using System;
using System.Linq;
using iC3D_Client.MeetingServices;
using Alvavel.Libs.EonXLib;
using System.Windows;

namespace iC3D_Client.Util
{
    /// <summary>
    /// Helper to update the meeting time
    /// We stores the time based on the UTC timezone
    /// </summary>
    public class UpdateMeetingTime
    {
        /// <summary>
        /// Convert the external time (in UTC format) in to local timezone 
        /// </summary>
        /// <param name="mo"></param>
        public static void ConvertFromUTC2LocalTime(ref MeetingObj mo)
        {
            mo.MeetingDateStart = DateTimeUtil.GetLocalTime(mo.MeetingDateStart);
            mo.MeetingDateEnd = DateTimeUtil.GetLocalTime(mo.MeetingDateEnd);
        }
        /// <summary>
        /// Convert the meeting time from local timezone into UTC time, so that all values are consistent
        /// This method is created since the original release of Coliseum does not record Timezone
        /// Therefore, we are unable to know which timezone the meeting is created
        /// </summary>
        /// <param name="mo"></param>
        public static void ConvertFromLocalTimeToUTC(ref MeetingObj mo)
        {
            mo.MeetingDateStart = DateTimeUtil.GetUTCTime(mo.MeetingDateStart);
            mo.MeetingDateEnd = DateTimeUtil.GetUTCTime(mo.MeetingDateEnd);
        }

    }
}
