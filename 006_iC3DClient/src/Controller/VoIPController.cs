/*
 * Connects a meeting session to a voice server through the wrapped EvoVoIP client and turns the
 * client's callbacks into this controller's events. Connect stores the session and issues a
 * connection request. On connect success it logs in with the nickname and server password. On
 * acceptance it joins the configured channel. On joining it sets the login flag, fills the user
 * pool from IDs buffered in _userTree, and raises Connected. A failed or lost connection is
 * retried after a growing timer delay until MaxRetryConnection consecutive tries are used up, and
 * then the session's state machine moves to disconnected. Plain text messages also carry the
 * commands MUTE, UNMUTE, END_MEETING and CHANGE_PRESENTER:id, which are acted on only when the
 * sender's status marks them as organizer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZenteVex;
using log4net;
using iC3D_Client.Data;

using Alvavel.Libs.Utilities;
using System.Windows.Threading;

namespace iC3D_Client.Controller {
    public partial class VoIPController : IVoIP, IDisposable {
        /// <summary>
        /// Every voice operation goes through this client. Dispose sets it to null, so members that
        /// use it cannot be called after disposal.
        /// </summary>
        EvoVoIP voipclient;
        /// <summary>
        /// Upper bound on consecutive retries, read from application settings once in the
        /// constructor.
        /// </summary>
        int _MaxRetry;
        /// <summary>
        /// Counts retries since the last successful connect. ReConnect increments it and uses it as
        /// the delay in seconds, and voipclient_OnConnectSuccess resets it to zero.
        /// </summary>
        int _CurrentNumTries;
        /// <summary>
        /// Set by Connect and read by the callbacks for credentials, channel details, the organizer
        /// flag and the connection state machine. invalidate clears it when it disconnects.
        /// </summary>
        private SessionManager _CurrentSession;

        #region Delegates


        /// <summary>
        /// Raised when Meeting have connected.
        /// </summary>
        /// <param name="no_of_users">The number of users.</param>
        public delegate void ConnectedHandler(object sender,int no_of_users);
        /// <summary>
        /// Raised when meeting have disconnected.
        /// </summary>
        public delegate void DisconnectedHandler(object sender);
        /// <summary>
        /// Raised when VoIP initialized without problem
        /// </summary>
        public delegate void InitializedSuccessedHandler(object sender);
        /// <summary>
        /// Raised when chat have received message.
        /// </summary>
        /// <param name="FromUserID">Send-from ID</param>
        /// <param name="message">Message</param>
        public delegate void MessageReceivedHandler(int FromUserID, string message);
        /// <summary>
        /// Raised when user stops talking.
        /// </summary>
        /// <param name="user">User</param>
        public delegate void MessageUserStopTalking(MeetingUser user);
        /// <summary>
        /// Raised when private message was received.
        /// </summary>
        /// <param name="FromUserID">Send-from ID</param>
        /// <param name="message">Message</param>
        public delegate void PrivateMessageReceivedHandler(int FromUserID, string message);
        /// <summary>
        /// Raised when user joined the meeting.
        /// </summary>
        /// <param name="UID">User ID</param>
        public delegate void UserJoinedHandler(object sender, int UID);
        /// <summary>
        /// Raised when user left the meeting.
        /// </summary>
        /// <param name="user">User</param>
        public delegate void UserLeftHandler(object sender, MeetingUser user);
        /// <summary>
        /// Raised when user talks.
        /// </summary>
        /// <param name="user">User</param>
        public delegate void UserStartTalkingHandler(MeetingUser user);
        /// <summary>
        /// Raised when user information was updated.
        /// </summary>
        /// <param name="UID">User ID</param>
        public delegate void UserUpdatedHandler(object sender, int UID);
        /// <summary>
        /// Raised when organizer request a force user mute.
        /// </summary>
        public delegate void MuteRequestedHandler();

        /// <summary>
        /// Raised when organizer request a force user unmute.
        /// </summary>
        public delegate void UnmuteRequestedHandler();

        /// <summary>
        /// Last mute-all request this instance broadcast as organizer. While it is MUTEALL,
        /// voipclient_OnAddUser sends a direct MUTE to each newly added user other than self.
        /// </summary>
        private OrganizerRequestState _VoiceRequestState;

        /// <summary>
        /// Raised when organizer request end of meeting
        /// </summary>
        public delegate void MeetingEndedHandler();

        /// <summary>
        /// Raise when presenter has change.
        /// </summary>
        /// <param name="UserID">The User ID that just being promoted to presenter</param>
        public delegate void PresenterChangedHandler(int UserID);

        #endregion

        #region EVENTS
        /// <summary>
        /// Occurs when [initialized successed].
        /// </summary>
        public event InitializedSuccessedHandler InitializedSuccessed;
        /// <summary>
        /// Occurs when [connected].
        /// </summary>
        public event ConnectedHandler Connected;
        /// <summary>
        /// Occurs when [disconnected].
        /// </summary>
        public event DisconnectedHandler Disconnected;
        /// <summary>
        /// Occurs when [message received].
        /// </summary>
        public event MessageReceivedHandler MessageReceived;
        /// <summary>
        /// Occurs when [user start talking].
        /// </summary>
        public event UserStartTalkingHandler UserStartTalking;
        /// <summary>
        /// Occurs when [user stop talking].
        /// </summary>
        public event MessageUserStopTalking UserStopTalking;
        /// <summary>
        /// Occurs when [private message received].
        /// </summary>
        public event PrivateMessageReceivedHandler PrivateMessageReceived;
        /// <summary>
        /// Occurs when [user joined].
        /// </summary>
        public event UserJoinedHandler UserJoined;
        /// <summary>
        /// Occurs when [user left].
        /// </summary>
        public event UserLeftHandler UserLeft;
        /// <summary>
        /// Occurs when [user updated].
        /// </summary>
        public event UserUpdatedHandler UserUpdated;

        /// <summary>
        /// Occurs when organizer request force mute all.
        /// </summary>
        public event MuteRequestedHandler MuteRequested;
        /// <summary>
        /// Occurs when organizer request unmute all
        /// </summary>
        public event UnmuteRequestedHandler UnmuteRequested;

        /// <summary>
        /// Gets the voice request state.
        /// </summary>
        /// <value>The state of the voice request.</value>
        public OrganizerRequestState VoiceRequestState
        {
            get { return _VoiceRequestState; }
        }

        /// <summary>
        /// Occurs when organizer end the meeting.
        /// </summary>
        public event MeetingEndedHandler MeetingEnded;

        /// <summary>
        /// Occurs when presenter is changed.
        /// </summary>
        public event PresenterChangedHandler PresenterChanged;
        #endregion

        #region Private Member
        /// <summary>
        /// Buffers user IDs by channel ID for user callbacks that arrive before the channel join;
        /// voipclient_OnJoinedChannel replays the entries for the joined channel.
        /// </summary>
        Multimap<int, int> _userTree = new Multimap<int, int>();
        /// <summary>
        /// Users of the joined channel. It stays null until the first join, and each join replaces
        /// it with a new pool.
        /// </summary>
        MeetingUserPool _UserList = null;
        internal ObservableCollection<MeetingUser> UserList
        {
            get
            {
                // Only valid after the first channel join, because _UserList is null before that.
                return _UserList.UserList;
            }
        }

        /// <summary>
        /// Selects where user add, update and remove callbacks go: to the buffer while false, to
        /// the pool and events while true. Set by a channel join and cleared by logout, a lost
        /// connection or a failed connection.
        /// </summary>
        bool _isLogin = false;
        private object IsLoginLocker = new object();

        /// <summary>
        /// Supplies the selected sound system and device IDs used by device listing and
        /// ReInitilize.
        /// </summary>
        ColiseumUserProfile _UserProfile = ColiseumUserProfile.GetUserProfile;

        /// <summary>
        /// Fires once per reconnect attempt. ReConnect sets its interval and starts it, and the
        /// tick stops it and calls Connect again. As a DispatcherTimer it ticks on the dispatcher
        /// of the thread that created this instance.
        /// </summary>
        System.Windows.Threading.DispatcherTimer reconnect_timer = new System.Windows.Threading.DispatcherTimer();
        #endregion

        /// <summary>
        /// A null client throws UninitializedVoIPControlException, so no instance exists without a
        /// client. The timer stays disabled until ReConnect needs it.
        /// </summary>
        public VoIPController(ref EvoVoIP v) {
            if (v == null) {
                throw (new UninitializedVoIPControlException("This class should only be created when Evo VoIP is already initilized!"));
            }
            voipclient = v;
            _MaxRetry = Properties.Settings.Default.MaxRetryConnection;
            reconnect_timer.IsEnabled = false;
            reconnect_timer.Tick += new EventHandler(reconnect_timer_Tick);
        }

        /// <summary>
        /// Applies fixed voice defaults; ReInitilize calls it only after a successful sound system
        /// restart.
        /// </summary>
        private void SetDefaultVoiceSetting() {
            voipclient.SetMasterVolume(255);
            voipclient.SetVoiceActivated(true);
            voipclient.SetVoiceActivationLevel(3);
            voipclient.SetDenoising(true);
            voipclient.EnableAGC(true);
            AGC agc = new AGC();
            agc.nGainLevel = 32000;         // 0-32000 targeted output power level (default = 4000 ≈ -29dB)
            agc.nMaxIncrement = 12;         // 0-100dB the maximum gain that can be applied (default = 12)
            agc.nMaxDecrement = -40;        // -100-0dB the maximum loss that can be applied (default = -40)
            agc.nMaxGain = 30;              // 0-90dB the maximum gain allowed (default = 20)
            voipclient.SetAGCSettings(ref agc);
        }

        /// <summary>
        /// Shared teardown for Disconnect and Uninitialize. It always resets the buffer, but it
        /// logs out and disconnects only when the sound system is initialized and the client is
        /// connected, and it returns whether it did so.
        /// </summary>
        private bool invalidate() {

            // The old buffer is replaced with an empty one so entries from a previous connection
            // are not replayed on the next join.
            _userTree.Dispose();
            _userTree = null;
            _userTree = new Multimap<int, int>();


            // If either check fails, nothing is sent and _CurrentSession stays set.
            if (voipclient.IsSoundSystemInitialized() &&
                 voipclient.IsConnected()) {
                log.Debug("Disconnect from VoIP Server");
                _CurrentSession = null;
                voipclient.DoLogout();
                voipclient.Disconnect();
                return true;
            }
            else {
                log.Debug("Unable to disconnect from VoIP Server. You have been disconnected");
                return false;
            }
        }

        #region Public Functions

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <param name="uid">The uid.</param>
        /// <returns></returns>
        public Data.MeetingUser GetUser(int uid) {
            // Returns the pooled object when the ID is present, so callers get the same instance
            // that join and update handling keep current. Otherwise a fresh MeetingUser is built
            // from the client and is not added to the pool.
            if (_UserList != null && _UserList.UserList != null) {
                foreach (MeetingUser u in _UserList.UserList) {
                    if (u.UserID == uid) {
                        return u;
                    }
                }
            }
            return new MeetingUser(voipclient.GetUser(uid));
        }

        /// <summary>
        /// Gets my status.
        /// </summary>
        /// <returns></returns>
        public MeetingStatus GetMyStatus() {
            // Always reads from the client rather than the pool, so the status is the one the
            // client reports for this user's ID.
            MeetingUser u = new MeetingUser(voipclient.GetUser(voipclient.GetMyUserID()));
            return u.Status;
        }

        public bool IsInitilized() {
            return voipclient.IsSoundSystemInitialized();
        }

        #endregion

        #region VoIP Call back Function

        /// <summary>
        /// The login flag is cleared before disconnecting, so user callbacks during teardown go to
        /// the buffer instead of raising events.
        /// </summary>
        void voipclient_OnLoggedOut() {
            lock (IsLoginLocker) {
                _isLogin = false;
            }
            voipclient.Disconnect();
        }

        /// <summary>
        /// Retries while the count is below the limit. With MaxRetryConnection = 3: counts 0, 1 and
        /// 2 lead to waits of 1 s, 2 s and 3 s, and the next loss at count 3 calls
        /// RepairFailHandler.
        /// </summary>
        void voipclient_OnConnectionLost() {
            lock (IsLoginLocker) {
                _isLogin = false;
            }
            if (_CurrentNumTries < _MaxRetry) {
                log.Debug("Connection lost. Sleep for 5 secs before reconnect. ---------- ");
                ReConnect();
            }
            else {
                log.Error("Connection lost! Unable to reconnect");
                RepairFailHandler();
            }
        }

        /// <summary>
        /// Uses the same counter and limit as a lost connection, so failed connects and losses
        /// together count toward one limit until a connect succeeds.
        /// </summary>
        void voipclient_OnConnectFailed() {
            lock (IsLoginLocker) {
                _isLogin = false;
            }
            if (_CurrentNumTries < _MaxRetry) {
                log.Debug("Connection fail. Sleep for 5 secs before reconnect. ---------- ");
                ReConnect();
            }
            else {
                log.Error("Connection fail! Unable to reconnect");
                RepairFailHandler();
            }

        }

        /// <summary>
        /// This function will raise disconnected event when the reconnect functions failed more then given limit.
        /// </summary>
        private void RepairFailHandler() {
            // The state machine moves to disconnected before the event is raised. Disconnected is
            // invoked directly, so a handler must be attached.
            _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.VoIPStateEvent.VoIPDisconnected);

            Disconnected(this);
        }

        /// <summary>
        /// ID 0 is rejected because the buffer walk in voipclient_OnJoinedChannel treats 0 as its
        /// end marker. Before login, only the buffer entry is removed. After login, only removals
        /// in this user's channel change the pool and raise UserLeft with the removed entry.
        /// </summary>
        void voipclient_OnRemoveUser(int nUserID, int nChannelID) {
            if (nUserID == 0) {
                log.Error("Invalid Evo VoIP user. userid = 0");
                return;
            }
            if (!_isLogin) {
                _userTree.Delete(nChannelID, nUserID);
                return;
            }


            if (nChannelID == voipclient.GetMyChannelID() && _UserList != null) {
                UserLeft(this, _UserList.RemoveUser(nUserID));
            }
        }

        /// <summary>
        /// Before login, the user is buffered under whatever channel it was reported in, and only
        /// the joined channel's entries are replayed later. After login, only users in this user's
        /// own channel are added to the pool and announced.
        /// </summary>
        void voipclient_OnAddUser(int nUserID, int nChannelID) {
            if (nUserID == 0) {
                log.Error("Invalid Evo VoIP user. userid = 0");
                return;
            }

            if (!_isLogin) {
                log.Debug("New user is added before I login. User ID: " + nUserID + ". Channel ID: " + nChannelID);
                _userTree.Add(nChannelID, nUserID);
                return;
            }

            if (nChannelID == voipclient.GetMyChannelID() && _UserList != null) {
                log.Debug("New user joins. UserID: " + nUserID);
                _UserList.AddUser(voipclient.GetUser(nUserID));
                UserJoined(this, nUserID);
            }

            // Mutes late joiners while mute-all is active. It is reached only after login because
            // the pre-login branch returns, the channel is not checked here, and the organizer's
            // own ID is excluded.
            if (_CurrentSession.IsOrganizer && _VoiceRequestState == OrganizerRequestState.MUTEALL
                && nUserID != voipclient.GetMyUserID()) {
                ForceUserMute(nUserID);
            }
        }

        /// <summary>
        /// Before login, an update is buffered with the same Add as a join, so a user seen only
        /// through updates is still replayed on join.
        /// </summary>
        void voipclient_OnUpdateUser(int nUserID, int nChannelID) {
            if (nUserID == 0) {
                log.Error("Invalid Evo VoIP user. userid = 0");
                return;
            }
            if (!_isLogin) {
                _userTree.Add(nChannelID, nUserID);
                return;
            }
            if (nChannelID == voipclient.GetMyChannelID() && _UserList != null) {
                _UserList.UpdateUser(voipclient.GetUser(nUserID));
                UserUpdated(this, nUserID);
            }
        }

        /// <summary>
        /// Marks the login, starts a fresh pool, and replays buffered IDs for this channel, then
        /// applies organizer setup and reports the connection.
        /// </summary>
        void voipclient_OnJoinedChannel(int nChannelID) {

            lock (IsLoginLocker) {
                _isLogin = true;
            }

            log.Debug("Successfully login into desired channel. Channel ID: " + nChannelID);
            _UserList = new MeetingUserPool();

            // GetFirstItem and GetNextItem walk this channel's IDs with a cursor in the multimap,
            // and the loop stops when 0 is returned.
            int u = _userTree.GetFirstItem(nChannelID);

            while (u != 0) {
                User user = voipclient.GetUser(u);
                _UserList.AddUser(user);
                u = _userTree.GetNextItem(nChannelID);
            }
            _userTree.Dispose();
            // As organizer it also broadcasts UNMUTE and records RELEASEALL, so a meeting it joins
            // starts with no mute-all in force.
            if (_CurrentSession.IsOrganizer) {
                // The organizer is marked first, so that the others take its requests.
                MeetingStatus status = GetMyStatus();
                status.IsOrganizer = true;
                ChangeStatus(0, status);
                _VoiceRequestState = OrganizerRequestState.RELEASEALL;
                ReleaseMuteAll();
            }
            // The state machine reaches connected before Connected fires with the pool's user
            // count.
            _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.VoIPStateEvent.VoIPConnected);
            Connected(this, UserList.Count);
        }

        /// <summary>
        /// Resetting the counter here makes the retry limit count consecutive failures only. Login
        /// completes in voipclient_OnAccepted.
        /// </summary>
        void voipclient_OnConnectSuccess() {
            log.Debug("Connected. ");
            _CurrentNumTries = 0;
            voipclient.DoLogin(_CurrentSession.UserInformation.Nickname, _CurrentSession.ServerInformation.VoipServerPassword);
        }

        /// <summary>
        /// When no operator password is set, the channel is joined with an empty operator password.
        /// </summary>
        void voipclient_OnAccepted(int nUserID) {
            log.Debug("Login successfully.");
            if (_CurrentSession.ServerInformation.VoIPChannelOpPassword == null) {
                voipclient.DoJoinChannel(_CurrentSession.ServerInformation.VoIPChannelName,
                     _CurrentSession.ServerInformation.VoIPChannelPassword,
                     _CurrentSession.ServerInformation.MeetingTopic, "");
            }
            else {
                voipclient.DoJoinChannel(_CurrentSession.ServerInformation.VoIPChannelName,
              _CurrentSession.ServerInformation.VoIPChannelPassword,
              _CurrentSession.ServerInformation.MeetingTopic, _CurrentSession.ServerInformation.VoIPChannelOpPassword);
            }
        }

        /// <summary>
        /// Counts the try, marks the state as reconnecting, empties the pool and disposes the
        /// buffer. It then waits _CurrentNumTries seconds (1 s, 2 s, 3 s, …) before Connect runs
        /// from the timer tick.
        /// </summary>
        void ReConnect() {
            _CurrentNumTries++;
            _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.VoIPStateEvent.VoIPReconnecting);
            log.Debug("Trying to reconnect to VoIP Server");
            if (_UserList != null) _UserList.Clean();
            if (_userTree != null) _userTree.Dispose();
            reconnect_timer.Interval = TimeSpan.FromSeconds(_CurrentNumTries);
            reconnect_timer.Start();
        }

        /// <summary>
        /// Stopping first makes each ReConnect produce one Connect. The stored session is passed
        /// again.
        /// </summary>
        void reconnect_timer_Tick(object sender, EventArgs e) {
            reconnect_timer.Stop();
            Connect(ref _CurrentSession);
        }
        #endregion

        #region Public Function
        /// <summary>
        /// Connects the specified info.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public bool Connect(ref SessionManager info) {
            // Returns false without touching the client on a null session or an empty nickname,
            // server password or IP. True only means the request was issued; the outcome arrives
            // through the connect callbacks.
            if (info == null) {
                return false;
            }
            if (info.UserInformation.Nickname.Equals(String.Empty) ||
                     info.ServerInformation.VoipServerPassword.Equals(String.Empty) ||
                     info.ServerInformation.VoIPServerIP.Equals(String.Empty)) {
                return false;
            }
            log.Debug("Going to connect to Voip Server:" + info.ServerInformation.VoIPServerIP + " TCP=" + info.ServerInformation.VoIPServerPort + " UDP=" + info.ServerInformation.VoipServerPortUDP);
            // Stored before the attempt so callbacks and timer retries can read it, even when the
            // attempt then fails.
            _CurrentSession = info;
            try {
                if (voipclient.Connect(info.ServerInformation.VoIPServerIP, info.ServerInformation.VoIPServerPort,
     info.ServerInformation.VoipServerPortUDP, 0, 0) == false) {
                    log.Error("Failed to Connect to Voip Server");
                    return false;
                }
                log.Debug("Sending connect event successfully");
            }
            catch (Exception e) {
                // Exceptions from the client become a false result after logging.
                log.Debug("Exception when connecting to server", e);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Disconnects this instance.
        /// </summary>
        /// <returns></returns>
        public bool Disconnect() {
            // False when the client was not connected or the sound system was not initialized,
            // because nothing was sent then.
            return invalidate();
        }
        #endregion


        #region Public Function
        /// <summary>
        /// Sends the message to all.
        /// </summary>
        /// <param name="message">The message.</param>
        public void SendMessageToAll(String message) {
            // Receivers parse channel text for commands, so text equal to MUTE, UNMUTE or
            // END_MEETING, or starting with CHANGE_PRESENTER, is treated as a command and not
            // shown as a message.
            voipclient.DoChannelMessage(message);
        }
        /// <summary>
        /// Sends the message to user.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="UID">The UID.</param>
        public void SendMessageToUser(String message, int UID) {
            voipclient.DoUserMessage(UID, message);
        }
        /// <summary>
        /// Gets my user ID.
        /// </summary>
        /// <returns>An integar of my UID</returns>
        internal int GetMyUserID() {
            return voipclient.GetMyUserID();
        }
        /// <summary>
        /// Changes the status.
        /// </summary>
        /// <param name="StatusMode">The status mode.</param>
        /// <param name="Status">The status.</param>
        internal void ChangeStatus(Int32 StatusMode, MeetingStatus Status) {
            // The status is sent as its ToString text, and this class passes mode 0. Failures are
            // logged and swallowed, so callers cannot tell whether the change applied.
            log.Debug("Change status to " + Status.ToString());
            try {
                voipclient.DoChangeStatus(StatusMode, Status.ToString());
            }
            catch (Exception e) {
                log.Error("Fail to change the status", e);
            }
        }
        /// <summary>
        /// Mutes the me.
        /// </summary>
        /// <param name="ismute">if set to <c>true</c> [ismute].</param>
        internal void MuteMe(Boolean ismute) {
            // Muting turns voice activation off; then IsMuted is published in the user's status so
            // other participants see it.
            voipclient.SetVoiceActivated(!ismute);
            MeetingStatus s = GetUser(GetMyUserID()).Status;
            s.IsMuted = ismute;
            ChangeStatus(0, s);
        }
        /// <summary>
        /// Gets the current input level.
        /// </summary>
        /// <returns></returns>
        internal int GetCurrentInputLevel() {
            return voipclient.GetCurrentInputLevel();
        }

        /// <summary>
        /// Lists the input devices.
        /// </summary>
        /// <returns>An array of input sound devices</returns>
        public List<DeviceInfo> ListInputDevices() {
            // Indexes 0 to count − 1 of the profile's selected sound system are queried for an ID
            // and a name each. A count of 0 gives an empty list.
            int inputsoundcard = voipclient.GetInputDeviceCount(_UserProfile.SelectedSoundSystem);
            List<DeviceInfo> result = new List<DeviceInfo>();
            for (int i = 0; i < inputsoundcard; i++) {
                DeviceInfo d = new DeviceInfo();
                d.deviceid = voipclient.GetInputDeviceID(_UserProfile.SelectedSoundSystem, i);
                d.devicename = voipclient.GetInputDeviceName(_UserProfile.SelectedSoundSystem, i);
                result.Add(d);
            }
            return result;
        }

        /// <summary>
        /// Lists the output devices.
        /// </summary>
        /// <returns>An array of output sound devices</returns>
        public List<DeviceInfo> ListOutputDevices() {
            // Same index walk as ListInputDevices, over output devices.
            int num = voipclient.GetOutputDeviceCount(_UserProfile.SelectedSoundSystem);
            List<DeviceInfo> result = new List<DeviceInfo>();
            for (int i = 0; i < num; i++) {
                DeviceInfo d = new DeviceInfo();
                d.deviceid = voipclient.GetOutputDeviceID(_UserProfile.SelectedSoundSystem, i);
                d.devicename = voipclient.GetOutputDeviceName(_UserProfile.SelectedSoundSystem, i);
                result.Add(d);
            }
            return result;
        }


        internal bool ReInitilize() {
            // Restarts with the profile's sound system and devices. The defaults are applied only
            // when the restart succeeds.
            if (voipclient.RestartSoundSystem(_UserProfile.SelectedSoundSystem,
                    _UserProfile.SelectedInputDeviceID, _UserProfile.SelectedOutputDeviceID)) {
                SetDefaultVoiceSetting();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recording MUTEALL makes voipclient_OnAddUser mute users who join later. Receivers that
        /// are themselves organizer ignore a channel MUTE.
        /// </summary>
        internal void ForceAllToMute() {
            this.SendMessageToAll("MUTE");
            _VoiceRequestState = OrganizerRequestState.MUTEALL;
        }

        internal void ReleaseMuteAll() {
            this.SendMessageToAll("UNMUTE");
            _VoiceRequestState = OrganizerRequestState.RELEASEALL;
        }
        /// <summary>
        /// Sent as a direct message, which the receiver handles in voipclient_OnUserMessage.
        /// _VoiceRequestState is left unchanged.
        /// </summary>
        internal void ForceUserMute(int userid) {
            this.SendMessageToUser("MUTE", userid);
        }

        internal void ForceUserUnmute(int userid) {
            this.SendMessageToUser("UNMUTE", userid);
        }
        #endregion

        #region Voip Call back Function

        /// <summary>
        /// GetUser falls back to the client when the ID is not pooled, so the event still gets a
        /// user object.
        /// </summary>
        void voipclient_OnUserStoppedTalking(int nUserID) {
            if (nUserID == 0) {
                log.Error("Invalid Evo VoIP user. userid = 0");
                return;
            }
            log.Debug("Stop talking. Userid = " + nUserID);
            this.UserStopTalking(GetUser(nUserID));
        }

        void voipclient_OnUserTalking(int nUserID) {
            if (nUserID == 0) {
                log.Error("Invalid Evo VoIP user. userid = 0");
                return;
            }
            log.Debug("Start talking. Userid = " + nUserID);
            this.UserStartTalking(GetUser(nUserID));
        }

        /// <summary>
        /// Direct MUTE or UNMUTE from an organizer changes this user's mute state and raises the
        /// matching event. Unlike the channel path, it does not check whether this user is
        /// organizer. Any other text is raised as a private message.
        /// </summary>
        void voipclient_OnUserMessage(int nUserID, string szMessage) {
            if (nUserID == 0) {
                log.Error("Invalid Evo VoIP user. userid = 0");
                return;
            }

            // Mute requests count only from the organizer.
            if ((szMessage.Equals("MUTE") || szMessage.Equals("UNMUTE")) && !GetUser(nUserID).Status.IsOrganizer) {
                log.Warn("Ignored a mute request from a user who is not the organizer. userid = " + nUserID);
                return;
            }

            if (szMessage.Equals("MUTE")) {
                this.MuteMe(true);
                MuteRequested();
            }
            else if (szMessage.Equals("UNMUTE")) {
                this.MuteMe(false);
                UnmuteRequested();
            }
            else {

                this.PrivateMessageReceived(nUserID, szMessage);
            }
        }

        /// <summary>
        /// Messages for other channels are dropped. The organizer check uses the sender's current
        /// status from GetUser.
        /// </summary>
        void voipclient_OnChannelMessage(int nChannelID, int nFromUserID, string szMessage) {
            if (nFromUserID == 0) {
                log.Error("Invalid Evo VoIP user. userid = 0");
                return;
            }

            if (nChannelID == voipclient.GetMyChannelID()) {

                // Meeting requests count only from the organizer.
                if ((szMessage.Equals("END_MEETING") || szMessage.StartsWith("CHANGE_PRESENTER") || szMessage.Equals("MUTE") || szMessage.Equals("UNMUTE"))
                    && !GetUser(nFromUserID).Status.IsOrganizer) {
                    log.Warn("Ignored a meeting request from a user who is not the organizer. userid = " + nFromUserID);
                    return;
                }

                if (szMessage.Equals("END_MEETING")) {
                    log.Debug("Receive END_MEETING request from Organizer. Start disconnecting now");
                    MeetingEnded();
                }
                else if (szMessage.StartsWith("CHANGE_PRESENTER")) {
                    // "CHANGE_PRESENTER:42" splits into ["CHANGE_PRESENTER", "42"] and gives 42. A
                    // message with no ':' or with a non-numeric ID throws, is caught, and passes
                    // -1.
                    String[] parts = szMessage.Split(':');
                    int presenterid = -1;
                    try {
                        presenterid = Int32.Parse(parts[1]);
                    }
                    catch {
                        presenterid = -1;
                    }

                    PresenterChanged(presenterid);
                }
                else if (szMessage.Equals("MUTE")) {
                    // An organizer that receives a channel MUTE or UNMUTE leaves its own voice
                    // state unchanged.
                    if (!_CurrentSession.IsOrganizer) {
                        this.MuteMe(true);
                        MuteRequested();
                    }
                }
                else if (szMessage.Equals("UNMUTE")) {
                    if (!_CurrentSession.IsOrganizer) {

                        this.MuteMe(false);
                        UnmuteRequested();
                    }
                }
                else {
                    //It is a normal message. 
                    MessageReceived(nFromUserID, szMessage);
                }
            }
        }
        #endregion

        #region Voip Function
        /// <summary>
        /// One logger for the class, named after the declaring type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public bool InitializeAndConnect(ref SessionManager info) {
            // Connect is attempted only when Initialize returns true, so false means either step
            // failed.
            return Initialize() && Connect(ref info);
        }

        public bool ValidateInputDeviceID(int id) {
            // Always checks against SOUND_3D_VECTORSOUND devices, not the profile's selected sound
            // system used by ListInputDevices.
            int inputsoundcard = voipclient.GetInputDeviceCount((int)SoundSystem.SOUND_3D_VECTORSOUND);
            bool result = false;
            for (int i = 0; i < inputsoundcard; i++) {
                if (id == voipclient.GetInputDeviceID((int)SoundSystem.SOUND_3D_VECTORSOUND, i)) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public bool ValidateOutputDeviceID(int id) {
            // Same check as ValidateInputDeviceID over output devices, also fixed to
            // SOUND_3D_VECTORSOUND.
            int outputsoundcard = voipclient.GetOutputDeviceCount((int)SoundSystem.SOUND_3D_VECTORSOUND);
            bool result = false;
            for (int i = 0; i < outputsoundcard; i++) {
                if (id == voipclient.GetOutputDeviceID((int)SoundSystem.SOUND_3D_VECTORSOUND, i)) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public bool Uninitialize() {
            // invalidate runs first, so logout happens while the sound system is still up. True
            // requires the system to have been initialized and the shutdown to succeed.
            invalidate();
            if (voipclient.IsSoundSystemInitialized() == true) {
                if (voipclient.ShutdownSoundSystem() == true) {
                    log.Debug("voice system is shutdown");
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region IDisposable Members

        public void Dispose() {
            // Releases the pool and buffer, shuts the sound system down if it is up, closes the
            // client, and drops all references; invalidate is not called, so no logout is sent.
            if (_UserList != null) _UserList.Clean();
            if (_userTree != null) _userTree.Dispose();

            if (voipclient.IsSoundSystemInitialized()) {
                if (voipclient.ShutdownSoundSystem()) {
                    log.Debug("voice system is shutdown");
                }
            }
            voipclient.CloseVoIP();
            voipclient = null;
            _userTree = null;
            _UserList = null;
        }

        #endregion
    }
}
