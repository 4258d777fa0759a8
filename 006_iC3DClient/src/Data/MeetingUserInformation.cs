namespace iC3D_Client.Data
{
    /// <summary>
    /// What the user gives to join or start a meeting.
    /// </summary>
    public class MeetingUserInformation
    {
        public int MeetingID { get; set; }

        public string Meetingpw { get; set; }

        public string Nickname { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// The chosen avatar's type number; 1 is the default.
        /// </summary>
        public int AvatarType { get; set; } = 1;
    }
}
