[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://UploadWCFWindowSvc", ConfigurationName="IUpload")]
public interface IUpload {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://UploadWCFWindowSvc/IUpload/UploadFile", ReplyAction="http://UploadWCFWindowSvc/IUpload/UploadFileResponse")]
    void UploadFile(int MeetingID, string fileName, string fileType);
}
