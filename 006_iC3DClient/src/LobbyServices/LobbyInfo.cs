#pragma warning disable 1591

namespace iC3D_Client.LobbyServices {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LobbyInfo {
        
        private string multiUser_ServerIPField;
        
        private int multiUser_TCPPortField;
        
        private string spaceURLField;
        
        private string voIP_ChannelNameField;
        
        private string voIP_ChannelOperatorPasswordField;
        
        private string voIP_ChannelPasswordField;
        
        private string voIP_ServerIPField;
        
        private string voIP_ServerPasswordField;
        
        private int voIP_TCPPortField;
        
        private int voIP_UDPPortField;
        
        /// <remarks/>
        public string MultiUser_ServerIP {
            get {
                return this.multiUser_ServerIPField;
            }
            set {
                this.multiUser_ServerIPField = value;
            }
        }
        
        /// <remarks/>
        public int MultiUser_TCPPort {
            get {
                return this.multiUser_TCPPortField;
            }
            set {
                this.multiUser_TCPPortField = value;
            }
        }
        
        /// <remarks/>
        public string SpaceURL {
            get {
                return this.spaceURLField;
            }
            set {
                this.spaceURLField = value;
            }
        }
        
        /// <remarks/>
        public string VoIP_ChannelName {
            get {
                return this.voIP_ChannelNameField;
            }
            set {
                this.voIP_ChannelNameField = value;
            }
        }
        
        /// <remarks/>
        public string VoIP_ChannelOperatorPassword {
            get {
                return this.voIP_ChannelOperatorPasswordField;
            }
            set {
                this.voIP_ChannelOperatorPasswordField = value;
            }
        }
        
        /// <remarks/>
        public string VoIP_ChannelPassword {
            get {
                return this.voIP_ChannelPasswordField;
            }
            set {
                this.voIP_ChannelPasswordField = value;
            }
        }
        
        /// <remarks/>
        public string VoIP_ServerIP {
            get {
                return this.voIP_ServerIPField;
            }
            set {
                this.voIP_ServerIPField = value;
            }
        }
        
        /// <remarks/>
        public string VoIP_ServerPassword {
            get {
                return this.voIP_ServerPasswordField;
            }
            set {
                this.voIP_ServerPasswordField = value;
            }
        }
        
        /// <remarks/>
        public int VoIP_TCPPort {
            get {
                return this.voIP_TCPPortField;
            }
            set {
                this.voIP_TCPPortField = value;
            }
        }
        
        /// <remarks/>
        public int VoIP_UDPPort {
            get {
                return this.voIP_UDPPortField;
            }
            set {
                this.voIP_UDPPortField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class JoinLobbyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal JoinLobbyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public LobbyInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LobbyInfo)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class StartMeetingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StartMeetingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public LobbyInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LobbyInfo)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RejoinMeetingAsOrganizerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RejoinMeetingAsOrganizerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public LobbyInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LobbyInfo)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LeaveMeetingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LeaveMeetingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public Error Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Error)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetConnectionCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetConnectionCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
