/*
 * Drives TestSL3's FileUpload through a Host: each file is written to a temporary folder and its
 * path queued on Host.Input as the answer to the browse dialog, and then the status text and
 * progress bars are polled while the server analyzes the upload and inserts it as a table. Rows
 * reads that table back from the stub's database file to check what was stored. Table names get a
 * random suffix so that runs do not collide in that shared database. The last two tests call
 * FileUpload's name helpers and ResponseMessage's stream round trip directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using Mono.Data.Sqlite;
using SilverlightStandIn;
using TestSL3;
using Xunit;

namespace Tests
{
    /// <summary>Drives FileUpload, as TestSL3's App creates it, on the Silverlight stand-in against the stub FileAnalyzer.ashx on 127.0.0.1:8081.</summary>
    public class TestSL3Tests
    {
        /// <summary>
        /// xUnit creates the class for each fact, so every test gets a new host; TestSL3 is given
        /// no init parameters.
        /// </summary>
        readonly Host host = new Host(typeof(App).Assembly, new Uri("http://127.0.0.1:8081/ClientBin/TestSL3.xap"), new Dictionary<string, string>(), new Uri("http://127.0.0.1:8081/"));
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        T Element<T>(string name) where T : class
        {
            return ((FileUpload)host.App.RootVisual).FindName(name) as T;
        }

        string Browse(string fileName, string content)
        {
            string path = Path.Combine(folder, fileName);
            File.WriteAllText(path, content);
            // The path is queued before the click so the browse dialog picks it up as the chosen
            // file.
            Host.Input.Add(path);
            host.Execute("click btnBrowse");
            return path;
        }

        string UploadAndWait(string tableName, string expectedEnd)
        {
            host.Execute("type tbTableName " + tableName);
            host.Execute("click btnUpload");
            return WaitFor(expectedEnd);
        }

        string WaitFor(string expectedEnd)
        {
            // Up to 30 polls of half a second, about fifteen seconds; the last status is returned
            // whether or not the expected text arrived.
            for (int i = 0; i < 30 && !Element<TextBox>("tbStatus").Text.Contains(expectedEnd); i++)
                host.Execute("wait 0.5");
            return Element<TextBox>("tbStatus").Text;
        }

        static List<string> Rows(string table)
        {
            var rows = new List<string>();
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/UploadServer/App_Data/FileAnalyzer.db")))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "SELECT * FROM \"" + table + "\"";
                // Only the first two columns are read, as text, giving name=value pairs joined by
                // a comma.
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(reader.GetName(0) + "=" + reader.GetString(0) + "," + reader.GetName(1) + "=" + reader.GetString(1));
            }
            return rows;
        }

        [Fact]
        public void BrowseShowsTheFileAndItsTableNameAndEnablesUpload()
        {
            Assert.False(Element<Button>("btnUpload").IsEnabled);
            Browse("Fruit Basket-2.csv", "a,b\n");
            Assert.Equal("Fruit Basket-2.csv", Element<TextBox>("tbSelectedFile").Text);
            // The expected name is the file name lower-cased, without its extension, and with the
            // space and hyphen turned into underscores.
            Assert.Equal("fruit_basket_2", Element<TextBox>("tbTableName").Text);
            Assert.True(Element<Button>("btnUpload").IsEnabled);
        }

        [Fact]
        public void UploadInsertsHeaderedAndHeaderlessFilesAsTables()
        {
            string table = "fruit" + Guid.NewGuid().ToString("N");
            Browse("fruit & veg #1.csv", "name,qty\napple,3\npear,5\n");
            string status = UploadAndWait(table, "rowcount");
            Assert.Contains("fruit & veg #1.csv uploaded as table '" + table + "' rowcount: 2", status);
            // All three bars at 1.0 show that upload, analysis and bulk insert each finished.
            Assert.Equal(new[] { 1.0, 1.0, 1.0 }, new[] { Element<ProgressBar>("progressUpload").Value, Element<ProgressBar>("progressAnalyze").Value, Element<ProgressBar>("progressBulkInsert").Value });
            Assert.Equal("Data Inserted Successful!", Element<TextBlock>("txtMessage").Text);
            Assert.Equal(new[] { "name=apple,qty=3", "name=pear,qty=5" }, Rows(table));

            Browse("semi.txt", "1;a\n2;b\n3;c\n");
            // The test expects index 1 of the delimiter list to split on semicolons; with the
            // header box cleared, the columns are named Column1 and Column2.
            host.Execute("select cbDelimiter 1");
            host.Execute("check cbColumnHeader false");
            UploadAndWait(table + "semi", "rowcount: 3");
            Assert.Equal(new[] { "Column1=1,Column2=a", "Column1=2,Column2=b", "Column1=3,Column2=c" }, Rows(table + "semi"));
        }

        [Fact]
        public void AFileOfExactlyOneChunkIsSentWhole()
        {
            string table = "chunk" + Guid.NewGuid().ToString("N");
            // Each row is 1024 characters (1021 letters, a comma, a digit and a newline), so 4096
            // rows come to 4194304 characters, the size the test's name calls exactly one chunk.
            var row = new string('a', 1021) + ",1\n";
            Browse("chunk.csv", string.Concat(Enumerable.Repeat(row, 4096)));
            host.Execute("check cbColumnHeader false");
            Assert.Contains("rowcount: 4096", UploadAndWait(table, "rowcount"));
        }

        [Fact]
        public void InvalidTableNameIsRefusedBeforeUpload()
        {
            Browse("fruit.csv", "name,qty\napple,3\n");
            host.Execute("type tbTableName fruit basket");
            // The space makes the name invalid, and the check comes before any upload, so the
            // status box stays empty.
            host.Execute("click btnUpload");
            Assert.StartsWith("Error: Invalid table name", Element<TextBlock>("txtMessage").Text);
            Assert.Equal("", Element<TextBox>("tbStatus").Text);
        }

        [Fact]
        public void ServerAndFileErrorsShowInTheStatusBox()
        {
            // A row of three values under a two-column header: the server's error reaches the
            // status box with no row count, and Upload is enabled again.
            Browse("ragged.csv", "name,qty\napple,3,extra\n");
            string status = UploadAndWait("ragged" + Guid.NewGuid().ToString("N"), "values were supplied");
            Assert.Contains("has 2 columns but 3 values were supplied", status);
            Assert.DoesNotContain("rowcount", status);
            Assert.True(Element<Button>("btnUpload").IsEnabled);

            string path = Browse("gone.csv", "name,qty\napple,3\n");
            host.Execute("click btnUpload");
            // The file is deleted right after the click, and the test expects the upload to fail
            // because the file is no longer found.
            File.Delete(path);
            Assert.Contains("Could not find file", WaitFor("Could not find"));
            Assert.True(Element<Button>("btnUpload").IsEnabled);
        }

        [Fact]
        public void NamesAreEscapedAndValidated()
        {
            // Each character other than a letter or digit becomes an underscore and the extension
            // is dropped: in O'Brien's [list].txt both apostrophes, the space and both brackets
            // each turn into an underscore.
            Assert.Equal("my_data_file_", FileUpload.EscapeToName("My Data-File(.csv"));
            Assert.Equal("o_brien_s__list_", FileUpload.EscapeToName("O'Brien's [list].txt"));
            Assert.True(FileUpload.IsValidName("table_1"));
            // A hyphen or a space makes a name invalid, while letters, digits and underscores
            // pass.
            Assert.False(FileUpload.IsValidName("table-1"));
            Assert.False(FileUpload.IsValidName("drop table"));
        }

        [Fact]
        public void ResponseMessageIsWrittenAndReadBackWithItsParams()
        {
            // Params holds a string, a double and an int; reading back 3 as an int and 0.5 as a
            // double shows each value keeps its kind through the stream.
            var message = new ResponseMessage { Error = "failed" };
            message.Params["mode"] = "upload";
            message.Params["work2"] = 0.5;
            message.Params["rows"] = 3;
            var stream = new MemoryStream();
            message.WriteToStream(stream);
            stream.Position = 0;
            var read = ResponseMessage.ReadFromStream(stream);
            Assert.Equal("failed", read.Error);
            Assert.Equal("upload", read.Params["mode"]);
            Assert.Equal(0.5, (double)read.Params["work2"]);
            Assert.Equal(3, read.Params["rows"]);
        }
    }
}
