// Stand-in for SQL Server, Jalvevo's database, which can't be had here: a small ADO.NET provider
// that hands the work to SQLite (Mono.Data.Sqlite) and rewrites the few T-SQL forms that
// LINQ to SQL sends. Register SqlServerStandIn.StandInFactory in system.data/DbProviderFactories.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() { return new StandInConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(); }
        public override DbParameter CreateParameter() { return new SqliteParameter(); }
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        // LINQ to SQL picks its SQL Server 2008 mode from this.
        public override string ServerVersion { get { return "10.00.1600"; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, Inner.BeginTransaction());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection _connection;
        internal readonly SqliteTransaction Inner;

        internal StandInTransaction(StandInConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        // Must be the wrapper, or SubmitChanges finds the transaction does not match its connection.
        protected override DbConnection DbConnection { get { return _connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }

    public sealed class StandInCommand : DbCommand
    {
        private static readonly Regex DboPrefix = new Regex(@"\[dbo\]\.|\bdbo\.", RegexOptions.IgnoreCase);
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+)TOP\s*\((\d+)\)\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Identity = new Regex(@"SELECT\s+CONVERT\s*\(\s*Int\s*,\s*SCOPE_IDENTITY\s*\(\s*\)\s*\)", RegexOptions.IgnoreCase);

        private readonly SqliteCommand _inner = new SqliteCommand();
        private StandInConnection _connection;
        private StandInTransaction _transaction;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return _inner.CommandTimeout; } set { _inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _inner.CommandType; } set { _inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return _inner.UpdatedRowSource; } set { _inner.UpdatedRowSource = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (StandInConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set { _transaction = (StandInTransaction)value; }
        }

        public override void Cancel() { _inner.Cancel(); }
        /// <summary>
        /// Does nothing, whereas SqlCommand.Prepare prepares the statement on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return _inner.CreateParameter(); }

        public override int ExecuteNonQuery() { return Prepared().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Prepared().ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Prepared().ExecuteReader(behavior); }

        /// <summary>
        /// Hands the T-SQL over to SQLite: no schema prefix, TOP (n) as LIMIT n, and the identity
        /// read-back after an INSERT as last_insert_rowid().
        /// </summary>
        internal static string Rewrite(string sql)
        {
            sql = DboPrefix.Replace(sql, "");
            // Only this exact CONVERT(Int, SCOPE_IDENTITY()) form is replaced. last_insert_rowid()
            // gives the connection's last inserted rowid, not the scope-limited identity that SQL
            // Server returns.
            sql = Identity.Replace(sql, ";SELECT CAST(last_insert_rowid() AS INT)");
            // Only a TOP at the very start becomes LIMIT, appended after the rest of the
            // statement. For example, SELECT TOP (1) a FROM t ORDER BY a becomes SELECT a FROM t
            // ORDER BY a LIMIT 1. A TOP inside a subquery reaches SQLite unchanged, although SQL
            // Server accepts it there.
            Match top = Top.Match(sql);
            if (top.Success)
                sql = top.Groups[1].Value + top.Groups[3].Value.TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[2].Value;
            return sql;
        }

        private SqliteCommand Prepared()
        {
            _inner.Connection = _connection.Inner;
            _inner.Transaction = _transaction == null ? null : _transaction.Inner;
            _inner.CommandText = Rewrite(CommandText);
            return _inner;
        }
    }
}
