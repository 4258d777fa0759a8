namespace iC3D_Client.ColiseumServices {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ColiseumMeeting", Namespace="http://bribenor.com/DataContract")]
    [System.SerializableAttribute()]
    public partial class ColiseumMeeting : object {
        private int ContentIDField;
        private System.DateTime EndTimeField;
        private bool IsRecurringMeetingField;
        private System.DateTime StartTimeField;
        private string SubjectField;
        private int UserIDField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ContentID {
            get {
                return this.ContentIDField;
            }
            set {
                this.ContentIDField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndTime {
            get {
                return this.EndTimeField;
            }
            set {
                this.EndTimeField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRecurringMeeting {
            get {
                return this.IsRecurringMeetingField;
            }
            set {
                this.IsRecurringMeetingField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartTime {
            get {
                return this.StartTimeField;
            }
            set {
                this.StartTimeField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Subject {
            get {
                return this.SubjectField;
            }
            set {
                this.SubjectField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get {
                return this.UserIDField;
            }
            set {
                this.UserIDField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MeetingSession", Namespace="http://bribenor.com/DataContract")]
    [System.SerializableAttribute()]
    public partial class MeetingSession : object {
        private ColiseumServerInformation ColiseumServerInformationField;
        private int ContentIDField;
        private string ContentURLField;
        private VoipServerInformation VoipServerInformationField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ColiseumServerInformation ColiseumServerInformation {
            get {
                return this.ColiseumServerInformationField;
            }
            set {
                this.ColiseumServerInformationField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ContentID {
            get {
                return this.ContentIDField;
            }
            set {
                this.ContentIDField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContentURL {
            get {
                return this.ContentURLField;
            }
            set {
                this.ContentURLField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VoipServerInformation VoipServerInformation {
            get {
                return this.VoipServerInformationField;
            }
            set {
                this.VoipServerInformationField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ColiseumServerInformation", Namespace="http://bribenor.com/DataContract")]
    [System.SerializableAttribute()]
    public partial class ColiseumServerInformation : object {
        private string ServerIPAddressField;
        private int TCPPortField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServerIPAddress {
            get {
                return this.ServerIPAddressField;
            }
            set {
                this.ServerIPAddressField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TCPPort {
            get {
                return this.TCPPortField;
            }
            set {
                this.TCPPortField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VoipServerInformation", Namespace="http://bribenor.com/DataContract")]
    [System.SerializableAttribute()]
    public partial class VoipServerInformation : object {
        private string ChannelNameField;
        private string ChannelOperatorPasswordField;
        private string ChannelPasswordField;
        private string ServerIPAddressField;
        private string ServerPasswordField;
        private int TCPPortField;
        private int UDPPortField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ChannelName {
            get {
                return this.ChannelNameField;
            }
            set {
                this.ChannelNameField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ChannelOperatorPassword {
            get {
                return this.ChannelOperatorPasswordField;
            }
            set {
                this.ChannelOperatorPasswordField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ChannelPassword {
            get {
                return this.ChannelPasswordField;
            }
            set {
                this.ChannelPasswordField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServerIPAddress {
            get {
                return this.ServerIPAddressField;
            }
            set {
                this.ServerIPAddressField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServerPassword {
            get {
                return this.ServerPasswordField;
            }
            set {
                this.ServerPasswordField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TCPPort {
            get {
                return this.TCPPortField;
            }
            set {
                this.TCPPortField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UDPPort {
            get {
                return this.UDPPortField;
            }
            set {
                this.UDPPortField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MeetingSessionException", Namespace="http://bribenor.com/FaultContract")]
    [System.SerializableAttribute()]
    public partial class MeetingSessionException : object {
        private MeetingSessionErrorCode ErrorCodeField;
        private string ErrorMessageField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MeetingSessionErrorCode ErrorCode {
            get {
                return this.ErrorCodeField;
            }
            set {
                this.ErrorCodeField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                this.ErrorMessageField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MeetingMgmtException", Namespace="http://bribenor.com/FaultContract")]
    [System.SerializableAttribute()]
    public partial class MeetingMgmtException : object {
        private MeetingMgmtErrorCode ErrorCodeField;
        private string ErrorMessageField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MeetingMgmtErrorCode ErrorCode {
            get {
                return this.ErrorCodeField;
            }
            set {
                this.ErrorCodeField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                this.ErrorMessageField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ScheduleMeetingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public ScheduleMeetingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class StartMeetingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public StartMeetingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public MeetingSession Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MeetingSession)(this.results[0]));
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class JoinMeetingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public JoinMeetingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public MeetingSession Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MeetingSession)(this.results[0]));
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GenerateJoinMeetingLinkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GenerateJoinMeetingLinkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
