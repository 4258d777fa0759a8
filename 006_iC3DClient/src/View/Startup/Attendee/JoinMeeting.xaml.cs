using System;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using iC3D_Client.Controller;
using iC3D_Client.Data;
using iC3D_Client.Util;

namespace iC3D_Client.View.Startup.Attendee
{
    /// <summary>
    /// The first page of the join window: the meeting to join and who joins it.
    /// </summary>
    public partial class JoinMeeting : UserControl
    {
        private JoinMeetingWindow parent;

        /// <summary>
        /// A meetingid of -1 leaves the meeting ID for the user to fill in.
        /// </summary>
        public JoinMeeting(JoinMeetingWindow p, int meetingid)
        {
            parent = p;
            InitializeComponent();
            if (meetingid >= 0)
            {
                MeetingIDText.Text = StringUtil.FormatMeetingID(meetingid);
            }
        }

        private void JoinButton_Click(object sender, RoutedEventArgs e)
        {
            int meetingid;
            // The ID may be typed as it is shown, in groups joined by '-'.
            if (!int.TryParse(MeetingIDText.Text.Replace("-", "").Trim(), out meetingid))
            {
                MessageBox.Show("Please enter the meeting ID you were given.", "Invalid meeting ID");
                return;
            }
            // The same rule as the start-meeting dialog's.
            if (!Regex.IsMatch(NickNameText.Text, @"^[a-zA-Z0-9\s]*$") || Regex.IsMatch(NickNameText.Text, @"^[\s]*$"))
            {
                MessageBox.Show("You have provided an invalid nickname. Nickname should contain only alphanumeric characters", "Invalid nickname");
                return;
            }
            if (EmailText.Text.Trim() != string.Empty)
            {
                try
                {
                    new MailAddress(EmailText.Text.Trim());
                }
                catch (FormatException)
                {
                    MessageBox.Show("You have provided an invalid e-mail address.", "Invalid e-mail");
                    return;
                }
            }

            SessionManager session = ColiseumUserProfile.GetUserProfile.InitilizeSession();
            MeetingUserInformation info = new MeetingUserInformation();
            info.MeetingID = meetingid;
            info.Meetingpw = PasswordText.Password;
            info.Nickname = NickNameText.Text;
            info.Email = EmailText.Text.Trim();
            session.UserInformation = info;
            parent.GoToJoinMeetingConfirmation();
        }
    }
}
