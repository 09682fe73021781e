/*
 * Holds the uploader view's state: status text, file counts for the progress bar and which button
 * to show; each setter raises PropertyChanged with its own property name.
 */
using System.ComponentModel;

namespace BelmeNo.SLUploader
{
    /// <summary>
    /// What the uploader view shows; each change is announced through PropertyChanged.
    /// </summary>
    public class FileUploaderViewModel : INotifyPropertyChanged
    {
        private string _status = string.Empty;
        /// <summary>
        /// Starts at 1 rather than 0, giving the progress bar a usable maximum before any count is
        /// known.
        /// </summary>
        private double _totalFiles = 1;
        private int _uploadedFiles;
        private bool _showOKButton;
        /// <summary>
        /// At the start the Upload button shows and the OK button is hidden.
        /// </summary>
        private bool _showUploadButton = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Status
        {
            get { return _status; }
            // Setters raise the event even when the new value equals the old one.
            set { _status = value; OnPropertyChanged("Status"); }
        }

        public double TotalFiles
        {
            get { return _totalFiles; }
            set { _totalFiles = value; OnPropertyChanged("TotalFiles"); }
        }

        public int UploadedFiles
        {
            get { return _uploadedFiles; }
            set { _uploadedFiles = value; OnPropertyChanged("UploadedFiles"); }
        }

        public bool ShowOKButton
        {
            get { return _showOKButton; }
            set { _showOKButton = value; OnPropertyChanged("ShowOKButton"); }
        }

        public bool ShowUploadButton
        {
            get { return _showUploadButton; }
            set { _showUploadButton = value; OnPropertyChanged("ShowUploadButton"); }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised while no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
