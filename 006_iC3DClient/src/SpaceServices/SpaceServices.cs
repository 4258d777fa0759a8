#pragma warning disable 1591

namespace iC3D_Client.SpaceServices {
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
        SpaceUrlDuplicate,
        
        /// <remarks/>
        SpaceIDNotExist,
        
        /// <remarks/>
        InternalError,
        
        /// <remarks/>
        SpaceBelongToMeeting,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ListSpaceCompletedEventHandler(object sender, ListSpaceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ModifySpaceCompletedEventHandler(object sender, ModifySpaceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CreateSpaceCompletedEventHandler(object sender, CreateSpaceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void DeleteSpaceCompletedEventHandler(object sender, DeleteSpaceCompletedEventArgs e);
}

#pragma warning restore 1591
