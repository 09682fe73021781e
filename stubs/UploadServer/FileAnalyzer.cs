// Replacement for the FileAnalyzer.ashx server that TestSL3 uploads to, which can't be had here.
// It stores the chunks at their offsets, splits the rows by the delimiter, creates the table in the
// stub site's SQLite database (App_Data/FileAnalyzer.db) and inserts every row, answering each call
// with TestSL3's ResponseMessage: "mode" names the call the client must make next.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Mono.Data.Sqlite;
using TestSL3;

namespace UploadServer
{
    public class FileAnalyzer : IHttpHandler
    {
        class Upload
        {
            public bool HasHeader;
            public char Delimiter;
            public string TableName;
            public string DataPath;
            public string[] Columns;
            public List<string[]> Rows;
        }

        static readonly ConcurrentDictionary<string, Upload> Uploads = new ConcurrentDictionary<string, Upload>();

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            var query = context.Request.QueryString;
            var response = new ResponseMessage();
            response.Params["work2"] = 0.0;
            response.Params["work3"] = 0.0;
            try
            {
                string fileName = query["filename"];
                string mode = query["mode"];
                string appData = context.Server.MapPath("~/App_Data");
                Upload current;
                Directory.CreateDirectory(appData);
                if (mode == "initialize")
                {
                    string delimiter = query["delimiter"];
                    Uploads[fileName] = new Upload
                    {
                        HasHeader = query["hasHeader"] == "True",
                        Delimiter = delimiter == "tab" ? '\t' : delimiter.Single(),
                        TableName = query["tablename"],
                        DataPath = Path.Combine(appData, Guid.NewGuid().ToString("N") + ".upload"),
                    };
                    response.Params["mode"] = "upload";
                }
                else if (!Uploads.TryGetValue(fileName, out current))
                    throw new InvalidOperationException("No upload of " + fileName + " was initialized.");
                else if (mode == "upload")
                {
                    using (var file = new FileStream(current.DataPath, query["first"] == "True" ? FileMode.Create : FileMode.OpenOrCreate))
                    {
                        file.Position = long.Parse(query["offset"]);
                        context.Request.InputStream.CopyTo(file);
                    }
                    response.Params["mode"] = query["last"] == "True" ? "analyze" : "upload";
                }
                else if (mode == "analyze")
                {
                    var rows = File.ReadAllLines(current.DataPath).Where(l => l.Length > 0).Select(l => l.Split(current.Delimiter)).ToList();
                    int width = rows.Count == 0 ? 0 : rows.Max(r => r.Length);
                    current.Columns = current.HasHeader && rows.Count > 0 ? rows[0] : Enumerable.Range(1, width).Select(i => "Column" + i).ToArray();
                    current.Rows = current.HasHeader ? rows.Skip(1).ToList() : rows;
                    response.Params["work2"] = 1.0;
                    response.Params["mode"] = "bulkinsert";
                }
                else if (mode == "bulkinsert")
                {
                    Insert(Path.Combine(appData, "FileAnalyzer.db"), current);
                    Uploads.TryRemove(fileName, out current);
                    File.Delete(current.DataPath);
                    response.Params["work2"] = response.Params["work3"] = 1.0;
                    response.Params["mode"] = "done";
                    response.Params["tablename"] = current.TableName;
                    response.Params["rows"] = current.Rows.Count;
                }
                else
                    throw new ArgumentException("Unknown mode " + mode);
            }
            catch (Exception e)
            {
                response.Error = e.Message;
            }
            Respond(context, response);
        }

        static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        static void Insert(string database, Upload upload)
        {
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    var create = connection.CreateCommand();
                    create.CommandText = "CREATE TABLE " + Quote(upload.TableName) + " (" + string.Join(", ", upload.Columns.Select(c => Quote(c.Trim()) + " TEXT")) + ")";
                    create.ExecuteNonQuery();
                    foreach (string[] row in upload.Rows)
                    {
                        var insert = connection.CreateCommand();
                        insert.CommandText = "INSERT INTO " + Quote(upload.TableName) + " VALUES (" + string.Join(", ", row.Select((v, i) => "@p" + i)) + ")";
                        for (int i = 0; i < row.Length; i++)
                            insert.Parameters.AddWithValue("@p" + i, row[i]);
                        insert.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        static void Respond(HttpContext context, ResponseMessage response)
        {
            context.Response.ContentType = "text/xml";
            response.WriteToStream(context.Response.OutputStream);
        }
    }
}
