/*
 * Stand-in for System.Data.OleDb.OleDbConnection (the Jet 4.0 provider that opens Access .mdb
 * files). Mono has no OleDb, so this connection hands on to SQLite through Mono.Data.Sqlite: the
 * connection string "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=<path>[;Jet OLEDB:Database
 * Password=...]" opens the SQLite file at <path> (the password is ignored). As with Jet, a missing
 * file is an error rather than a new database. Commands and transactions are SQLite's own, so
 * Access SQL runs as far as SQLite accepts it (CHAR(255), YESNO, DATETIME, Text, Create Index,
 * [name] quoting and ? parameters all do). This file is compiled into every assembly that uses
 * OleDb and is internal there; members shared between assemblies are typed DbConnection.
 */
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// OleDb 连接的替代：打开连接字符串中 Data Source 指定的 SQLite 数据库文件
    /// </summary>
    internal sealed class OleDbConnection : DbConnection
    {
        private readonly SqliteConnection _connection = new SqliteConnection();
        private string _connectionString = string.Empty;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Jet 连接字符串；设置时换成同一文件的 SQLite 连接字符串
        /// </summary>
        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value ?? string.Empty;
                var builder = new DbConnectionStringBuilder { ConnectionString = _connectionString };
                object source;
                DataSourcePath = builder.TryGetValue("Data Source", out source) ? Convert.ToString(source) : string.Empty;
                _connection.ConnectionString = "Data Source=" + DataSourcePath + ";Version=3";
            }
        }

        private string DataSourcePath { get; set; }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return DataSourcePath; }
        }

        public override string ServerVersion
        {
            get { return _connection.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return _connection.State; }
        }

        public override void Open()
        {
            if (!File.Exists(DataSourcePath))
            {
                throw new FileNotFoundException("找不到数据库文件", DataSourcePath);
            }
            _connection.Open();
        }

        public override void Close()
        {
            _connection.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            _connection.ChangeDatabase(databaseName);
        }

        public override DataTable GetSchema()
        {
            return _connection.GetSchema();
        }

        public override DataTable GetSchema(string collectionName)
        {
            return _connection.GetSchema(collectionName);
        }

        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            return _connection.GetSchema(collectionName, restrictionValues);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return _connection.BeginTransaction(isolationLevel);
        }

        /// <summary>
        /// 返回 SQLite 的命令；它的 Connection 是内部的 SQLite 连接，不能再设为本连接
        /// </summary>
        protected override DbCommand CreateDbCommand()
        {
            return _connection.CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _connection.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
