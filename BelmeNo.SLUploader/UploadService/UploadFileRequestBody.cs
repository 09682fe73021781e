namespace BelmeNo.SLUploader.UploadService {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:schemas-belmeno-com:upload:2007-08")]
    public class UploadFileRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string fileName;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool overwriteExisting;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] fileData;
        
        public UploadFileRequestBody() {
        }
        
        public UploadFileRequestBody(string fileName, bool overwriteExisting, byte[] fileData) {
            this.fileName = fileName;
            this.overwriteExisting = overwriteExisting;
            this.fileData = fileData;
        }
    }
}
