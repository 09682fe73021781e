/*
 * Uploads a chosen delimited text file to a server handler in chunks, then reports the handler's
 * analyze and bulk-insert progress. The browse button picks the file and suggests a table name,
 * and the upload button checks the inputs before sending an "initialize" request. Each reply is
 * read as a ResponseMessage, shown on the progress bars, and its "mode" parameter picks the next
 * request, so the server decides the order of steps. Replies arrive off the UI thread, so every UI
 * change goes through the Dispatcher captured when the upload starts. ResetGlobals ends the chain
 * on completion or on any error.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Net;
using System.Windows.Browser;
using System.Windows.Threading;
using System.Text.RegularExpressions;

namespace TestSL3
{
    public partial class FileUpload : UserControl
    {
        const string URI_HANDLER_PAGE = "FileAnalyzer.ashx";
        private List<FileInfo> fileColl = new List<FileInfo>();
        string FileSize = "";
        /// <summary>
        /// Upper bound in bytes on one upload request body: 4 × 1024 × 1024, which is exactly 1024
        /// reads of the 4096-byte buffer.
        /// </summary>
        int ChunkSize = 4194304;
        /// <summary>
        /// Bytes of the file written so far; it is also the offset the next chunk starts from and
        /// the one sent to the server.
        /// </summary>
        long _dataSent = 0;
        FileInfo _file;
        /// <summary>
        /// Set in InitializeUpload and cleared in ResetGlobals, so it is only usable while an
        /// upload is running.
        /// </summary>
        Dispatcher UIDispatcher = null;
        Uri _hostURI;
        long _dataLength;

        public FileUpload()
        {
            InitializeComponent();
            _hostURI = Application.Current.Host.Source;
        }

        private string CharacterDelimiter
        {
            get
            {
                string delimiter = ((ComboBoxItem)cbDelimiter.SelectedItem).Content as string;
                // Only "tab" or a single character is accepted; any other item content gives null,
                // which btnUpload_Click rejects before it is escaped into the query.
                return "tab".Equals(delimiter) || delimiter.Length == 1 ? delimiter : null;
            }
        }
        private void EnableUI(bool enable)
        {
            cbColumnHeader.IsEnabled = enable;
            btnUpload.IsEnabled = enable;
            cbDelimiter.IsEnabled = enable;
            
        }
        
        private void InitializeUpload()
        {

            progressAnalyze.Value =
                progressBulkInsert.Value =
                progressUpload.Value = 0;

            // Captured on the UI thread so the web callbacks, which run elsewhere, can post UI
            // updates back.
            UIDispatcher = Dispatcher;

            EnableUI(false);

            WriteStatus("Initializing new upload: " + _file.Name);

            txtMessage.Text = "Initializing..";
            FileSize = GetFileSize(_file.Length);
            _dataLength = _file.Length;

            // Starts the request chain; every later request is issued from
            // ReadHttpResponseCallback.
            StartHttpRequest("initialize");
        }

        private void StartHttpRequest(string mode)
        {
            // Filename, delimiter and table name are escaped, so '&', '#', '+' or '%' in them stay
            // part of their own value.
            string queryStr = string.Format("filename={0}&mode={1}", Uri.EscapeDataString(_file.Name), mode);
               
            if (mode.Equals("initialize"))
            {
                queryStr += String.Format("&hasHeader={0}&delimiter={1}&tablename={2}",
                    cbColumnHeader.IsChecked,
                    Uri.EscapeDataString(CharacterDelimiter),
                    Uri.EscapeDataString(tbTableName.Text));
            }
            else if (mode.Equals("upload"))
            {
                // Example for a 10,000,000-byte file: offset 0 gives first=True and last=False,
                // offset 4,194,304 gives last=False, and offset 8,388,608 leaves 1,611,392 bytes,
                // which is at most ChunkSize, so last=True.
                long fileLeftToUpload = _dataLength - _dataSent;
                bool last = fileLeftToUpload <= ChunkSize;
                bool first = _dataSent == 0;
                queryStr += String.Format("&offset={0}&last={1}&first={2}",
                    _dataSent,
                    last,
                    first);
            }
            else if (mode.Equals("analyze") || mode.Equals("bulkinsert"))
            {

            }

            else
                return;

            UriBuilder ub = GetUriBuilder(URI_HANDLER_PAGE);

            // The Query getter includes the leading '?' and the setter adds one, so the first
            // character is dropped to avoid "??" before the existing query is joined with the new
            // pairs.
            ub.Query = (string.IsNullOrEmpty(ub.Query) ? "" : ub.Query.Remove(0,1) + "&") + queryStr;
            
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(ub.Uri);
            req.Method = "POST";
            
            // Only upload requests carry a body; the others go straight to reading the reply.
            if (mode.Equals("upload"))
                req.BeginGetRequestStream((asynchronousResult) => { WriteToStreamCallbackUpload(asynchronousResult); }, req);
            else
                req.BeginGetResponse((asynchronousResult) => { ReadHttpResponseCallback(asynchronousResult); }, req);
        }


        private void WriteToStreamCallbackUpload(IAsyncResult asynchronousResult)
        {
            HttpWebRequest webRequest = (HttpWebRequest)asynchronousResult.AsyncState;

            // A failed send or file read ends the chain with the error shown, as a failed reply does.
            try
            {
                using (Stream dataStream = webRequest.EndGetRequestStream(asynchronousResult))
                {
                    using (Stream fileStream = _file.OpenRead())
                    {
                        byte[] buffer = new byte[4096];
                        int bytesRead = 0;
                        int buffRead = 0;

                        // position to our current progress
                        fileStream.Position = _dataSent;
                   
                        // The loop also stops before a read would take the chunk past ChunkSize, and the
                        // bytes last read are not sent; the next chunk starts again from _dataSent.
                        while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0 && (buffRead + bytesRead) <= ChunkSize)
                        {
                            dataStream.Write(buffer, 0, bytesRead);
                            dataStream.Flush();

                            _dataSent += bytesRead;
                            buffRead += bytesRead;
                        }
                    }

                    // The body must be closed before BeginGetResponse, or the request is not
                    // complete.
                    dataStream.Close();
                }

                // Start the asynchronous operation to get the response
                webRequest.BeginGetResponse((asynchronousResult2) => { ReadHttpResponseCallback(asynchronousResult2); }, webRequest);
            }
            catch (Exception e)
            {
                UIDispatcher.BeginInvoke(() =>
                {
                    ShowError(e.Message);
                    ResetGlobals();
                });
            }
        }

        private void ReadHttpResponseCallback(IAsyncResult asynchronousResult)
        {
            ResponseMessage responseMsg = null;

            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)asynchronousResult.AsyncState;
                using (HttpWebResponse resp = (HttpWebResponse)webRequest.EndGetResponse(asynchronousResult))
                    responseMsg = ResponseMessage.ReadFromStream(resp.GetResponseStream());

                // A server-reported error goes through the same catch as a network failure, so
                // both show the message and reset.
                if (!string.IsNullOrEmpty(responseMsg.Error))
                    throw new Exception(responseMsg.Error);

                UpdateShowProgress(responseMsg);

                // continue the process
                StartHttpRequest((string)responseMsg.Params["mode"]);

            }
            catch (Exception e)
            {
                UIDispatcher.BeginInvoke(() =>
                {
                    ShowError(e.Message);
                    ResetGlobals();
                });
            }
        }

        private void UpdateShowProgress(ResponseMessage msg)
        {
            UIDispatcher.BeginInvoke(() =>
            {
                // Upload progress comes from local byte counts, while the other two fractions come
                // from the reply's work2 and work3 values, which must deserialize as double for
                // the casts to work.
                double amountComplete = (double)_dataSent / _dataLength;
                double analyzeComplete = (double)msg.Params["work2"];
                double bulkInsertDataComplete = (double)msg.Params["work3"];


                if (progressUpload.Value == 0 && amountComplete > 0)
                    txtMessage.Text = "Uploading file..";

                // The else-if chain shows at most one transition message per reply, checked in
                // pipeline order, and each fires only when its bar goes from below 1 to exactly 1.
                if (progressUpload.Value < 1 && amountComplete == 1)
                {
                    txtMessage.Text = "Analyzing file contents..";
                    WriteStatus("File upload complete.");
                }

                else if (progressAnalyze.Value < 1 && analyzeComplete == 1)
                {
                    txtMessage.Text = "Inserting data..";
                    WriteStatus("File analyze complete.");
                }

                else if (progressBulkInsert.Value < 1 && bulkInsertDataComplete == 1)
                {
                    txtMessage.Text = "Data Inserted Successful!";
                    WriteStatus("Data insert complete.");
                }

                progressUpload.Value = amountComplete;
                progressAnalyze.Value = analyzeComplete;
                progressBulkInsert.Value = bulkInsertDataComplete;


                // Fractions are shown as percentages, e.g. 0.5 becomes "50.00%".
                txtUpload.Text = "File Upload: " + String.Format("{0:###.00}%", amountComplete * 100) ;
                txtAnalyze.Text = "Analyze: " + String.Format("   {0:###.00}%", analyzeComplete*100);
                txtBulkInsert.Text = "Data inserted: " + String.Format("   {0:###.00}%", bulkInsertDataComplete * 100);

                // Only when all three stages report 1 is the run finished; the summary uses the
                // table name and row count the server returned.
                if (amountComplete == 1 && analyzeComplete == 1 && bulkInsertDataComplete == 1)
                {
                    WriteStatus(_file.Name + " uploaded as table '" + msg.Params["tablename"] + "' rowcount: " + msg.Params["rows"]);
                    ResetGlobals();
                }
            });

        }


        private UriBuilder GetUriBuilder(string page)
        {
            // The leading '/' resolves the page against the site root of the application's source
            // URI, not the folder the application package sits in.
            Uri uri = new Uri(_hostURI, "/" + page);
            return new UriBuilder(uri.ToString());
        }

        private void ResetGlobals()
        {
            _dataSent = 0;
            _dataLength = 0;
            FileSize = "";
            fileColl.Clear();
            // After this, WriteStatus and ShowError have no dispatcher until the next
            // InitializeUpload.
            UIDispatcher = null;
            
            EnableUI(true);
        }

        private void WriteStatus(string text)
        {
            UIDispatcher.BeginInvoke(() =>
                {
                    tbStatus.Text += text + Environment.NewLine;
                    tbStatusScrollViewer.ScrollToVerticalOffset(tbStatus.ActualHeight);
                });
        }

        private string GetFileSize(long length)
        {
            double len = length;
            // Determine length
            string fileSize = "0 KB";
            // Thresholds are binary units; e.g. 1,572,864 bytes ÷ 1,048,576 = 1.5, giving "1.5
            // MB", and any size from 1 to 1023 bytes reports "1 KB", while 0 stays "0 KB".
            if (len >= 1073741824.0)
                fileSize = String.Format("{0:##.##}", len / 1073741824.0) + " GB";
            else if (len >= 1048576.0)
                fileSize = String.Format("{0:##.##}", len / 1048576.0) + " MB";
            else if (len >= 1024.0)
                fileSize = String.Format("{0:##.##}", len / 1024.0) + " KB";
            else if (len > 0 && len < 1024)
                fileSize = "1 KB";

            return fileSize;
        }

        private void ShowError( string errorTxt )
        {
            UIDispatcher.BeginInvoke(() =>
                {
                    // The first message is written bare; later ones get blank-line spacing so
                    // errors stand out among status lines.
                    tbStatus.Text += string.IsNullOrEmpty(tbStatus.Text) ? errorTxt : Environment.NewLine + errorTxt + Environment.NewLine;
                    tbStatusScrollViewer.ScrollToVerticalOffset(tbStatus.ActualHeight);
                });
        }

        #region Event Handlers
        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in this order, and the first failure leaves a message and sends
            // nothing.
            if(CharacterDelimiter == null)
            {
                txtMessage.Text = "Error: Invalid character delimiter, please reselect character delimiter before continueing\n";
                return;
            }

            if(!IsValidName(tbTableName.Text))
            {
                txtMessage.Text = "Error: Invalid table name, cannot use characters. Please use  [a-zA-Z0-9] and _";
                return;
            }
            if (_file == null)
            {
                txtMessage.Text = "Error: Please choose a file first";
                return;
            }

            InitializeUpload();
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;

            if (ofd.ShowDialog() == true)
            {
                // Only the latest selection is kept; a new browse replaces the file and resets the
                // suggested table name.
                _file = ofd.File;
                tbSelectedFile.Text = _file.Name;
                tbTableName.Text = EscapeToName(_file.Name);
                btnUpload.IsEnabled = true;
            }
        }

        #endregion Event Handlers

        public static bool IsValidName(string name)
        {
            // The '+' requires at least one character, so an empty table name is rejected.
            Regex alphanumeric = new Regex(@"^[a-zA-Z0-9_]+$");
            return alphanumeric.IsMatch(name); 
        }
        public static string EscapeToName(string raw)
        {
            string[] strippings = new string[] { " ", ".", "-", ",", "'", @"""", "[", "]", "(", ")"};
            string ret = raw.ToLower();
            
            // if it has an extension, strip it off
            int l = ret.IndexOf('.');
            // Cutting at the first '.' drops everything after it, e.g. "My Data-v2.csv" becomes
            // "my data-v2" and then "my_data_v2"; a name starting with '.' keeps its dot until the
            // replacements below turn it into '_'.
            if (l > 0)
            {
                ret = ret.Substring(0, l);
            }
            foreach (string s in strippings)
            {
                // Only the listed characters are replaced, so other symbols remain and can still
                // fail IsValidName until the user edits the name.
                ret = ret.Replace(s, "_");             
            }
            return ret;            
        }

    }
}
