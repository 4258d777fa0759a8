#pragma warning disable 1591

namespace iC3D_Client.MeetingServices {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public enum Error
    {

        /// <remarks/>
        Success,

        /// <remarks/>
        InvalidParam,

        /// <remarks/>
        InternalError,

        /// <remarks/>
        MeetingIDNotExist,

        /// <remarks/>
        UserNameNotExist,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ListOfCurrentMeetingCompletedEventHandler(object sender, ListOfCurrentMeetingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void UpdateMeetingCompletedEventHandler(object sender, UpdateMeetingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetMeetingDataCompletedEventHandler(object sender, GetMeetingDataCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CreateMeetingCompletedEventHandler(object sender, CreateMeetingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void DeleteMeetingCompletedEventHandler(object sender, DeleteMeetingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SendInvitationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetAttendeeListCompletedEventHandler(object sender, GetAttendeeListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ListOfPastMeetingCompletedEventHandler(object sender, ListOfPastMeetingCompletedEventArgs e);
}

#pragma warning restore 1591
