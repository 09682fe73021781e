/*
 * Wraps the generated SOAP client so that a background thread can upload one file and block until
 * the reply arrives. UploadFile reads the whole file into memory and asks the UI dispatcher to
 * start the asynchronous call. It then waits on a ManualResetEvent that the completion handler
 * sets after storing the result in a per-call CallbackState passed as user state. Errors reach the
 * calling thread as exceptions, and a FileExists result becomes FileExistsException.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using BelmeNo.SLUploader.UploadService;

namespace BelmeNo.SLUploader
{
    public class UploadFileService
    {
        readonly UploadSoapClient _client;
        readonly Dispatcher _dispatcher;

        public UploadFileService(Uri endpointUri, Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            _client = new UploadSoapClient(new System.ServiceModel.BasicHttpBinding(), 
                new System.ServiceModel.EndpointAddress(endpointUri.ToString()));
            _client.UploadFileCompleted += _client_UploadFileCompleted;
        }

        public void UploadFile(FileInfo fileInfo, bool overwrite)
        {
            using (var resetEvent = new ManualResetEvent(false))
            {
                byte[] fileData;
                using (var stream = fileInfo.OpenRead())
                {
                    fileData = new byte[stream.Length];
                    stream.Read(fileData, 0, (int)stream.Length);
                }
                var state = new CallbackState {ResetEvent = resetEvent};

                _dispatcher.BeginInvoke(delegate()
                {
                    _client.UploadFileAsync(fileInfo.Name, overwrite, fileData, state);
                });

                // Must not run on the dispatcher's own thread: the call is only queued there, so
                // waiting would block the queued start and never return.
                resetEvent.WaitOne();
            
                if (state.Args.Error != null)
                {
                    throw state.Args.Error;
                }
                if(state.Args.Result == UploadStatus.FileExists)
                {
                    throw new FileExistsException(string.Format("The file '{0}' already exists at the remote storage location.", fileInfo.Name));
                }
            }
        }

        void _client_UploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            var state = (CallbackState) e.UserState;
            state.Args = e;
            state.ResetEvent.Set();
        }

        class CallbackState
        {
            public UploadFileCompletedEventArgs Args { get; set; }
            public ManualResetEvent ResetEvent { get; set; }
        }
    }

    public class FileExistsException : Exception
    {
        public FileExistsException(string message) : base(message) { }
    }
}
