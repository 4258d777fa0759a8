/*
 * Runs one meeting inside a window. SwitchToMeetingMode takes the current session from the user
 * profile, hosts the engine control with the meeting simulation and creates the voice controller.
 * It wires both controllers' events to the status text, the user list and the lost-connection
 * prompt. Loading the scene's contents waits for the engine's SimulationLoaded event.
 * Organizer-only buttons follow the session's IsOrganizer flag, and presenter changes and the
 * meeting's end travel as messages to everyone over voice. Closing the window disconnects and
 * disposes both controllers, uninitializes the session and shows the owner window again.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using AxEONXLib2;
using iC3D_Client.Controller;
using iC3D_Client.Data;
using iC3D_Client.Properties;
using iC3D_Client.Util;
using log4net;
using ZenteVex;

namespace iC3D_Client.View.Main
{
    /// <summary>
    /// The meeting window: the meeting's scene in the engine, its voice channel and who is there.
    /// </summary>
    public partial class MainWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by SwitchToMeetingMode and read by every handler afterwards; it is passed by ref to
        /// the connect calls.
        /// </summary>
        private SessionManager _session;
        private ColiseumEonController _EonController;
        private VoIPController _VoIPController;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the window and runs the meeting of the current session: the engine starts the
        /// meeting simulation, and voice connects to the meeting's channel.
        /// </summary>
        public void SwitchToMeetingMode()
        {
            // A session with UserInformation must already exist here, because MeetingID is read on
            // the next line.
            _session = ColiseumUserProfile.GetUserProfile.GetCurrentSession();
            // For example, meeting 123456789 gives the title "Meeting 123-456-789".
            Title = "Meeting " + StringUtil.FormatMeetingID(_session.UserInformation.MeetingID);
            // A single visibility value drives all four organizer buttons; for other users they
            // are collapsed, so they take no layout space.
            Visibility organizer = _session.IsOrganizer ? Visibility.Visible : Visibility.Collapsed;
            MuteAllButton.Visibility = organizer;
            UnmuteAllButton.Visibility = organizer;
            PresenterButton.Visibility = organizer;
            EndMeetingButton.Visibility = organizer;
            // BeginInvoke queues ShowConnectionState on the window's thread, so the status text is
            // only touched there, whichever thread raises StateChanged.
            _session.CurrentConnectionState.StateChanged += state => Dispatcher.BeginInvoke(new Action(ShowConnectionState));
            Show();

            AxControl2 eonx = new AxControl2();
            // The control is put into its host before the controller wraps it and before Start2
            // runs.
            eonhostwindow.Child = eonx;
            _EonController = new ColiseumEonController(ref eonx);
            _EonController.SimulationLoaded += EonController_SimulationLoaded;
            _EonController.Connected += sender => ShowConnectionState();
            // A lost engine connection asks the user about the meeting server, because voice is
            // false.
            _EonController.Disconnected += sender => ConnectionLost(false);
            _EonController.PresenterChanged += (sender, presenter) => StatusText.Text = presenter + " is presenting";
            _EonController.CameraSharingForced += (sender, force) => _EonController.FollowPresenter(force);
            // The simulation path is resolved against the program folder, so the default
            // Resources\Meeting.edz is looked up under the install directory.
            eonx.SimulationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.MeetingSimulationFile);
            eonx.PrototypebaseURL = AlvavelExperience.Control.ContentRepository.Configurations.PrototypesPath;
            // Start2 begins loading the simulation; the rest of the setup continues in
            // EonController_SimulationLoaded.
            eonx.Start2(0);

            EvoVoIP voip = new EvoVoIPClass();
            _VoIPController = new VoIPController(ref voip);
            // Stored on the session so it can be reached from there; disposing the session clears
            // it again.
            _session.VoipController = _VoIPController;
            _VoIPController.Connected += VoIPController_Connected;
            _VoIPController.Disconnected += sender => ConnectionLost(true);
            // Closing here runs Window_Closed, so a meeting ended by others is cleaned up the same
            // way as leaving.
            _VoIPController.MeetingEnded += () => Close();
            _VoIPController.PresenterChanged += VoIPController_PresenterChanged;
            // The sender's id is turned into a nickname for the status line.
            _VoIPController.MessageReceived += (from, message) => StatusText.Text = _VoIPController.GetUser(from).NickName + ": " + message;
            _VoIPController.PrivateMessageReceived += (from, message) => StatusText.Text = _VoIPController.GetUser(from).NickName + " (private): " + message;
            _VoIPController.MuteRequested += () => StatusText.Text = "The organizer has muted you";
            _VoIPController.UnmuteRequested += () => StatusText.Text = "The organizer has unmuted you";
            _VoIPController.UserJoined += (sender, uid) => log.Debug("User joined: " + uid);
            _VoIPController.UserLeft += (sender, user) => log.Debug("User left the meeting");
            _VoIPController.UserUpdated += (sender, uid) => log.Debug("User updated: " + uid);
            _VoIPController.UserStartTalking += user => log.Debug(user.NickName + " talks");
            _VoIPController.UserStopTalking += user => log.Debug(user.NickName + " stops talking");
            // A failure only leaves a note in the status text; the engine side and the window
            // carry on without voice.
            if (!_VoIPController.InitializeAndConnect(ref _session))
            {
                log.Error("Unable to start voice for the meeting");
                StatusText.Text = "Voice is not available";
            }
        }

        /// <summary>
        /// Once the meeting simulation has loaded: joins the multi-user server, sets the avatar and
        /// loads the meeting's space and contents.
        /// </summary>
        private void EonController_SimulationLoaded()
        {
            // Runs each time the simulation loads, in this order: connect, set the avatar, start
            // the content loader, send the prepare event, then load the room's contents.
            _EonController.Connect(ref _session);
            _EonController.SetAvatarType(_session.UserInformation.AvatarType);
            _EonController.StartContentLoader();
            _EonController.SendPrepareLoadSceneEvent();
            MeetingRoomInformation room = _session.RoomInformation;
            // Without room information, only the connection, the avatar and the loader are set up.
            if (room != null)
            {
                // An empty SpaceURL skips the space; a null one is not equal to string.Empty, so
                // it still reaches LoadSpace.
                if (room.SpaceURL != string.Empty)
                {
                    _EonController.LoadSpace(room.SpaceURL);
                }
                _EonController.LoadApplications(room.ApplicationURLList);
                _EonController.LoadVideos(room.VideoURLList);
                _EonController.LoadPPTs(room.PPTURLList);
            }
        }

        /// <summary>
        /// The list box is bound to the controller's UserList once voice has connected.
        /// </summary>
        private void VoIPController_Connected(object sender, int no_of_users)
        {
            UserListBox.ItemsSource = _VoIPController.UserList;
            ShowConnectionState();
        }

        /// <summary>
        /// For example, if user 7 becomes presenter and this user's id is 3, the engine is told
        /// user 7's nickname. This user's own status is then sent with IsPresenter false.
        /// </summary>
        private void VoIPController_PresenterChanged(int UserID)
        {
            MeetingUser presenter = _VoIPController.GetUser(UserID);
            _EonController.ChangePresenterTo(presenter.NickName);
            MeetingStatus status = _VoIPController.GetMyStatus();
            status.IsPresenter = UserID == _VoIPController.GetMyUserID();
            _VoIPController.ChangeStatus(0, status);
        }

        private void ShowConnectionState()
        {
            ConnectionStateMachine state = _session.CurrentConnectionState;
            // The text shows both states side by side, as "Server: X, voice: Y".
            StatusText.Text = "Server: " + state.EONServerState + ", voice: " + state.VoIPState;
        }

        /// <summary>
        /// A connection has been given up: the user reconnects, works offline or leaves.
        /// </summary>
        private void ConnectionLost(bool voice)
        {
            // The dialog is owned by this window, so it stays above it until the user answers.
            MessageBoxResult answer = MessageBox.Show(this,
                "The connection to the " + (voice ? "voice" : "meeting") + " server was lost.\n\nYes: reconnect\nNo: work offline\nCancel: leave the meeting",
                "Connection lost", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
            // Yes maps to reconnect and No to work offline. Any other answer, including closing
            // the dialog (which returns Cancel), leaves the meeting.
            ConnectionLostResolution resolution = answer == MessageBoxResult.Yes ? ConnectionLostResolution.RECONNECT
                : answer == MessageBoxResult.No ? ConnectionLostResolution.WORKOFFLINE : ConnectionLostResolution.LEAVEMEETING;
            switch (resolution)
            {
                case ConnectionLostResolution.RECONNECT:
                    // Only the connection that was lost is retried; the other one is left as it
                    // is.
                    if (voice)
                        _VoIPController.Connect(ref _session);
                    else
                        _EonController.Connect(ref _session);
                    break;
                case ConnectionLostResolution.WORKOFFLINE:
                    // Working offline only notifies the engine; after a voice loss nothing is
                    // sent, and the meeting goes on without voice.
                    if (!voice)
                        _EonController.SendOfflineEvent();
                    break;
                case ConnectionLostResolution.LEAVEMEETING:
                    Close();
                    break;
            }
        }

        private void MuteAllButton_Click(object sender, RoutedEventArgs e)
        {
            _VoIPController.ForceAllToMute();
        }

        private void UnmuteAllButton_Click(object sender, RoutedEventArgs e)
        {
            _VoIPController.ReleaseMuteAll();
        }

        private void PresenterButton_Click(object sender, RoutedEventArgs e)
        {
            // With no user selected, nothing is sent.
            MeetingUser user = UserListBox.SelectedItem as MeetingUser;
            if (user != null)
            {
                // The presenter is named by user id, so user 7 is sent as CHANGE_PRESENTER:7.
                _VoIPController.SendMessageToAll("CHANGE_PRESENTER:" + user.UserID);
            }
        }

        /// <summary>
        /// Ends the meeting on the server and for everyone in it; this window closes when the
        /// END_MEETING message comes back.
        /// </summary>
        private void EndMeetingButton_Click(object sender, RoutedEventArgs e)
        {
            ColiseumServices.MeetingServiceClient svc = new ColiseumServices.MeetingServiceClient();
            try
            {
                svc.ClientCredentials.UserName.UserName = "<service-username>";
                svc.ClientCredentials.UserName.Password = "<service-password>";
                // A null meeting password is sent as an empty string.
                svc.EndMeeting(_session.UserInformation.MeetingID, ColiseumUserProfile.GetUserProfile.UserID, _session.UserInformation.Meetingpw ?? "");
                svc.Close();
            }
            catch (Exception ex)
            {
                // Abort is used instead of Close after a failure, since closing a faulted WCF
                // client throws.
                svc.Abort();
                log.Error("Unable to end the meeting on the server", ex);
            }
            // END_MEETING is sent even when the server call failed.
            _VoIPController.SendMessageToAll("END_MEETING");
        }

        private void VoiceSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            VoiceConfiguration voice = new VoiceConfiguration();
            voice.Owner = this;
            // ShowDialog blocks until the voice settings window closes.
            voice.ShowDialog();
        }

        private void LeaveButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disconnects and disposes both controllers, ends the session and brings back the window
        /// the meeting was joined from.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Both controllers are null if the window closes before SwitchToMeetingMode has run.
            if (_EonController != null)
            {
                _EonController.Disconnect();
                _EonController.Dispose();
            }
            if (_VoIPController != null)
            {
                _VoIPController.Disconnect();
                _VoIPController.Dispose();
            }
            if (_session != null)
            {
                // The profile's session is uninitialized only when this window took one.
                ColiseumUserProfile.GetUserProfile.UninitilizeSession();
            }
            if (Owner != null)
            {
                // Brings back the window the meeting was opened from, when one was set as owner.
                Owner.Show();
            }
        }
    }
}
