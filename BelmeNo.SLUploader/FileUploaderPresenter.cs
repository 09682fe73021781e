/*
 * Runs a multi-file upload and mirrors its progress in a view model that the presenter owns.
 * Upload takes the user's chosen files, resolves the service address, picks a dummy or real
 * uploader, subscribes to its three events and starts it. The event handlers post status and
 * counts back to the UI. The button flags set a fixed order: Upload hides both buttons, the finish
 * handler shows OK, and Done brings back the upload button.
 */
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using System.IO;

namespace BelmeNo.SLUploader
{
    public class FileUploaderPresenter
    {
        private readonly FileUploaderViewModel _viewModel;
        public readonly IFileUploadView _view;

        public FileUploaderPresenter(IFileUploadView view)
        {
            _view = view;
            _viewModel = new FileUploaderViewModel();
        }

        public FileUploaderViewModel ViewModel { get { return _viewModel; } }

        public void Upload()
        {
            // Nothing happens if the dialog is cancelled.
            OpenFileDialog dialog = new OpenFileDialog { Multiselect = true, Filter = _view.Filter };
            if (dialog.ShowDialog() == true)
            {
                ViewModel.Status = string.Empty;
                var serviceUri = new Uri(_view.ServiceUri, UriKind.RelativeOrAbsolute);
                if (!serviceUri.IsAbsoluteUri)
                {
                    serviceUri = new Uri(_view.DocumentUri, serviceUri);
                }

                IUploader uploader = _view.UseDummyService
                                         ? new DummyUploader(_view)
                                         : new Uploader(_view, serviceUri);
                uploader.FileUploadStarted += uploader_FileUploadStarted;
                uploader.FileUploadComplete += uploader_FileUploaded;
                uploader.UploadsComplete += uploader_UploadsComplete;
                var files = new Queue<FileInfo>(dialog.Files);
                // TotalFiles is set before the worker starts, so progress updates never divide by
                // a stale total.
                ViewModel.TotalFiles = files.Count;
                uploader.UploadFilesAsync(files);
                // Handler updates reach the UI only through BeginInvoke, so this reset runs before
                // them when Upload is called on the UI thread.
                ViewModel.UploadedFiles = 0;
                ViewModel.ShowOKButton = false;
                ViewModel.ShowUploadButton = false;
            }
        }

        public void Done()
        {
            ViewModel.UploadedFiles = 0;
            // Reset to 1 rather than 0, which keeps UploadedFiles/TotalFiles a valid ratio when
            // nothing is queued.
            ViewModel.TotalFiles = 1;
            ViewModel.ShowUploadButton = true;
            ViewModel.ShowOKButton = false;
        }

        void uploader_FileUploadStarted(object sender, FileUploadStartedEventArgs e)
        {
            // Uploader events arrive on a worker thread, so view-model changes are posted to the
            // UI dispatcher.
            _view.Dispatcher.BeginInvoke(() => ViewModel.Status = string.Format("Uploading {0}", e.FileInfo.Name));
        }

        void uploader_FileUploaded(object sender, FileUploadedCompletedEventArgs e)
        {
            // The event carries a running count, so this assignment replaces the previous value
            // and does not add to it.
            _view.Dispatcher.BeginInvoke(() => ViewModel.UploadedFiles = e.UploadedFiles);
        }

        void uploader_UploadsComplete(object sender, UploadsCompleteEventArgs e)
        {
            _view.Dispatcher.BeginInvoke(() =>
            {
                // The counts can differ because the uploader skips files whose overwrite was
                // declined or whose upload failed.
                ViewModel.Status = string.Format("Done. Uploaded {0}/{1} files.", e.UploadedFiles, e.TotalFilesToUpload);
                // The upload button stays hidden until Done is called.
                ViewModel.ShowOKButton = true;
            });
        }
    }
}
