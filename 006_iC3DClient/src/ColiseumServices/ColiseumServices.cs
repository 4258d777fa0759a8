namespace iC3D_Client.ColiseumServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ColiseumServices.IMeetingService")]
    public interface IMeetingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMeetingService/ScheduleMeeting", ReplyAction="http://tempuri.org/IMeetingService/ScheduleMeetingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(MeetingMgmtException), Action="http://tempuri.org/IMeetingService/ScheduleMeetingMeetingMgmtExceptionFault", Name="MeetingMgmtException", Namespace="http://bribenor.com/FaultContract")]
        int ScheduleMeeting(ColiseumMeeting colmeeting);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMeetingService/ScheduleMeeting", ReplyAction="http://tempuri.org/IMeetingService/ScheduleMeetingResponse")]
        System.IAsyncResult BeginScheduleMeeting(ColiseumMeeting colmeeting, System.AsyncCallback callback, object asyncState);
        
        int EndScheduleMeeting(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMeetingService/StartMeeting", ReplyAction="http://tempuri.org/IMeetingService/StartMeetingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(MeetingSessionException), Action="http://tempuri.org/IMeetingService/StartMeetingMeetingSessionExceptionFault", Name="MeetingSessionException", Namespace="http://bribenor.com/FaultContract")]
        MeetingSession StartMeeting(int MeetingID, int UserID, string Password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMeetingService/StartMeeting", ReplyAction="http://tempuri.org/IMeetingService/StartMeetingResponse")]
        System.IAsyncResult BeginStartMeeting(int MeetingID, int UserID, string Password, System.AsyncCallback callback, object asyncState);
        
        MeetingSession EndStartMeeting(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMeetingService/JoinMeeting", ReplyAction="http://tempuri.org/IMeetingService/JoinMeetingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(MeetingSessionException), Action="http://tempuri.org/IMeetingService/JoinMeetingMeetingSessionExceptionFault", Name="MeetingSessionException", Namespace="http://bribenor.com/FaultContract")]
        MeetingSession JoinMeeting(int MeetingID, string Password, string Username, string email);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMeetingService/JoinMeeting", ReplyAction="http://tempuri.org/IMeetingService/JoinMeetingResponse")]
        System.IAsyncResult BeginJoinMeeting(int MeetingID, string Password, string Username, string email, System.AsyncCallback callback, object asyncState);
        
        MeetingSession EndJoinMeeting(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMeetingService/EndMeeting", ReplyAction="http://tempuri.org/IMeetingService/EndMeetingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(MeetingSessionException), Action="http://tempuri.org/IMeetingService/EndMeetingMeetingSessionExceptionFault", Name="MeetingSessionException", Namespace="http://bribenor.com/FaultContract")]
        void EndMeeting(int MeetingID, int UserID, string Password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMeetingService/EndMeeting", ReplyAction="http://tempuri.org/IMeetingService/EndMeetingResponse")]
        System.IAsyncResult BeginEndMeeting(int MeetingID, int UserID, string Password, System.AsyncCallback callback, object asyncState);
        
        void EndEndMeeting(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMeetingService/LeaveMeeting", ReplyAction="http://tempuri.org/IMeetingService/LeaveMeetingResponse")]
        void LeaveMeeting(int MeetingID, string Username, string email);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMeetingService/LeaveMeeting", ReplyAction="http://tempuri.org/IMeetingService/LeaveMeetingResponse")]
        System.IAsyncResult BeginLeaveMeeting(int MeetingID, string Username, string email, System.AsyncCallback callback, object asyncState);
        
        void EndLeaveMeeting(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMeetingService/StartMonitoringMeetingSession", ReplyAction="http://tempuri.org/IMeetingService/StartMonitoringMeetingSessionResponse")]
        void StartMonitoringMeetingSession(int VoipUserID, int VoipChannelID, string VoipChannelName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMeetingService/StartMonitoringMeetingSession", ReplyAction="http://tempuri.org/IMeetingService/StartMonitoringMeetingSessionResponse")]
        System.IAsyncResult BeginStartMonitoringMeetingSession(int VoipUserID, int VoipChannelID, string VoipChannelName, System.AsyncCallback callback, object asyncState);
        
        void EndStartMonitoringMeetingSession(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMeetingService/VoipSessionEnded", ReplyAction="http://tempuri.org/IMeetingService/VoipSessionEndedResponse")]
        void VoipSessionEnded(int VoipUserID, int VoipChannelID, string VoipChannelName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMeetingService/VoipSessionEnded", ReplyAction="http://tempuri.org/IMeetingService/VoipSessionEndedResponse")]
        System.IAsyncResult BeginVoipSessionEnded(int VoipUserID, int VoipChannelID, string VoipChannelName, System.AsyncCallback callback, object asyncState);
        
        void EndVoipSessionEnded(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMeetingService/GenerateJoinMeetingLink", ReplyAction="http://tempuri.org/IMeetingService/GenerateJoinMeetingLinkResponse")]
        string GenerateJoinMeetingLink(int MeetingID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMeetingService/GenerateJoinMeetingLink", ReplyAction="http://tempuri.org/IMeetingService/GenerateJoinMeetingLinkResponse")]
        System.IAsyncResult BeginGenerateJoinMeetingLink(int MeetingID, System.AsyncCallback callback, object asyncState);
        
        string EndGenerateJoinMeetingLink(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MeetingMgmtErrorCode", Namespace="http://bribenor.com/FaultContract")]
    public enum MeetingMgmtErrorCode {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidParam = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MeetingIDNotExist = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserNameNotExist = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentIDNotExist = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalError = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MeetingSessionErrorCode", Namespace="http://bribenor.com/FaultContract")]
    public enum MeetingSessionErrorCode {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidParam = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidPassword = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidMeetingID = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoMultiUserServer = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoVoIPChannel = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MeetingSessionIsNotAvailable = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MeetingSessionIsAlreadyAssigned = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAttendee = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConnectionCountIsZero = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalError = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidScene = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidLicense = 11,
    }
}
