/*
 * Hosts the upload screen. It builds a presenter around itself and redraws every control from the
 * presenter's view model whenever any property changes. Button clicks go to the presenter as
 * Upload and Done. The presenter reads its settings back through this view, which looks them up in
 * the init parameters and the hosting page's address. The presenter calls ConfirmOverwrite from a
 * worker thread when a file already exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;

namespace BelmeNo.SLUploader
{
    /// <summary>
    /// The uploader's view: Upload and OK buttons, the status and a progress bar over the files.
    /// Filter, ServiceUri and UseDummyService come from the app's init params.
    /// </summary>
    public partial class FileUploadControl : UserControl, IFileUploadView
    {
        private readonly FileUploaderPresenter _presenter;
        private readonly IDictionary<string, string> _initParams;

        public FileUploadControl(IDictionary<string, string> initParams)
        {
            InitializeComponent();
            _initParams = initParams;
            _presenter = new FileUploaderPresenter(this);
            // Every change redraws all controls, whatever property changed; because the handler
            // touches UI elements, the view model has to be changed on the UI thread.
            _presenter.ViewModel.PropertyChanged += (sender, e) => ShowViewModel();
            // Draws the starting state, before any change has been raised.
            ShowViewModel();
        }

        /// <summary>
        /// A key absent from the init params yields an empty string, never null.
        /// </summary>
        private string InitParam(string key)
        {
            string value;
            return _initParams.TryGetValue(key, out value) ? value : string.Empty;
        }

        public string Filter { get { return InitParam("Filter"); } }

        public string ServiceUri { get { return InitParam("ServiceUri"); } }

        /// <summary>
        /// Case is ignored, so "True" counts; any other value or a missing key means false.
        /// </summary>
        public bool UseDummyService { get { return "true".Equals(InitParam("UseDummyService"), StringComparison.OrdinalIgnoreCase); } }

        public Uri DocumentUri { get { return HtmlPage.Document.DocumentUri; } }

        /// <summary>
        /// Called on an upload worker thread: asks on the UI thread and waits there for the answer.
        /// </summary>
        public bool ConfirmOverwrite(FileInfo fileInfo)
        {
            bool confirmed = false;
            using (var answered = new ManualResetEvent(false))
            {
                Dispatcher.BeginInvoke(() =>
                {
                    confirmed = MessageBox.Show(string.Format("The file '{0}' already exists. Overwrite it?", fileInfo.Name),
                        "Upload", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                    answered.Set();
                });
                // Blocks until the dialog closes; called on the UI thread this would wait forever,
                // since the queued dialog could never run.
                answered.WaitOne();
            }
            return confirmed;
        }

        private void ShowViewModel()
        {
            FileUploaderViewModel viewModel = _presenter.ViewModel;
            txtStatus.Text = viewModel.Status;
            // TotalFiles starts at 1, so the bar has a nonzero maximum; with 4 files and 3
            // uploaded it is three quarters full.
            progressUpload.Maximum = viewModel.TotalFiles;
            progressUpload.Value = viewModel.UploadedFiles;
            btnUpload.Visibility = viewModel.ShowUploadButton ? Visibility.Visible : Visibility.Collapsed;
            btnOK.Visibility = viewModel.ShowOKButton ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            _presenter.Upload();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            _presenter.Done();
        }
    }
}
