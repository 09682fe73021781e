/*
 * Uploads a queue of files one by one to the web service on a thread-pool worker, raising events
 * as each file starts and finishes, and once more after the queue is empty. Each file is first
 * sent without overwrite; if the service reports that it exists, the view is asked whether to
 * overwrite, and if so the file is sent again with overwrite set. Other failures go to
 * Debug.Assert and the loop moves on to the next file, so uploadedFiles counts only successes. The
 * event-args types carry the file and the running and total counts to handlers, which run on the
 * worker thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Diagnostics;

namespace BelmeNo.SLUploader
{
    public class Uploader : IUploader
    {
        readonly Uri _serviceUri;
        readonly IFileUploadView _fileUploadView;

        public Uploader(IFileUploadView fileUploadView, Uri serviceUri)
        {
            _serviceUri = serviceUri;
            _fileUploadView = fileUploadView;
        }

        public void UploadFilesAsync(Queue<FileInfo> files)
        {
            ThreadPool.QueueUserWorkItem(ignored => UploadFiles(files));
        }

        void UploadFiles(Queue<FileInfo> files)
        {
            // Created on the worker so that its blocking UploadFile calls stay off the view's
            // dispatcher thread, where the client calls are started.
            var uploader = new UploadFileService(_serviceUri, _fileUploadView.Dispatcher);
            var uploadedFiles = 0;
            var totalFilesToUpload = files.Count;

            while (files.Count > 0)
            {
                var fileInfo = files.Dequeue();
                OnFileUploadStarted(fileInfo);
                try
                {
                    uploader.UploadFile(fileInfo, false);
                    uploadedFiles++;
                    OnFileUploadComplete(fileInfo, uploadedFiles, totalFilesToUpload);
                }
                catch (FileExistsException)
                {
                    // A refused overwrite skips the file with no FileUploadComplete event; for
                    // example, three files with the second one refused end with UploadsComplete(2,
                    // 3).
                    if (_fileUploadView.ConfirmOverwrite(fileInfo))
                    {
                        // A failed retry is handled like the other failures below, so the loop
                        // goes on and UploadsComplete is still raised.
                        try
                        {
                            uploader.UploadFile(fileInfo, true);
                            uploadedFiles++;
                            OnFileUploadComplete(fileInfo, uploadedFiles, totalFilesToUpload);
                        }
                        catch (Exception ex)
                        {
                            Debug.Assert(false, ex.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.ToString());
                }
            }

            // Raised once even for an empty queue, then as (0, 0).
            OnUploadsComplete(uploadedFiles, totalFilesToUpload);
        }

        protected virtual void OnFileUploadStarted(FileInfo fileInfo)
        {
            if (FileUploadStarted != null)
            {
                FileUploadStarted(this, new FileUploadStartedEventArgs { FileInfo = fileInfo });
            }
        }

        protected virtual void OnFileUploadComplete(FileInfo fileInfo, int uploadedFiles, int totalFilesToUpload)
        {
            if (FileUploadComplete != null)
            {
                FileUploadComplete(this, new FileUploadedCompletedEventArgs 
                    { FileInfo = fileInfo, TotalFilesToUpload = totalFilesToUpload, UploadedFiles = uploadedFiles });
            }
        }

        protected virtual void OnUploadsComplete(int uploadedFiles, int totalFilesToUpload)
        {
            if (UploadsComplete != null)
            {
                UploadsComplete(this, new UploadsCompleteEventArgs{ UploadedFiles = uploadedFiles, 
                    TotalFilesToUpload = totalFilesToUpload });
            }
        }

        public event EventHandler<FileUploadStartedEventArgs> FileUploadStarted;

        public event EventHandler<FileUploadedCompletedEventArgs> FileUploadComplete;

        public event EventHandler<UploadsCompleteEventArgs> UploadsComplete;
    }

    public class UploadsCompleteEventArgs : EventArgs
    {
        public double TotalFilesToUpload { get; set; }
        public int UploadedFiles { get; set; }
    }

    public class FileUploadStartedEventArgs : EventArgs
    {
        public FileInfo FileInfo { get; set; }
    }

    /// <summary>
    /// Inherits FileInfo, so handlers get the file along with the uploaded-so-far and total counts;
    /// UploadedFiles is the running count of successes, not the file's position in the queue.
    /// </summary>
    public class FileUploadedCompletedEventArgs : FileUploadStartedEventArgs
    {
        public double TotalFilesToUpload { get; set; }
        public int UploadedFiles { get; set; }
    }
}
