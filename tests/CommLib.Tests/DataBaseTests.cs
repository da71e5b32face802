/*
 * Exercises the database helpers on SQLite files. DataBaseTools is tested for schema queries and
 * SqliteHelper for insert and read helpers. SqlTools is tested for insert, update and index, and
 * SqliteLockedConnectionFactory for transactions and locking. A fake DbConnection covers the
 * schema path that reads a Tables collection, and helper threads test whether a write run keeps
 * other threads out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using X.CommLib.DataBase;
using X.CommLib.DataBase.DataBaseLockers;
using Xunit;

namespace CommLib.Tests
{
    public class DataBaseTests : TempDir
    {
        /// <summary>
        /// Clearing the SQLite pools closes pooled connections, so they no longer hold the database
        /// files open when base.Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            base.Dispose();
        }

        /// <summary>SqlTools leaves CREATE TABLE to each provider; the tests use SQL.</summary>
        private class SqliteTools : SqlTools
        {
            /// <summary>
            /// Tests that reach CreateDataTable fail here, so every table is created with plain SQL
            /// through Run.
            /// </summary>
            public override void CreateDataTable(DbConnection conn, string tableName, DataColumn[] columns, string[] primaryKeys)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>An open connection whose Tables schema lists its tables as a server database does.</summary>
        private class BaseTableConnection : DbConnection
        {
            public override string ConnectionString { get; set; }
            public override string Database => "main";
            public override string DataSource => "server";
            public override string ServerVersion => "1";
            public override ConnectionState State => ConnectionState.Open;
            public override void ChangeDatabase(string databaseName) { }
            public override void Open() { }
            public override void Close() { }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
            protected override DbCommand CreateDbCommand() => throw new NotSupportedException();

            /// <summary>
            /// The same two rows come back whatever collection is asked for. The tests expect only
            /// the BASE TABLE row to count as a user table, so ProductView never appears.
            /// </summary>
            public override DataTable GetSchema(string collectionName)
            {
                var tables = new DataTable(collectionName);
                tables.Columns.Add("TABLE_NAME");
                tables.Columns.Add("TABLE_TYPE");
                tables.Rows.Add("Product", "BASE TABLE");
                tables.Rows.Add("ProductView", "VIEW");
                return tables;
            }
        }

        /// <summary>
        /// ExecuteScalar gives the first column of the first row, which is null for statements such
        /// as CREATE that return no rows.
        /// </summary>
        private static object Run(SQLiteConnection conn, string sql)
        {
            return DataBaseTools.RunSqlCommand<object, SQLiteConnection, SQLiteCommand>(conn, cmd => { cmd.CommandText = sql; return cmd.ExecuteScalar(); });
        }

        /// <summary>
        /// The event is set only after the action returns. If the action blocks, Wait times out
        /// instead. As a background thread, it does not keep the test process alive.
        /// </summary>
        private static ManualResetEventSlim OnThread(Action action)
        {
            var done = new ManualResetEventSlim();
            new Thread(() => { action(); done.Set(); }) { IsBackground = true }.Start();
            return done;
        }

        [Fact]
        public void CreatesADatabaseThenReadsItsSchemaAndRows()
        {
            using (var conn = SqliteDbCreater.CreateConnection(In("a.db")))
            {
                Run(conn, "CREATE TABLE Product (Id INTEGER PRIMARY KEY, Name TEXT, Price REAL)");

                Assert.True(DataBaseTools.UserTableIsExist(conn, "Product"));
                Assert.False(DataBaseTools.UserTableIsExist(conn, "Plan"));
                Assert.Equal(new[] { "Product" }, DataBaseTools.GetUserTableNames(conn));
                Assert.Equal(new[] { "Id", "Name", "Price" }, DataBaseTools.GetTableColumnInfos(conn, "Product").Select(c => c.Name));
                Assert.True(DataBaseTools.UserColumnIsExist(conn, "Product", "Name"));
                Assert.Equal(ConnectionState.Closed, conn.State); // each tool closes what it opened

                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // Price is given as null. Running the same insert twice adds two rows, with
                    // ids 1 and 2, so the last insert id is 2.
                    SqliteHelper.InitInsertSql(cmd, "Product", new Dictionary<string, object> { { "Name", "钢笔" }, { "Price", null } });
                    cmd.ExecuteNonQuery();
                    cmd.ExecuteNonQuery();
                }
                Assert.Equal(2, SqliteHelper.GetLastInsertId(conn));
                using (var reader = new SQLiteCommand("SELECT Name, Price FROM Product", conn).ExecuteReader())
                {
                    reader.Read();
                    Assert.Equal("钢笔", SqliteHelper.ReadDataString(reader, "Name"));
                    Assert.Equal(9.5, SqliteHelper.ReadDataValue(reader, "Price", 9.5)); // NULL gives the default
                }
            }
        }

        [Fact]
        public void ListsTheTablesThatAServerDatabaseReportsAsBaseTables()
        {
            var conn = new BaseTableConnection();
            Assert.True(DataBaseTools.UserTableIsExist(conn, "Product"));
            Assert.Equal(new[] { "Product" }, DataBaseTools.GetUserTableNames(conn));
        }

        [Fact]
        public void SqlToolsInsertsUpdatesAndIndexesRows()
        {
            var tools = new SqliteTools();
            using (var conn = SqliteDbCreater.CreateConnection(In("t.db")))
            {
                Run(conn, "CREATE TABLE Product (Name TEXT, Price REAL)");
                // InsertData returns the number of rows affected, 1 here. The second insert gives
                // no Price, so that row's Price is NULL.
                Assert.Equal(1, tools.InsertData(conn, "Product", new Dictionary<string, object> { { "Name", "pen" }, { "Price", 1.5 } }));
                tools.InsertData(conn, "Product", new Dictionary<string, object> { { "Name", "ink" } });

                // One column in both values and where binds twice.
                Assert.Equal(1, tools.UpdateData(conn, "Product", new Dictionary<string, object> { { "Name", "red ink" } },
                    new Dictionary<string, object> { { "Name", "ink" } }));
                // An empty where dictionary updates every row, both of them here. Empty values
                // with a null where change nothing and return 0.
                Assert.Equal(2, tools.UpdateData(conn, "Product", new Dictionary<string, object> { { "Price", 3.0 } }, new Dictionary<string, object>()));
                Assert.Equal(0, tools.UpdateData(conn, "Product", new Dictionary<string, object>(), null));
                // Rows are ordered by name, with "pen" before "red ink". SQLite prints the REAL
                // 3.0 as "3.0".
                Assert.Equal("pen=3.0,red ink=3.0", Run(conn, "SELECT group_concat(Name || '=' || Price) FROM (SELECT * FROM Product ORDER BY Name)"));

                // The second call uses the same index name with fewer columns. It leaves the
                // existing index in place and does not throw.
                tools.CreateCreateIndex(conn, "IX_Product_Name", "Product", "Name", "Price");
                tools.CreateCreateIndex(conn, "IX_Product_Name", "Product", "Name"); // already there: no error
                Assert.True(DataBaseTools.UserIndexIsExist(conn, "IX_Product_Name"));
            }
        }

        [Fact]
        public void LockedFactoryCommitsOrRollsBackEachRunAndNeedsItsFile()
        {
            var factory = new SqliteLockedConnectionFactory(In("f.db"), null, autoCreate: true);
            factory.RunSQlCommand(cmd => { cmd.CommandText = "CREATE TABLE T (v INTEGER)"; return cmd.ExecuteNonQuery(); }, readOnly: false);
            factory.RunSql((conn, tran) => new SQLiteCommand("INSERT INTO T VALUES (1)", conn, tran).ExecuteNonQuery(), readOnly: false);
            // Row 2 is inserted and then the callback throws. The exception reaches the caller,
            // and the count of 1 below shows the run was rolled back.
            Assert.Throws<InvalidOperationException>(() => factory.RunSql<int>((conn, tran) =>
            {
                new SQLiteCommand("INSERT INTO T VALUES (2)", conn, tran).ExecuteNonQuery();
                throw new InvalidOperationException();
            }, readOnly: false));

            Assert.Equal(1L, factory.RunSQlCommand(cmd => { cmd.CommandText = "SELECT COUNT(*) FROM T"; return (long)cmd.ExecuteScalar(); }));

            // Without autoCreate a missing file is an error, and nothing is created.
            var path = In("none.db");
            Assert.Throws<FileNotFoundException>(() => new SqliteLockedConnectionFactory(path, null));
            Assert.Throws<FileNotFoundException>(() => SqliteDbCreater.CreateConnection(path, null, false));
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void AWriterShutsOutOtherThreadsEvenAfterAReadNestedInIt()
        {
            var factory = new SqliteLockedConnectionFactory(In("w.db"), null, autoCreate: true);
            ManualResetEventSlim reader = null;
            // The outer run writes, so it holds the write lock until it returns. The reader thread
            // starts inside it, and each 300 ms wait only shows that the reader stayed out for
            // that long.
            factory.RunSql((conn, tran) =>
            {
                reader = OnThread(() => factory.RunSql((c, t) => 1, needTranscation: false));
                Assert.False(reader.Wait(300), "a reader got in during a write");
                factory.RunSql((c, t) => 0, needTranscation: false); // a read inside the write, on this thread
                Assert.False(reader.Wait(300), "a reader got in once the nested read ended: it released the write lock");
                return 0;
            }, readOnly: false);
            // Once the outer write returns, the reader must finish within 5 seconds.
            Assert.True(reader.Wait(5000));
        }
    }
}
