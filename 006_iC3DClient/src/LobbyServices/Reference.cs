#pragma warning disable 1591

namespace iC3D_Client.LobbyServices {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum Error {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        InvalidParam,
        
        /// <remarks/>
        InvalidPassword,
        
        /// <remarks/>
        InvalidMeetingID,
        
        /// <remarks/>
        NoMultiUserServer,
        
        /// <remarks/>
        NoVoIPChannel,
        
        /// <remarks/>
        MeetingSessionIsNotAvailable,
        
        /// <remarks/>
        MeetingSessionIsAlreadyAssigned,
        
        /// <remarks/>
        InvalidAttendee,
        
        /// <remarks/>
        ConnectionCountIsZero,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void JoinLobbyCompletedEventHandler(object sender, JoinLobbyCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void NotifyMissingOrganizerCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void StartMeetingCompletedEventHandler(object sender, StartMeetingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void RejoinMeetingAsOrganizerCompletedEventHandler(object sender, RejoinMeetingAsOrganizerCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void EndMeetingCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void LeaveMeetingCompletedEventHandler(object sender, LeaveMeetingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetConnectionCountCompletedEventHandler(object sender, GetConnectionCountCompletedEventArgs e);

}

#pragma warning restore 1591
