/*
 * Joins or starts a meeting from the current user session and opens the main window in meeting
 * mode. When the control loads, it asks the meeting service to join using the meeting ID,
 * password, nickname and email stored in the session. Join then copies the multi-user server, VoIP
 * and scene details from the returned MeetingSession into that session as an attendee.
 * Organizer_Click calls StartMeeting instead, and StartSession fills the session the same way but
 * marks it as organizer. Every failure shows a message box, logs the error, uninitializes the
 * profile session and sends the parent window back to the join page.
 */
using System;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using log4net;

namespace iC3D_Client.View.Startup.Attendee {
    public partial class JoinMeetingConfirmation : UserControl {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Host window, used to return to the join page on failure or to reset and hide it once the
        /// meeting window opens.
        /// </summary>
        private JoinMeetingWindow parent;
        private System.Windows.Forms.Timer check_status_timer;

        /// <summary>
        /// One service client serves the JoinMeeting, StartMeeting and EndMeeting calls.
        /// </summary>
        private iC3D_Client.ColiseumServices.MeetingServiceClient meetingService = new iC3D_Client.ColiseumServices.MeetingServiceClient();
        /// <summary>
        /// Assigned in UserControl_Loaded; Organizer_Click and Join read it, so they depend on the
        /// load having run first.
        /// </summary>
        private Controller.SessionManager _currentsession;

        public JoinMeetingConfirmation(JoinMeetingWindow p) {
            parent = p;
            InitializeComponent();
            // WCF client credentials must be set before the first call opens the channel, which is
            // why they are assigned in the constructor.
            this.meetingService.ClientCredentials.UserName.UserName = "<service-user>";
            this.meetingService.ClientCredentials.UserName.Password = "<service-password>";
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            _currentsession = iC3D_Client.Data.ColiseumUserProfile.GetUserProfile.GetCurrentSession();

            try {
                // Join runs inside this try, so any exception it throws while copying the reply
                // also reaches the handlers below.
                ColiseumServices.MeetingSession meetingsession = meetingService.JoinMeeting(_currentsession.UserInformation.MeetingID, _currentsession.UserInformation.Meetingpw, _currentsession.UserInformation.Nickname, _currentsession.UserInformation.Email);
                Join(meetingsession);
            }
            catch (System.ServiceModel.FaultException<iC3D_Client.ColiseumServices.MeetingSessionException> ex) {
                // The service's own error message is shown to the user.
                MessageBox.Show(ex.Detail.ErrorMessage, "Unable to Join Meeting", MessageBoxButton.OK, MessageBoxImage.Error);
                JoinMeetingConfirmation.log.Error("JoinMeeting returned application exception", ex);

                if (check_status_timer != null)
                    check_status_timer.Stop();
                // The profile session is cleared and the local reference dropped before navigating
                // back, so a retry starts from a fresh session.
                Data.ColiseumUserProfile.GetUserProfile.UninitilizeSession();
                _currentsession = null;
                parent.GoToJoinMeeting();
            }
            catch(System.ServiceModel.CommunicationException commex) {
                MessageBox.Show("Unable to connect to server. Please check connection!", "Invalid connection - Coliseum", MessageBoxButton.OK, MessageBoxImage.Error);
                JoinMeetingConfirmation.log.Error("Fail to join the session", commex);

                if (check_status_timer != null)
                    check_status_timer.Stop();
                Data.ColiseumUserProfile.GetUserProfile.UninitilizeSession();
                _currentsession = null;
                parent.GoToJoinMeeting();
            }
            catch (Exception ex) {
                MessageBox.Show("You have provided invalid meeting information!", "Invalid Meeting Information - Coliseum", MessageBoxButton.OK, MessageBoxImage.Error);
                JoinMeetingConfirmation.log.Error("Fail to join the session", ex);

                if (check_status_timer != null)
                    check_status_timer.Stop();
                Data.ColiseumUserProfile.GetUserProfile.UninitilizeSession();
                _currentsession = null;
                parent.GoToJoinMeeting();
            }
        }

        private void check_status_timer_Tick(object sender, EventArgs e) {
        }

        /// <summary>
        /// Every string in the reply is trimmed, so a null ServerIPAddress, ChannelName,
        /// ChannelPassword or ServerPassword throws here rather than being stored.
        /// </summary>
        private void Join(ColiseumServices.MeetingSession info) {
            if (check_status_timer != null)
                check_status_timer.Stop();

            Data.MeetingServerInformation m = new Data.MeetingServerInformation();
            m.MultiuserIP = info.ColiseumServerInformation.ServerIPAddress.Trim();
            m.MultiUserPort = info.ColiseumServerInformation.TCPPort;
            m.VoIPChannelName = info.VoipServerInformation.ChannelName.Trim();
            m.VoIPChannelPassword = info.VoipServerInformation.ChannelPassword.Trim();
            m.VoipServerPassword = info.VoipServerInformation.ServerPassword.Trim();
            m.VoIPServerIP = info.VoipServerInformation.ServerIPAddress.Trim();
            m.VoIPServerPort = info.VoipServerInformation.TCPPort;
            m.VoipServerPortUDP = info.VoipServerInformation.UDPPort;
            // Replaces the whole server information object rather than updating fields on an
            // existing one.
            _currentsession.ServerInformation = m;
            _currentsession.SceneInformation.SceneSourceURL = info.ContentURL;
            _currentsession.SceneInformation.SceneID = info.ContentID;

            // The room information starts from an empty XML document.
            Data.MeetingRoomInformation roominfo = new Data.MeetingRoomInformation(new System.Xml.XmlDocument());
            _currentsession.RoomInformation = roominfo;
            // Marks the user as an attendee; StartSession sets this to true for the organizer
            // path.
            _currentsession.IsOrganizer = false;
            LaunchMeetingWindow();
        }

