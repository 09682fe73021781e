namespace BelmeNo.SLUploader.UploadService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:schemas-belmeno-com:upload:2007-08")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class UploadFileResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public BelmeNo.SLUploader.UploadService.UploadStatus UploadFileResult;
        
        public UploadFileResponseBody() {
        }
        
        public UploadFileResponseBody(BelmeNo.SLUploader.UploadService.UploadStatus UploadFileResult) {
            this.UploadFileResult = UploadFileResult;
        }
    }
}
namespace BelmeNo.SLUploader {
    
    public enum BoolToVisibilityMode {
        
        TrueEqualsVisible,
        
        TrueEqualsCollapsed,
    }
    
    public interface IFileUploadView {
        
        string Filter { get; }
        
        System.Windows.Threading.Dispatcher Dispatcher { get; }
        
        string ServiceUri { get; }
        
        bool UseDummyService { get; }
        
        System.Uri DocumentUri { get; }
        
        bool ConfirmOverwrite(System.IO.FileInfo fileInfo);
    }
    
    interface IUploader {
        
        event System.EventHandler<FileUploadedCompletedEventArgs> FileUploadComplete;
        
        event System.EventHandler<FileUploadStartedEventArgs> FileUploadStarted;
        
        void UploadFilesAsync(System.Collections.Generic.Queue<System.IO.FileInfo> files);
        
        event System.EventHandler<UploadsCompleteEventArgs> UploadsComplete;
    }
}
namespace BelmeNo.SLUploader.UploadService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:schemas-belmeno-com:upload:2007-08", ConfigurationName="UploadService.UploadSoap")]
    public interface UploadSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:schemas-belmeno-com:upload:2007-08/UploadFile", ReplyAction="*")]
        System.IAsyncResult BeginUploadFile(BelmeNo.SLUploader.UploadService.UploadFileRequest request, System.AsyncCallback callback, object asyncState);
        
        BelmeNo.SLUploader.UploadService.UploadFileResponse EndUploadFile(System.IAsyncResult result);
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="UploadStatus", Namespace="urn:schemas-belmeno-com:upload:2007-08")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum UploadStatus {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Succeeded = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileExists = 1,
    }
}
