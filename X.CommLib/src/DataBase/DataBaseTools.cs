/*
 * Static helpers for ADO.NET connections. Schema queries for tables, columns and indexes read
 * GetSchema collections and filter them with DataTable.Select. RunSql and RunSqlCommand overloads
 * open the connection when needed, optionally wrap a callback in a transaction, and close the
 * connection again only if they opened it. The factory overloads add locking: they take a reader
 * or writer lock, open a fresh connection, run the callback and dispose both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using X.CommLib.DataBase.DataBaseLockers;

namespace X.CommLib.DataBase
{
    /// <summary>
    /// Name and data type of one column, as read from the "Columns" schema collection; both are set
    /// only in the constructor.
    /// </summary>
    public class TableColumnInfo
    {
        public TableColumnInfo(string name,string type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }

        public override string ToString()
        {
            // Name is right-aligned in 20 characters: "id" becomes 18 spaces, "id", a tab, then
            // the type.
            return $"{Name,20}\t{Type}";
        }
    }

    public static class DataBaseTools
    {
        /// <summary>
        /// Callback given a command already bound to any current transaction; its result is
        /// returned to the caller.
        /// </summary>
        public delegate T RunSqlCommandFunc<out T, in TCommand>(TCommand command);

        /// <summary>
        /// Callback given an open connection and the transaction, which is null when no transaction
        /// was requested.
        /// </summary>
        public delegate T RunSqlFunc<out T,in TConnection, in TTransaction>(TConnection connection,TTransaction transaction);

        /// <summary>
        /// 是否需要 打开数据库连接
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool NeedOpenConnection(IDbConnection connection)
        {
            return NeedOpenConnection(connection.State);
        }

        /// <summary>
        /// 是否需要打开数据库连接
        /// </summary>
        /// <param name="connectionState"></param>
        /// <returns></returns>
        public static bool NeedOpenConnection(ConnectionState connectionState)
        {
            // ConnectionState is a flags enum, so this tests the Open bit. Open|Executing (1|4 =
            // 5) gives 5 & 1 == 1, counts as open, and needs no Open call.
            var hasOpen = (connectionState & ConnectionState.Open) == ConnectionState.Open;
            return !hasOpen;
        }

        /// <summary>
        /// 获取数据库表的元数据、列的元数据
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static TableColumnInfo[] GetTableColumnInfos(DbConnection conn, string tableName)
        {
            // A connection opened here is closed again in finally; an already open one is left
            // open.
            var isNeedClose = NeedOpenConnection(conn);
            if (isNeedClose)
            {
                conn.Open();
            }

            try
            {
                var columnsSchema = conn.GetSchema("Columns");
                // Keeps the schema rows whose TABLE_NAME equals tableName. No match gives an empty
                // array.
                var tableColumnDatas = columnsSchema.Select(string.Format("TABLE_NAME = '{0}' ", tableName));

                var columns = new List<TableColumnInfo>(tableColumnDatas.Length);
                foreach (var tableColumn in tableColumnDatas)
                {
                    // A DBNull cell's ToString is empty, and a null one falls back to
                    // string.Empty, so both give empty text.
                    columns.Add(new TableColumnInfo((tableColumn["COLUMN_NAME"]?.ToString()) ?? string.Empty, (tableColumn["DATA_TYPE"]?.ToString()) ?? string.Empty)
                        );
                }

                return columns.ToArray();


            }
            finally
            {
                if (isNeedClose)
                {
                    conn.Close();
                }

            }
        }

        /// <summary>
        /// 判断数据库表中是否存在指定列
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static bool UserColumnIsExist(DbConnection conn,string tableName,string columnName)
        {
            var isNeedClose = NeedOpenConnection(conn);
            if (isNeedClose)
            {
                conn.Open();
            }
            try
            {
                var columnsSchema = conn.GetSchema("Columns");
                // Both the table name and the column name must match the same row.
                var tableColumnDatas = columnsSchema.Select($"TABLE_NAME = '{tableName}' and COLUMN_NAME = '{columnName}'");

                return tableColumnDatas.Length > 0;
            }
            finally
            {
                if (isNeedClose)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 获取数据库中所有的数据库表名称
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static string[] GetUserTableNames(DbConnection conn)
        {
            var isNeedClose = NeedOpenConnection(conn);
            if (isNeedClose)
            {
                conn.Open();
            }

            try
            {
                var tables = conn.GetSchema("Tables");
                // Providers report ordinary tables as "TABLE" or "BASE TABLE". Accepting both, and
                // nothing else, leaves views and other types out.
                var tableDatas = tables.Select("TABLE_TYPE = 'TABLE' OR TABLE_TYPE = 'BASE TABLE'");

                var tableNames = new List<string>();
                foreach (var row in tableDatas)
                {
                    tableNames.Add(row["TABLE_NAME"].ToString());
                }

                return tableNames.ToArray();
            }
            finally
            {
                if (isNeedClose)
                {
                    conn.Close();
                }

            }
        }

        /// <summary>
        /// 数据库表是否存在
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static bool UserTableIsExist(DbConnection conn, string tableName)
        {
            var isNeedClose = NeedOpenConnection(conn);
            if (isNeedClose)
            {
                conn.Open();
            }
            try
            {
                var tables = conn.GetSchema("Tables");
                var tableDatas = tables.Select($"TABLE_NAME = '{tableName}' AND ( TABLE_TYPE = 'TABLE' OR TABLE_TYPE = 'BASE TABLE' ) ");

                return tableDatas.Length > 0;
            }
            finally
            {
                if (isNeedClose)
                {
                    conn.Close();
                }
            }
        }

        static Converter<string, string> cc;

        /// <summary>
        /// Brackets every identifier. For ("ix", "t", "a", "b") it gives "CREATE INDEX [ix] On [t]
        /// ( [a], [b] ) ;".
        /// </summary>
        public static string GenerateCreateIndexSql(string idxName, string tableName, params string[] columnNames)
        {
            var newColumnNames = Array.ConvertAll(columnNames, name => $"[{name}]");
            var columns = string.Join(", ", newColumnNames);

            return $"CREATE INDEX [{idxName}] On [{tableName}] ( {columns} ) ;";
        }

        

        /// <summary>
        /// Matches on index name alone, whatever table the index belongs to.
        /// </summary>
        public static bool UserIndexIsExist(DbConnection conn,string indexName)
        {
            var isNeedClose = NeedOpenConnection(conn);
            if (isNeedClose)
            {
                conn.Open();
            }
            try
            {
                var indices = conn.GetSchema("Indexes");
                var indexDatas = indices.Select($"INDEX_NAME = '{indexName}'");

                return indexDatas.Length > 0;
            }
            finally
            {
                if (isNeedClose)
                {
                    conn.Close();
                }
            }
        }

        static void OutputTable(string title, DataTable dataTable)
        {
            foreach (DataColumn column in dataTable.Columns)
            {
                var columnInfo = $"{column.ColumnName}[{column.DataType}]";
            }

            foreach (DataRow row in dataTable.Rows)
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                }
            }
        }

        /// <summary>
        /// Reads the list of schema collections, then fetches each collection by its CollectionName
        /// and passes it to OutputTable. It opens and closes the connection like the other schema
        /// helpers.
        /// </summary>
        public static void OutputDBSchema(DbConnection dbConnection)
        {
            var isNeedOpen = NeedOpenConnection(dbConnection);

            try
            {
                if (isNeedOpen)
                {
                    dbConnection.Open();
                }
                var schemas = dbConnection.GetSchema();
                OutputTable("总表", schemas);
                
                foreach (DataRow row in schemas.Rows)
                {
                    OutputTable(row["CollectionName"].ToString(), dbConnection.GetSchema(row["CollectionName"].ToString()));
                }
            }
            finally
            {
                if (isNeedOpen)
                {
                    dbConnection.Close();
                }
            }
        }

        /// <summary>
        /// Remembers the starting state and opens the connection unless it is exactly Open. It
        /// closes the connection in finally only in that case, so an open connection stays open.
        /// func's result is returned after Commit. Any exception triggers Rollback and is rethrown
        /// unchanged.
        /// </summary>
        public static TOut RunSql<TOut, TConnection, TTransaction>(TConnection connection,
            RunSqlFunc<TOut, TConnection, TTransaction> func, bool needTranscation = true)
            where TConnection : DbConnection
            where TTransaction : DbTransaction
        {
            ConnectionState initialState = connection.State;

            try
            {
                if (initialState != ConnectionState.Open)
                {
                    connection.Open();
                }

                // TTransaction is a DbTransaction class, so default is null; func then receives
                // null when no transaction is wanted.
                TTransaction transaction = default;
                if (needTranscation)
                {
                    // The provider's transaction must be a TTransaction, or the cast throws
                    // InvalidCastException before func runs.
                    transaction = (TTransaction)connection.BeginTransaction();
                }

                try
                {
                    TOut r = func((TConnection)connection, transaction);
                    // An exception thrown by Commit also reaches the catch, which then calls
                    // Rollback.
                    transaction?.Commit();
                    return r;
                }
                catch
                {
                    transaction?.Rollback();
                    throw;
                }
            }
            finally
            {
                if (initialState != ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Lock first, then connection. readOnly picks a read or a write lock. GetConnection(true)
        /// opens the connection, so the inner RunSql sees Open and does not close it. Instead the
        /// inner using disposes the connection, and only then does the outer using release the
        /// lock.
        /// </summary>
        public static TOut RunSql<TOut, TConnection, TTransaction>(DataBaseLockedConnectionFactory<TConnection> connection,
            RunSqlFunc<TOut, TConnection, TTransaction> func, bool readOnly = true, bool needTranscation = true)
            where TConnection : DbConnection
            where TTransaction : DbTransaction
        {
            using (var lockedConn = connection.CreateConnection(readOnly))
            {
                using (var tconnection = lockedConn.GetConnection(true))
                {
                    return RunSql(tconnection, func, needTranscation);
                }
            }
        }

        /// <summary>
        /// Wraps func in a RunSqlFunc, so the locking, opening and transaction handling of the
        /// factory RunSql overload apply to it.
        /// </summary>
        public static T RunSqlCommand<T, TConnection, TTransaction, TCommand>(DataBaseLockedConnectionFactory<TConnection> connection,
            RunSqlCommandFunc<T, TCommand> func, bool readOnly = true, bool needTranscation = true)
            where TConnection : DbConnection
            where TTransaction : DbTransaction
            where TCommand : DbCommand
        {
            // Binds a fresh command to the transaction, if there is one, before handing it to
            // func, and disposes it when func returns.
            RunSqlFunc<T, TConnection, TTransaction> runWithCommand = (conn, transaction) =>
            {
                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    if (transaction != null)
                    {
                        dbCommand.Transaction = transaction;
                    }
                    // The provider's command must be a TCommand, or this cast throws
                    // InvalidCastException.
                    return func((TCommand)dbCommand);
                }
            };

            return RunSql(connection, runWithCommand, readOnly, needTranscation);
        }

        /// <summary>
        /// Owns the whole unit of work. It opens the connection if needed, begins a transaction
        /// when asked, and delegates to the overload below. Commit, Rollback and closing all happen
        /// here.
        /// </summary>
        public static T RunSqlCommand<T,TConnection,TCommand>(TConnection connection,RunSqlCommandFunc<T, TCommand> func, bool needTransaction = true)
            where TConnection:DbConnection
            where TCommand:DbCommand
        {
            var needClose = false;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
                needClose = true;
            }

            DbTransaction transaction = null;
            if (needTransaction)
            {
                transaction = connection.BeginTransaction();
            }

            try
            {
                // The connection is already open at this point, so the inner overload leaves
                // closing to this method's finally.
                var r = RunSqlCommand<T,TConnection,DbTransaction,TCommand>(connection, func, transaction);
                transaction?.Commit();
                return r;
            }
            catch (Exception)
            {
                transaction?.Rollback();
                throw;
            }
            finally
            {
                if (needClose)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Binds the caller's transaction but never commits or rolls it back; that stays with the
        /// caller. A connection that was not open is opened here and closed when func returns, so
        /// func must finish with anything tied to the command, such as a data reader, before
        /// returning.
        /// </summary>
        public static TOut RunSqlCommand<TOut, TConnection, TTransaction, TCommand>(TConnection connection,
            RunSqlCommandFunc<TOut, TCommand> func, TTransaction transaction = null)
            where TConnection : DbConnection
            where TTransaction : DbTransaction
            where TCommand : DbCommand
        {
            var needClose = false;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
                needClose = true;
            }
            try
            {
                // The provider's command must be a TCommand, or this cast throws
                // InvalidCastException.
                using (var command = (TCommand)connection.CreateCommand())
                {
                    if (transaction != null)
                    {
                        command.Transaction = transaction;
                    }

                    return func(command);
                }
            }
            finally
            {
                if (needClose)
                {
                    connection.Close();
                }
            }
        }
    }
}
