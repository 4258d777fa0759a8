#pragma warning disable 1591

namespace iC3D_Client.SpaceServices {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SpaceSvcSoap", Namespace="http://tempuri.org/")]
    public class SpaceSvc : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CreateSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback ModifySpaceOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public SpaceSvc() {
            this.Url = global::iC3D_Client.Properties.Settings.Default.iC3D_Client_SpaceServices_SpaceSvc;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event CreateSpaceCompletedEventHandler CreateSpaceCompleted;
        
        /// <remarks/>
        public event ListSpaceCompletedEventHandler ListSpaceCompleted;
        
        /// <remarks/>
        public event DeleteSpaceCompletedEventHandler DeleteSpaceCompleted;
        
        /// <remarks/>
        public event ModifySpaceCompletedEventHandler ModifySpaceCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateSpace", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CreateSpaceResult CreateSpace(SpaceObj spaceObj) {
            object[] results = this.Invoke("CreateSpace", new object[] {
                        spaceObj});
            return ((CreateSpaceResult)(results[0]));
        }
        
        /// <remarks/>
        public void CreateSpaceAsync(SpaceObj spaceObj) {
            this.CreateSpaceAsync(spaceObj, null);
        }
        
        /// <remarks/>
        public void CreateSpaceAsync(SpaceObj spaceObj, object userState) {
            if ((this.CreateSpaceOperationCompleted == null)) {
                this.CreateSpaceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSpaceOperationCompleted);
            }
            this.InvokeAsync("CreateSpace", new object[] {
                        spaceObj}, this.CreateSpaceOperationCompleted, userState);
        }
        
        private void OnCreateSpaceOperationCompleted(object arg) {
            if ((this.CreateSpaceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSpaceCompleted(this, new CreateSpaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ListSpace", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SpaceObj[] ListSpace(string UserName) {
            object[] results = this.Invoke("ListSpace", new object[] {
                        UserName});
            return ((SpaceObj[])(results[0]));
        }
        
        /// <remarks/>
        public void ListSpaceAsync(string UserName) {
            this.ListSpaceAsync(UserName, null);
        }
        
        /// <remarks/>
        public void ListSpaceAsync(string UserName, object userState) {
            if ((this.ListSpaceOperationCompleted == null)) {
                this.ListSpaceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListSpaceOperationCompleted);
            }
            this.InvokeAsync("ListSpace", new object[] {
                        UserName}, this.ListSpaceOperationCompleted, userState);
        }
        
        private void OnListSpaceOperationCompleted(object arg) {
            if ((this.ListSpaceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListSpaceCompleted(this, new ListSpaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteSpace", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Error DeleteSpace(string SpaceID) {
            object[] results = this.Invoke("DeleteSpace", new object[] {
                        SpaceID});
            return ((Error)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteSpaceAsync(string SpaceID) {
            this.DeleteSpaceAsync(SpaceID, null);
        }
        
        /// <remarks/>
        public void DeleteSpaceAsync(string SpaceID, object userState) {
            if ((this.DeleteSpaceOperationCompleted == null)) {
                this.DeleteSpaceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSpaceOperationCompleted);
            }
            this.InvokeAsync("DeleteSpace", new object[] {
                        SpaceID}, this.DeleteSpaceOperationCompleted, userState);
        }
        
        private void OnDeleteSpaceOperationCompleted(object arg) {
            if ((this.DeleteSpaceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSpaceCompleted(this, new DeleteSpaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ModifySpace", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Error ModifySpace(SpaceObj spaceObj) {
            object[] results = this.Invoke("ModifySpace", new object[] {
                        spaceObj});
            return ((Error)(results[0]));
        }
        
        /// <remarks/>
        public void ModifySpaceAsync(SpaceObj spaceObj) {
            this.ModifySpaceAsync(spaceObj, null);
        }
        
        /// <remarks/>
        public void ModifySpaceAsync(SpaceObj spaceObj, object userState) {
            if ((this.ModifySpaceOperationCompleted == null)) {
                this.ModifySpaceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnModifySpaceOperationCompleted);
            }
            this.InvokeAsync("ModifySpace", new object[] {
                        spaceObj}, this.ModifySpaceOperationCompleted, userState);
        }
        
        private void OnModifySpaceOperationCompleted(object arg) {
            if ((this.ModifySpaceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ModifySpaceCompleted(this, new ModifySpaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class SpaceObj {
        
        private System.Guid spaceIDField;
        
        private string spaceNameField;
        
        private string userNameField;
        
        private string spaceURLField;
        
        private string spaceDescriptionField;
        
        private System.DateTime dateCreatedField;
        
        private int sizeOfSpaceField;
        
        private string thumbnailURLField;
        
        /// <remarks/>
        public System.Guid SpaceID {
            get {
                return this.spaceIDField;
            }
            set {
                this.spaceIDField = value;
            }
        }
        
        /// <remarks/>
        public string SpaceName {
            get {
                return this.spaceNameField;
            }
            set {
                this.spaceNameField = value;
            }
        }
        
        /// <remarks/>
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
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
        public string SpaceDescription {
            get {
                return this.spaceDescriptionField;
            }
            set {
                this.spaceDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DateCreated {
            get {
                return this.dateCreatedField;
            }
            set {
                this.dateCreatedField = value;
            }
        }
        
        /// <remarks/>
        public int SizeOfSpace {
            get {
                return this.sizeOfSpaceField;
            }
            set {
                this.sizeOfSpaceField = value;
            }
        }
        
        /// <remarks/>
        public string ThumbnailURL {
            get {
                return this.thumbnailURLField;
            }
            set {
                this.thumbnailURLField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class CreateSpaceResult {
        
        private System.Guid spaceIDField;
        
        private Error retField;
        
        /// <remarks/>
        public System.Guid SpaceID {
            get {
                return this.spaceIDField;
            }
            set {
                this.spaceIDField = value;
            }
        }
        
        /// <remarks/>
        public Error Ret {
            get {
                return this.retField;
            }
            set {
                this.retField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreateSpaceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CreateSpaceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public CreateSpaceResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateSpaceResult)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ListSpaceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ListSpaceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public SpaceObj[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SpaceObj[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeleteSpaceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteSpaceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public class ModifySpaceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ModifySpaceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
}

#pragma warning restore 1591
