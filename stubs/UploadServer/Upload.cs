// Replacement for the upload service that BelmeNo.SLUploader sends its files to
// (urn:schemas-belmeno-com:upload:2007-08), which can't be had here: an ASMX service that saves each
// file into the stub site's App_Data/Uploads folder.
using System.IO;
using System.Web.Services;

namespace UploadServer
{
    public enum UploadStatus
    {
        Succeeded = 0,
        FileExists = 1,
    }

    [WebService(Namespace = "urn:schemas-belmeno-com:upload:2007-08")]
    public class Upload : WebService
    {
        /// <summary>Saves the file; an existing one is kept, and FileExists answered, unless overwriteExisting.</summary>
        [WebMethod]
        public UploadStatus UploadFile(string fileName, bool overwriteExisting, byte[] fileData)
        {
            string folder = Server.MapPath("~/App_Data/Uploads");
            string path = Path.Combine(folder, Path.GetFileName(fileName));
            if (File.Exists(path) && !overwriteExisting)
                return UploadStatus.FileExists;
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(path, fileData);
            return UploadStatus.Succeeded;
        }
    }
}
