namespace iC3D_Client.ColiseumServices {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MeetingServiceClient : System.ServiceModel.ClientBase<IMeetingService>, IMeetingService {
        private System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate onBeginScheduleMeetingDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate onEndScheduleMeetingDelegate;
        private System.Threading.SendOrPostCallback onScheduleMeetingCompletedDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate onBeginStartMeetingDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate onEndStartMeetingDelegate;
        private System.Threading.SendOrPostCallback onStartMeetingCompletedDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate onBeginJoinMeetingDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate onEndJoinMeetingDelegate;
        private System.Threading.SendOrPostCallback onJoinMeetingCompletedDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate onBeginEndMeetingDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate onEndEndMeetingDelegate;
        private System.Threading.SendOrPostCallback onEndMeetingCompletedDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate onBeginLeaveMeetingDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate onEndLeaveMeetingDelegate;
        private System.Threading.SendOrPostCallback onLeaveMeetingCompletedDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate onBeginStartMonitoringMeetingSessionDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate onEndStartMonitoringMeetingSessionDelegate;
        private System.Threading.SendOrPostCallback onStartMonitoringMeetingSessionCompletedDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate onBeginVoipSessionEndedDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate onEndVoipSessionEndedDelegate;
        private System.Threading.SendOrPostCallback onVoipSessionEndedCompletedDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate onBeginGenerateJoinMeetingLinkDelegate;
        private System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate onEndGenerateJoinMeetingLinkDelegate;
        private System.Threading.SendOrPostCallback onGenerateJoinMeetingLinkCompletedDelegate;
        public event System.EventHandler<ScheduleMeetingCompletedEventArgs> ScheduleMeetingCompleted;
        public event System.EventHandler<StartMeetingCompletedEventArgs> StartMeetingCompleted;
        public event System.EventHandler<JoinMeetingCompletedEventArgs> JoinMeetingCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EndMeetingCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LeaveMeetingCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StartMonitoringMeetingSessionCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> VoipSessionEndedCompleted;
        public event System.EventHandler<GenerateJoinMeetingLinkCompletedEventArgs> GenerateJoinMeetingLinkCompleted;
        public MeetingServiceClient() {
        }
        public MeetingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        public MeetingServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public MeetingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public MeetingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        public int ScheduleMeeting(ColiseumMeeting colmeeting) {
            return base.Channel.ScheduleMeeting(colmeeting);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginScheduleMeeting(ColiseumMeeting colmeeting, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginScheduleMeeting(colmeeting, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndScheduleMeeting(System.IAsyncResult result) {
            return base.Channel.EndScheduleMeeting(result);
        }
        private System.IAsyncResult OnBeginScheduleMeeting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ColiseumMeeting colmeeting = ((ColiseumMeeting)(inValues[0]));
            return this.BeginScheduleMeeting(colmeeting, callback, asyncState);
        }
        private object[] OnEndScheduleMeeting(System.IAsyncResult result) {
            int retVal = this.EndScheduleMeeting(result);
            return new object[] {
                    retVal};
        }
        private void OnScheduleMeetingCompleted(object state) {
            if ((this.ScheduleMeetingCompleted != null)) {
                System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs)(state));
                this.ScheduleMeetingCompleted(this, new ScheduleMeetingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void ScheduleMeetingAsync(ColiseumMeeting colmeeting) {
            this.ScheduleMeetingAsync(colmeeting, null);
        }
        public void ScheduleMeetingAsync(ColiseumMeeting colmeeting, object userState) {
            if ((this.onBeginScheduleMeetingDelegate == null)) {
                this.onBeginScheduleMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate(this.OnBeginScheduleMeeting);
            }
            if ((this.onEndScheduleMeetingDelegate == null)) {
                this.onEndScheduleMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate(this.OnEndScheduleMeeting);
            }
            if ((this.onScheduleMeetingCompletedDelegate == null)) {
                this.onScheduleMeetingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnScheduleMeetingCompleted);
            }
            base.InvokeAsync(this.onBeginScheduleMeetingDelegate, new object[] {
                        colmeeting}, this.onEndScheduleMeetingDelegate, this.onScheduleMeetingCompletedDelegate, userState);
        }
        public MeetingSession StartMeeting(int MeetingID, int UserID, string Password) {
            return base.Channel.StartMeeting(MeetingID, UserID, Password);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartMeeting(int MeetingID, int UserID, string Password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartMeeting(MeetingID, UserID, Password, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MeetingSession EndStartMeeting(System.IAsyncResult result) {
            return base.Channel.EndStartMeeting(result);
        }
        private System.IAsyncResult OnBeginStartMeeting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int MeetingID = ((int)(inValues[0]));
            int UserID = ((int)(inValues[1]));
            string Password = ((string)(inValues[2]));
            return this.BeginStartMeeting(MeetingID, UserID, Password, callback, asyncState);
        }
        private object[] OnEndStartMeeting(System.IAsyncResult result) {
            MeetingSession retVal = this.EndStartMeeting(result);
            return new object[] {
                    retVal};
        }
        private void OnStartMeetingCompleted(object state) {
            if ((this.StartMeetingCompleted != null)) {
                System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs)(state));
                this.StartMeetingCompleted(this, new StartMeetingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void StartMeetingAsync(int MeetingID, int UserID, string Password) {
            this.StartMeetingAsync(MeetingID, UserID, Password, null);
        }
        public void StartMeetingAsync(int MeetingID, int UserID, string Password, object userState) {
            if ((this.onBeginStartMeetingDelegate == null)) {
                this.onBeginStartMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate(this.OnBeginStartMeeting);
            }
            if ((this.onEndStartMeetingDelegate == null)) {
                this.onEndStartMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate(this.OnEndStartMeeting);
            }
            if ((this.onStartMeetingCompletedDelegate == null)) {
                this.onStartMeetingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartMeetingCompleted);
            }
            base.InvokeAsync(this.onBeginStartMeetingDelegate, new object[] {
                        MeetingID,
                        UserID,
                        Password}, this.onEndStartMeetingDelegate, this.onStartMeetingCompletedDelegate, userState);
        }
        public MeetingSession JoinMeeting(int MeetingID, string Password, string Username, string email) {
            return base.Channel.JoinMeeting(MeetingID, Password, Username, email);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginJoinMeeting(int MeetingID, string Password, string Username, string email, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginJoinMeeting(MeetingID, Password, Username, email, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MeetingSession EndJoinMeeting(System.IAsyncResult result) {
            return base.Channel.EndJoinMeeting(result);
        }
        private System.IAsyncResult OnBeginJoinMeeting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int MeetingID = ((int)(inValues[0]));
            string Password = ((string)(inValues[1]));
            string Username = ((string)(inValues[2]));
            string email = ((string)(inValues[3]));
            return this.BeginJoinMeeting(MeetingID, Password, Username, email, callback, asyncState);
        }
        private object[] OnEndJoinMeeting(System.IAsyncResult result) {
            MeetingSession retVal = this.EndJoinMeeting(result);
            return new object[] {
                    retVal};
        }
        private void OnJoinMeetingCompleted(object state) {
            if ((this.JoinMeetingCompleted != null)) {
                System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs)(state));
                this.JoinMeetingCompleted(this, new JoinMeetingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void JoinMeetingAsync(int MeetingID, string Password, string Username, string email) {
            this.JoinMeetingAsync(MeetingID, Password, Username, email, null);
        }
        public void JoinMeetingAsync(int MeetingID, string Password, string Username, string email, object userState) {
            if ((this.onBeginJoinMeetingDelegate == null)) {
                this.onBeginJoinMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate(this.OnBeginJoinMeeting);
            }
            if ((this.onEndJoinMeetingDelegate == null)) {
                this.onEndJoinMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate(this.OnEndJoinMeeting);
            }
            if ((this.onJoinMeetingCompletedDelegate == null)) {
                this.onJoinMeetingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnJoinMeetingCompleted);
            }
            base.InvokeAsync(this.onBeginJoinMeetingDelegate, new object[] {
                        MeetingID,
                        Password,
                        Username,
                        email}, this.onEndJoinMeetingDelegate, this.onJoinMeetingCompletedDelegate, userState);
        }
        public void EndMeeting(int MeetingID, int UserID, string Password) {
            base.Channel.EndMeeting(MeetingID, UserID, Password);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEndMeeting(int MeetingID, int UserID, string Password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEndMeeting(MeetingID, UserID, Password, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEndMeeting(System.IAsyncResult result) {
            base.Channel.EndEndMeeting(result);
        }
        private System.IAsyncResult OnBeginEndMeeting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int MeetingID = ((int)(inValues[0]));
            int UserID = ((int)(inValues[1]));
            string Password = ((string)(inValues[2]));
            return this.BeginEndMeeting(MeetingID, UserID, Password, callback, asyncState);
        }
        private object[] OnEndEndMeeting(System.IAsyncResult result) {
            this.EndEndMeeting(result);
            return null;
        }
        private void OnEndMeetingCompleted(object state) {
            if ((this.EndMeetingCompleted != null)) {
                System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs)(state));
                this.EndMeetingCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        public void EndMeetingAsync(int MeetingID, int UserID, string Password) {
            this.EndMeetingAsync(MeetingID, UserID, Password, null);
        }
        public void EndMeetingAsync(int MeetingID, int UserID, string Password, object userState) {
            if ((this.onBeginEndMeetingDelegate == null)) {
                this.onBeginEndMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate(this.OnBeginEndMeeting);
            }
            if ((this.onEndEndMeetingDelegate == null)) {
                this.onEndEndMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate(this.OnEndEndMeeting);
            }
            if ((this.onEndMeetingCompletedDelegate == null)) {
                this.onEndMeetingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEndMeetingCompleted);
            }
            base.InvokeAsync(this.onBeginEndMeetingDelegate, new object[] {
                        MeetingID,
                        UserID,
                        Password}, this.onEndEndMeetingDelegate, this.onEndMeetingCompletedDelegate, userState);
        }
        public void LeaveMeeting(int MeetingID, string Username, string email) {
            base.Channel.LeaveMeeting(MeetingID, Username, email);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLeaveMeeting(int MeetingID, string Username, string email, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLeaveMeeting(MeetingID, Username, email, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLeaveMeeting(System.IAsyncResult result) {
            base.Channel.EndLeaveMeeting(result);
        }
        private System.IAsyncResult OnBeginLeaveMeeting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int MeetingID = ((int)(inValues[0]));
            string Username = ((string)(inValues[1]));
            string email = ((string)(inValues[2]));
            return this.BeginLeaveMeeting(MeetingID, Username, email, callback, asyncState);
        }
        private object[] OnEndLeaveMeeting(System.IAsyncResult result) {
            this.EndLeaveMeeting(result);
            return null;
        }
        private void OnLeaveMeetingCompleted(object state) {
            if ((this.LeaveMeetingCompleted != null)) {
                System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs)(state));
                this.LeaveMeetingCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        public void LeaveMeetingAsync(int MeetingID, string Username, string email) {
            this.LeaveMeetingAsync(MeetingID, Username, email, null);
        }
        public void LeaveMeetingAsync(int MeetingID, string Username, string email, object userState) {
            if ((this.onBeginLeaveMeetingDelegate == null)) {
                this.onBeginLeaveMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate(this.OnBeginLeaveMeeting);
            }
            if ((this.onEndLeaveMeetingDelegate == null)) {
                this.onEndLeaveMeetingDelegate = new System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate(this.OnEndLeaveMeeting);
            }
            if ((this.onLeaveMeetingCompletedDelegate == null)) {
                this.onLeaveMeetingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLeaveMeetingCompleted);
            }
            base.InvokeAsync(this.onBeginLeaveMeetingDelegate, new object[] {
                        MeetingID,
                        Username,
                        email}, this.onEndLeaveMeetingDelegate, this.onLeaveMeetingCompletedDelegate, userState);
        }
        public void StartMonitoringMeetingSession(int VoipUserID, int VoipChannelID, string VoipChannelName) {
            base.Channel.StartMonitoringMeetingSession(VoipUserID, VoipChannelID, VoipChannelName);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartMonitoringMeetingSession(int VoipUserID, int VoipChannelID, string VoipChannelName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartMonitoringMeetingSession(VoipUserID, VoipChannelID, VoipChannelName, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndStartMonitoringMeetingSession(System.IAsyncResult result) {
            base.Channel.EndStartMonitoringMeetingSession(result);
        }
        private System.IAsyncResult OnBeginStartMonitoringMeetingSession(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int VoipUserID = ((int)(inValues[0]));
            int VoipChannelID = ((int)(inValues[1]));
            string VoipChannelName = ((string)(inValues[2]));
            return this.BeginStartMonitoringMeetingSession(VoipUserID, VoipChannelID, VoipChannelName, callback, asyncState);
        }
        private object[] OnEndStartMonitoringMeetingSession(System.IAsyncResult result) {
            this.EndStartMonitoringMeetingSession(result);
            return null;
        }
        private void OnStartMonitoringMeetingSessionCompleted(object state) {
            if ((this.StartMonitoringMeetingSessionCompleted != null)) {
                System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs)(state));
                this.StartMonitoringMeetingSessionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        public void StartMonitoringMeetingSessionAsync(int VoipUserID, int VoipChannelID, string VoipChannelName) {
            this.StartMonitoringMeetingSessionAsync(VoipUserID, VoipChannelID, VoipChannelName, null);
        }
        public void StartMonitoringMeetingSessionAsync(int VoipUserID, int VoipChannelID, string VoipChannelName, object userState) {
            if ((this.onBeginStartMonitoringMeetingSessionDelegate == null)) {
                this.onBeginStartMonitoringMeetingSessionDelegate = new System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate(this.OnBeginStartMonitoringMeetingSession);
            }
            if ((this.onEndStartMonitoringMeetingSessionDelegate == null)) {
                this.onEndStartMonitoringMeetingSessionDelegate = new System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate(this.OnEndStartMonitoringMeetingSession);
            }
            if ((this.onStartMonitoringMeetingSessionCompletedDelegate == null)) {
                this.onStartMonitoringMeetingSessionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartMonitoringMeetingSessionCompleted);
            }
            base.InvokeAsync(this.onBeginStartMonitoringMeetingSessionDelegate, new object[] {
                        VoipUserID,
                        VoipChannelID,
                        VoipChannelName}, this.onEndStartMonitoringMeetingSessionDelegate, this.onStartMonitoringMeetingSessionCompletedDelegate, userState);
        }
        public void VoipSessionEnded(int VoipUserID, int VoipChannelID, string VoipChannelName) {
            base.Channel.VoipSessionEnded(VoipUserID, VoipChannelID, VoipChannelName);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginVoipSessionEnded(int VoipUserID, int VoipChannelID, string VoipChannelName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginVoipSessionEnded(VoipUserID, VoipChannelID, VoipChannelName, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndVoipSessionEnded(System.IAsyncResult result) {
            base.Channel.EndVoipSessionEnded(result);
        }
        private System.IAsyncResult OnBeginVoipSessionEnded(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int VoipUserID = ((int)(inValues[0]));
            int VoipChannelID = ((int)(inValues[1]));
            string VoipChannelName = ((string)(inValues[2]));
            return this.BeginVoipSessionEnded(VoipUserID, VoipChannelID, VoipChannelName, callback, asyncState);
        }
        private object[] OnEndVoipSessionEnded(System.IAsyncResult result) {
            this.EndVoipSessionEnded(result);
            return null;
        }
        private void OnVoipSessionEndedCompleted(object state) {
            if ((this.VoipSessionEndedCompleted != null)) {
                System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs)(state));
                this.VoipSessionEndedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        public void VoipSessionEndedAsync(int VoipUserID, int VoipChannelID, string VoipChannelName) {
            this.VoipSessionEndedAsync(VoipUserID, VoipChannelID, VoipChannelName, null);
        }
        public void VoipSessionEndedAsync(int VoipUserID, int VoipChannelID, string VoipChannelName, object userState) {
            if ((this.onBeginVoipSessionEndedDelegate == null)) {
                this.onBeginVoipSessionEndedDelegate = new System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate(this.OnBeginVoipSessionEnded);
            }
            if ((this.onEndVoipSessionEndedDelegate == null)) {
                this.onEndVoipSessionEndedDelegate = new System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate(this.OnEndVoipSessionEnded);
            }
            if ((this.onVoipSessionEndedCompletedDelegate == null)) {
                this.onVoipSessionEndedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnVoipSessionEndedCompleted);
            }
            base.InvokeAsync(this.onBeginVoipSessionEndedDelegate, new object[] {
                        VoipUserID,
                        VoipChannelID,
                        VoipChannelName}, this.onEndVoipSessionEndedDelegate, this.onVoipSessionEndedCompletedDelegate, userState);
        }
        public string GenerateJoinMeetingLink(int MeetingID) {
            return base.Channel.GenerateJoinMeetingLink(MeetingID);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGenerateJoinMeetingLink(int MeetingID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGenerateJoinMeetingLink(MeetingID, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGenerateJoinMeetingLink(System.IAsyncResult result) {
            return base.Channel.EndGenerateJoinMeetingLink(result);
        }
        private System.IAsyncResult OnBeginGenerateJoinMeetingLink(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int MeetingID = ((int)(inValues[0]));
            return this.BeginGenerateJoinMeetingLink(MeetingID, callback, asyncState);
        }
        private object[] OnEndGenerateJoinMeetingLink(System.IAsyncResult result) {
            string retVal = this.EndGenerateJoinMeetingLink(result);
            return new object[] {
                    retVal};
        }
        private void OnGenerateJoinMeetingLinkCompleted(object state) {
            if ((this.GenerateJoinMeetingLinkCompleted != null)) {
                System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMeetingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GenerateJoinMeetingLinkCompleted(this, new GenerateJoinMeetingLinkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GenerateJoinMeetingLinkAsync(int MeetingID) {
            this.GenerateJoinMeetingLinkAsync(MeetingID, null);
        }
        public void GenerateJoinMeetingLinkAsync(int MeetingID, object userState) {
            if ((this.onBeginGenerateJoinMeetingLinkDelegate == null)) {
                this.onBeginGenerateJoinMeetingLinkDelegate = new System.ServiceModel.ClientBase<IMeetingService>.BeginOperationDelegate(this.OnBeginGenerateJoinMeetingLink);
            }
            if ((this.onEndGenerateJoinMeetingLinkDelegate == null)) {
                this.onEndGenerateJoinMeetingLinkDelegate = new System.ServiceModel.ClientBase<IMeetingService>.EndOperationDelegate(this.OnEndGenerateJoinMeetingLink);
            }
            if ((this.onGenerateJoinMeetingLinkCompletedDelegate == null)) {
                this.onGenerateJoinMeetingLinkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGenerateJoinMeetingLinkCompleted);
            }
            base.InvokeAsync(this.onBeginGenerateJoinMeetingLinkDelegate, new object[] {
                        MeetingID}, this.onEndGenerateJoinMeetingLinkDelegate, this.onGenerateJoinMeetingLinkCompletedDelegate, userState);
        }
    }
}