        private void LaunchMeetingWindow() {
            Main.MainWindow m = new Main.MainWindow();
            // Setting the owner ties the meeting window to the host window even while the host is
            // hidden.
            m.Owner = parent;

            // Resets the host to its first page before hiding it, so it reopens at the start.
            parent.GoToFirstPage();
            parent.Hide();
            m.SwitchToMeetingMode();
        }

        private void Organizer_Click(object sender, RoutedEventArgs e) {
            if (check_status_timer != null)
                check_status_timer.Stop();

            try {
                // Starting a meeting uses the profile's user ID instead of the nickname and email
                // that joining sends.
                ColiseumServices.MeetingSession meetingsession = meetingService.StartMeeting(_currentsession.UserInformation.MeetingID, Data.ColiseumUserProfile.GetUserProfile.UserID, _currentsession.UserInformation.Meetingpw);
                StartSession(meetingsession);
            }
            catch (System.ServiceModel.FaultException<iC3D_Client.ColiseumServices.MeetingSessionException> ex) {
                MessageBox.Show(ex.Detail.ErrorMessage, "Unable to Start Meeting", MessageBoxButton.OK, MessageBoxImage.Error);
                JoinMeetingConfirmation.log.Error("StartMeeting returned application exception", ex);

                if (check_status_timer != null)
                    check_status_timer.Stop();
                // EndMeeting runs before the session is cleared because it reads the meeting ID
                // and password from it; a failure of it is only logged.
                try {
                    // The same meeting ID, user ID and password passed to StartMeeting are used
                    // here.
                    meetingService.EndMeeting(_currentsession.UserInformation.MeetingID, Data.ColiseumUserProfile.GetUserProfile.UserID, _currentsession.UserInformation.Meetingpw);
                }
                catch (Exception endex) {
                    JoinMeetingConfirmation.log.Error("Unable to end the meeting", endex);
                }
                Data.ColiseumUserProfile.GetUserProfile.UninitilizeSession();
                _currentsession = null;
                parent.GoToJoinMeeting();
            }
            catch (System.ServiceModel.CommunicationException commex) {
                MessageBox.Show("Unable to connect to server. Please check connection!", "Invalid connection - Coliseum", MessageBoxButton.OK, MessageBoxImage.Error);
                JoinMeetingConfirmation.log.Error("Fail to join the session", commex);

                Data.ColiseumUserProfile.GetUserProfile.UninitilizeSession();
                parent.GoToJoinMeeting();
            }
            catch (Exception ex) {
                MessageBox.Show("You have provided invalid meeting information!", "Unable to start", MessageBoxButton.OK, MessageBoxImage.Error);
                JoinMeetingConfirmation.log.Error("Fail to start the session", ex);

                Data.ColiseumUserProfile.GetUserProfile.UninitilizeSession();
                parent.GoToJoinMeeting();
            }
        }

        /// <summary>
        /// Fills the session the same way as Join, but also stores the channel operator password
        /// and marks the user as organizer.
        /// </summary>
        private void StartSession(ColiseumServices.MeetingSession info) {
            Data.MeetingServerInformation m = new Data.MeetingServerInformation();
            m.MultiuserIP = info.ColiseumServerInformation.ServerIPAddress.Trim();
            m.MultiUserPort = info.ColiseumServerInformation.TCPPort;
            m.VoIPChannelName = info.VoipServerInformation.ChannelName.Trim();
            m.VoIPChannelPassword = info.VoipServerInformation.ChannelPassword.Trim();
            m.VoipServerPassword = info.VoipServerInformation.ServerPassword.Trim();
            m.VoIPServerIP = info.VoipServerInformation.ServerIPAddress.Trim();
            m.VoIPServerPort = info.VoipServerInformation.TCPPort;
            m.VoipServerPortUDP = info.VoipServerInformation.UDPPort;
            // The operator password is the only field checked for null, so a missing value is
            // skipped instead of throwing.
            if (info.VoipServerInformation.ChannelOperatorPassword != null)
                m.VoIPChannelOpPassword = info.VoipServerInformation.ChannelOperatorPassword.Trim();
            _currentsession.ServerInformation = m;
            _currentsession.SceneInformation.SceneSourceURL = info.ContentURL;
            _currentsession.SceneInformation.SceneID = info.ContentID;

            Data.MeetingRoomInformation roominfo = new Data.MeetingRoomInformation(new System.Xml.XmlDocument());
            // Room information and the organizer flag are written through the profile's current
            // session rather than the cached field.
            Data.ColiseumUserProfile.GetUserProfile.GetCurrentSession().RoomInformation = roominfo;
            Data.ColiseumUserProfile.GetUserProfile.GetCurrentSession().IsOrganizer = true;
            LaunchMeetingWindow();
        }
    }
}
