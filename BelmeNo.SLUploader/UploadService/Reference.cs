namespace BelmeNo.SLUploader.UploadService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadFileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadFile", Namespace="urn:schemas-belmeno-com:upload:2007-08", Order=0)]
        public BelmeNo.SLUploader.UploadService.UploadFileRequestBody Body;
        
        public UploadFileRequest() {
        }
        
        public UploadFileRequest(BelmeNo.SLUploader.UploadService.UploadFileRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadFileResponse", Namespace="urn:schemas-belmeno-com:upload:2007-08", Order=0)]
        public BelmeNo.SLUploader.UploadService.UploadFileResponseBody Body;
        
        public UploadFileResponse() {
        }
        
        public UploadFileResponse(BelmeNo.SLUploader.UploadService.UploadFileResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UploadFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UploadFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public BelmeNo.SLUploader.UploadService.UploadStatus Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((BelmeNo.SLUploader.UploadService.UploadStatus)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UploadSoapClient : System.ServiceModel.ClientBase<BelmeNo.SLUploader.UploadService.UploadSoap>, BelmeNo.SLUploader.UploadService.UploadSoap {
        
        private BeginOperationDelegate onBeginUploadFileDelegate;
        
        private EndOperationDelegate onEndUploadFileDelegate;
        
        private System.Threading.SendOrPostCallback onUploadFileCompletedDelegate;
        
        public UploadSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<UploadFileCompletedEventArgs> UploadFileCompleted;
        
        System.IAsyncResult BelmeNo.SLUploader.UploadService.UploadSoap.BeginUploadFile(BelmeNo.SLUploader.UploadService.UploadFileRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadFile(request, callback, asyncState);
        }
        
        private System.IAsyncResult BeginUploadFile(string fileName, bool overwriteExisting, byte[] fileData, System.AsyncCallback callback, object asyncState) {
            BelmeNo.SLUploader.UploadService.UploadFileRequest inValue = new BelmeNo.SLUploader.UploadService.UploadFileRequest();
            inValue.Body = new BelmeNo.SLUploader.UploadService.UploadFileRequestBody();
            inValue.Body.fileName = fileName;
            inValue.Body.overwriteExisting = overwriteExisting;
            inValue.Body.fileData = fileData;
            return ((BelmeNo.SLUploader.UploadService.UploadSoap)(this)).BeginUploadFile(inValue, callback, asyncState);
        }
        
        BelmeNo.SLUploader.UploadService.UploadFileResponse BelmeNo.SLUploader.UploadService.UploadSoap.EndUploadFile(System.IAsyncResult result) {
            return base.Channel.EndUploadFile(result);
        }
        
        private BelmeNo.SLUploader.UploadService.UploadStatus EndUploadFile(System.IAsyncResult result) {
            BelmeNo.SLUploader.UploadService.UploadFileResponse retVal = ((BelmeNo.SLUploader.UploadService.UploadSoap)(this)).EndUploadFile(result);
            return retVal.Body.UploadFileResult;
        }
        
        private System.IAsyncResult OnBeginUploadFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string fileName = ((string)(inValues[0]));
            bool overwriteExisting = ((bool)(inValues[1]));
            byte[] fileData = ((byte[])(inValues[2]));
            return this.BeginUploadFile(fileName, overwriteExisting, fileData, callback, asyncState);
        }
        
        private object[] OnEndUploadFile(System.IAsyncResult result) {
            BelmeNo.SLUploader.UploadService.UploadStatus retVal = this.EndUploadFile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUploadFileCompleted(object state) {
            if ((this.UploadFileCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UploadFileCompleted(this, new UploadFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadFileAsync(string fileName, bool overwriteExisting, byte[] fileData, object userState) {
            if ((this.onBeginUploadFileDelegate == null)) {
                this.onBeginUploadFileDelegate = new BeginOperationDelegate(this.OnBeginUploadFile);
            }
            if ((this.onEndUploadFileDelegate == null)) {
                this.onEndUploadFileDelegate = new EndOperationDelegate(this.OnEndUploadFile);
            }
            if ((this.onUploadFileCompletedDelegate == null)) {
                this.onUploadFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadFileCompleted);
            }
            base.InvokeAsync(this.onBeginUploadFileDelegate, new object[] {
                        fileName,
                        overwriteExisting,
                        fileData}, this.onEndUploadFileDelegate, this.onUploadFileCompletedDelegate, userState);
        }
    }
}
