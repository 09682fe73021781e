/*
 * Simulates a batch upload without sending anything: a thread-pool worker drains the queue,
 * pausing 550 ms per file and raising the same started, per-file completed and all-done events as
 * the real uploader. Every third file asks the view to confirm an overwrite and counts only if
 * confirmed, so the final tally can fall below the total. The events fire on the worker thread,
 * not on the caller's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace BelmeNo.SLUploader
{
    public class DummyUploader : IUploader
    {
        #region Implementation of IUploader

        public DummyUploader(IFileUploadView fileUploadView)
        {
            _fileUploadView = fileUploadView;
        }

        IFileUploadView _fileUploadView;

        public void UploadFilesAsync(Queue<FileInfo> files)
        {
            // Returns at once, and the queue is drained on a pool thread, so the caller shares it
            // with the worker until UploadsComplete fires.
            ThreadPool.QueueUserWorkItem(ignored => UploadFiles(files));
        }

        void UploadFiles(Queue<FileInfo> files)
        {
            // Captured before dequeuing, because files.Count falls to zero as the loop runs.
            int totalFiles = files.Count;
            int count = 0;
            int uploadedCount = 0;
            while (files.Count > 0)
            {
                var fileInfo = files.Dequeue();
                OnFileUploadStarted(fileInfo);
                System.Threading.Thread.Sleep(550);
                // count is the zero-based position, so with six files positions 2 and 5 go to
                // ConfirmOverwrite; a refusal still raises FileUploadComplete but leaves
                // uploadedCount unchanged.
                if (count % 3 == 2)
                {
                    if (_fileUploadView.ConfirmOverwrite(fileInfo)) uploadedCount++;
                }
                else
                {
                    uploadedCount++;
                }
                count++;
                OnFileUploadComplete(fileInfo, uploadedCount, totalFiles);
            }

            // Raised even for an empty queue, then with 0 and 0.
            OnUploadsComplete(uploadedCount, totalFiles);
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
                UploadsComplete(this, new UploadsCompleteEventArgs
                { UploadedFiles = uploadedFiles, TotalFilesToUpload = totalFilesToUpload });
            }
        }

        public event EventHandler<FileUploadedCompletedEventArgs> FileUploadComplete;

        public event EventHandler<FileUploadStartedEventArgs> FileUploadStarted;

        public event EventHandler<UploadsCompleteEventArgs> UploadsComplete;

        #endregion
    }
}
