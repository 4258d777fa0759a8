[System.Diagnostics.DebuggerStepThrough]
[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
public class UploadClient : System.ServiceModel.ClientBase<IUpload>, IUpload
{
    
    public UploadClient()
    {
    }

    public UploadClient(string endpointConfigurationName) : base(endpointConfigurationName)
    {
    }

    public UploadClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
    {
    }

    public UploadClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
    {
    }

    public UploadClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
    {
    }
    
    /// <summary>
    ///Implement calling the 'UploadFile'
    /// </summary>
    public void UploadFile(int MeetingID, string fileName, string fileType)
    {
        base.Channel.UploadFile(MeetingID, fileName, fileType);
    }
}
