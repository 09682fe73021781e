/*
 * Drives the uploader's view through a Host, queuing answers on the static Host.Input: first the
 * joined file paths for the file dialog, then one OK or Cancel per overwrite prompt. Results are
 * read back from the status text, the progress bar and the bytes stored under the stub's upload
 * folder. Each test gets its own temporary folder and a random name prefix, so files from
 * different tests never share a stored name. Two tests go below the view, one driving Uploader
 * with a view that makes the overwrite fail and one calling UploadFileService directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using BelmeNo.SLUploader;
using SilverlightStandIn;
using Xunit;

namespace Tests
{
    /// <summary>Drives the uploader's view, as BelmeNo.SLUploader's App creates it, on the Silverlight stand-in against the stub Upload.asmx on 127.0.0.1:8081.</summary>
    public class SLUploaderTests
    {
        /// <summary>
        /// Four levels up from the test binaries, then into the stub site's folder, where the
        /// service stores each file under its bare name.
        /// </summary>
        static readonly string Uploads = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/UploadServer/App_Data/Uploads");
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Files are named prefix-number.txt, so the same number used in different tests still maps
        /// to different stored files.
        /// </summary>
        readonly string prefix = Guid.NewGuid().ToString("N");
        Host host;

        /// <summary>
        /// UseDummyService travels as the bool's text; with the dummy service the tests expect no
        /// file to reach the upload folder.
        /// </summary>
        void Start(bool dummy)
        {
            host = new Host(typeof(App).Assembly, new Uri("http://127.0.0.1:8081/ClientBin/BelmeNo.SLUploader.xap"),
                new Dictionary<string, string> { { "ServiceUri", "Upload.asmx" }, { "UseDummyService", dummy.ToString() } }, new Uri("http://127.0.0.1:8081/Default.aspx"));
        }

        /// <summary>
        /// Returns null when the name is missing or names an element of another type, because of
        /// the as cast.
        /// </summary>
        T Element<T>(string name) where T : class
        {
            return ((FileUploadControl)host.App.RootVisual).FindName(name) as T;
        }

        /// <summary>
        /// Writing again with the same number replaces the local file, which the second round uses
        /// to send new content under an existing name.
        /// </summary>
        string File(int number, string content)
        {
            string path = Path.Combine(folder, prefix + "-" + number + ".txt");
            System.IO.File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Answers must be queued in the order the dialogs will ask for them, and Host.Input is
        /// shared by every host.
        /// </summary>
        string Upload(string[] paths, params string[] answers)
        {
            Host.Input.Add(string.Join("|", paths));
            foreach (string answer in answers)
                Host.Input.Add(answer);
            host.Execute("click btnUpload");
            // Polls up to 50 times at 0.2 seconds, about ten seconds; on timeout the last status
            // is returned and the caller's assertion fails.
            for (int i = 0; i < 50 && !Element<TextBlock>("txtStatus").Text.StartsWith("Done."); i++)
                host.Execute("wait 0.2");
            return Element<TextBlock>("txtStatus").Text;
        }

        [Fact]
        public void FilesAreUploadedAndAnExistingOneIsSentAgainOnlyWhenConfirmed()
        {
            Start(false);
            var paths = new[] { File(1, "one"), File(2, "two"), File(3, new string('3', 300000)) };
            Assert.Equal("Done. Uploaded 3/3 files.", Upload(paths));
            Assert.Equal(3, Element<ProgressBar>("progressUpload").Value);
            Assert.Equal(3, Element<ProgressBar>("progressUpload").Maximum);
            foreach (string path in paths)
                Assert.Equal(System.IO.File.ReadAllBytes(path), System.IO.File.ReadAllBytes(Path.Combine(Uploads, Path.GetFileName(path))));

            host.Execute("click btnOK");
            File(1, "one again");
            File(2, "two again");
            // Both names already exist on the server, so each one prompts: OK resends file 1 and
            // Cancel skips file 2, giving 1 of 2 uploaded while file 2 keeps its first content.
            Assert.Equal("Done. Uploaded 1/2 files.", Upload(new[] { paths[0], paths[1] }, "OK", "Cancel"));
            Assert.Equal("one again", System.IO.File.ReadAllText(Path.Combine(Uploads, prefix + "-1.txt")));
            Assert.Equal("two", System.IO.File.ReadAllText(Path.Combine(Uploads, prefix + "-2.txt")));
        }

        [Fact]
        public void DummyServiceAsksForTheThirdFile()
        {
            Start(true);
            // Only the third file prompts with the dummy service, and cancelling it leaves 2 of 3;
            // the empty queue afterwards shows exactly one answer was used.
            Assert.Equal("Done. Uploaded 2/3 files.", Upload(new[] { File(1, "a"), File(2, "b"), File(3, "c") }, "Cancel"));
            Assert.Empty(Host.Input);
            Assert.False(System.IO.File.Exists(Path.Combine(Uploads, prefix + "-1.txt")));
        }

        [Fact]
        public void OkAfterDoneGoesBackToTheStart()
        {
            Start(true);
            Assert.Equal(Visibility.Collapsed, Element<Button>("btnOK").Visibility);
            Upload(new[] { File(1, "a") });
            Assert.Equal(Visibility.Collapsed, Element<Button>("btnUpload").Visibility);
            Assert.Equal(Visibility.Visible, Element<Button>("btnOK").Visibility);
            host.Execute("click btnOK");
            Assert.Equal(0, Element<ProgressBar>("progressUpload").Value);
            Assert.Equal(Visibility.Visible, Element<Button>("btnUpload").Visibility);
            Assert.Equal(Visibility.Collapsed, Element<Button>("btnOK").Visibility);
        }

        /// <summary>Confirms the overwrite after putting a folder where the stored file was, so the service fails the retry.</summary>
        class RetryFailsView : IFileUploadView
        {
            public string Stored;
            public System.Windows.Threading.Dispatcher Dispatcher { get; set; }
            public string Filter { get { return ""; } }
            public string ServiceUri { get { return "Upload.asmx"; } }
            public bool UseDummyService { get { return false; } }
            public Uri DocumentUri { get { return new Uri("http://127.0.0.1:8081/Default.aspx"); } }

            /// <summary>
            /// Putting a folder under the stored file's name makes the retried write fail on the
            /// server, while returning true still asks for that retry.
            /// </summary>
            public bool ConfirmOverwrite(FileInfo fileInfo)
            {
                System.IO.File.Delete(Stored);
                Directory.CreateDirectory(Stored);
                return true;
            }
        }

        [Fact]
        public void AFailedOverwriteIsNotCountedAndTheUploadsStillComplete()
        {
            Start(false);
            string path = File(1, "new");
            var view = new RetryFailsView { Stored = Path.Combine(Uploads, Path.GetFileName(path)), Dispatcher = host.App.RootVisual.Dispatcher };
            Directory.CreateDirectory(Uploads);
            // An existing file of the same name makes the first attempt come back as FileExists,
            // which is what calls ConfirmOverwrite.
            System.IO.File.WriteAllText(view.Stored, "old");
            var uploader = new Uploader(view, new Uri("http://127.0.0.1:8081/Upload.asmx"));
            UploadsCompleteEventArgs done = null;
            uploader.UploadsComplete += (sender, e) => done = e;
            uploader.UploadFilesAsync(new Queue<FileInfo>(new[] { new FileInfo(path) }));
            for (int i = 0; i < 50 && done == null; i++)
                host.Execute("wait 0.2");
            // The folder is removed before the assertions so that a failing assertion does not
            // leave it in the shared upload folder.
            Directory.Delete(view.Stored);
            // The failed retry is not counted, the total stays 1, and UploadsComplete is still
            // raised.
            Assert.Equal(0, done.UploadedFiles);
            Assert.Equal(1, done.TotalFilesToUpload);
        }

        [Fact]
        public void UploadFileServiceTurnsFileExistsIntoFileExistsException()
        {
            Start(false);
            var service = new UploadFileService(new Uri("http://127.0.0.1:8081/Upload.asmx"), host.App.RootVisual.Dispatcher);
            var file = new FileInfo(File(1, "first"));
            // UploadFile is called on a pool thread while this thread pumps the host with waits;
            // the loop stops once the task is finished or after about ten seconds.
            Func<bool, Task> upload = overwrite =>
            {
                var sent = Task.Run(() => service.UploadFile(file, overwrite));
                for (int i = 0; i < 50 && !sent.IsCompleted; i++)
                    host.Execute("wait 0.2");
                return sent;
            };
            // Wait(0) returns true only if the task already ran to completion, and throws if it
            // faulted; this first upload creates the stored file.
            Assert.True(upload(false).Wait(0));
            var refused = upload(false);
            // The second upload without overwrite meets the stored file, and the FileExists answer
            // surfaces as a FileExistsException wrapped by the task.
            Assert.IsType<FileExistsException>(Assert.Throws<AggregateException>(() => refused.Wait()).InnerException);
            Assert.True(upload(true).Wait(0));
        }
    }
}
