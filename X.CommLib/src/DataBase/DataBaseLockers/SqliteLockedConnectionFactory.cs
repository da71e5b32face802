/*
 * SQLite version of the locked connection factory. The constructor makes sure the database file
 * exists, creating it through SqliteDbCreater only when autoCreate is set, and builds the
 * connection string once. Each CreateConnection then returns a new, unopened SQLiteConnection. The
 * RunSql and RunSQlCommand overloads fix the transaction and command types to the SQLite ones, so
 * callers pass only the result type.
 */
using System.Data.SQLite;
using System.IO;

namespace X.CommLib.DataBase.DataBaseLockers
{
    public class SqliteLockedConnectionFactory : DataBaseLockedConnectionFactory<SQLiteConnection>
    {
        private readonly string _connectionString;

        public SqliteLockedConnectionFactory(string dbPath,string dbPass,bool autoCreate = false)
        {
            //数据库文件不存在，并且设置了自动创建，此时创建数据库文件并且设置密码
            if (!File.Exists(dbPath))
            {
                if (!autoCreate)
                {
                    // A missing file with autoCreate false fails here, before any connection
                    // string exists.
                    throw new FileNotFoundException($"数据库文件{dbPath}不存在");
                }

                SqliteDbCreater.CreateDataBase(dbPath, dbPass);
            }


            var sqlConnectionSb = new SQLiteConnectionStringBuilder
            {
                DataSource = dbPath,
            };
            // A null or empty password leaves the Password key out of the connection string.
            if (!string.IsNullOrEmpty(dbPass))
            {
                sqlConnectionSb.Password = dbPass;
            }

            _connectionString = sqlConnectionSb.ConnectionString;
        }


        protected override SQLiteConnection CreateConnection()
        {
            return new SQLiteConnection(_connectionString);
        }


        public TOut RunSql<TOut>(DataBaseTools.RunSqlFunc<TOut, SQLiteConnection, SQLiteTransaction> func, bool readOnly = true, bool needTranscation = true)
        {
            // The readOnly flag picks a read lock (true) or a write lock (false).
            return this.RunSql<TOut, SQLiteTransaction>(func,readOnly,needTranscation);
        }

        public TOut RunSQlCommand<TOut>(DataBaseTools.RunSqlCommandFunc<TOut, SQLiteCommand> func, bool readOnly = true, bool needTranscation = true)
        {
            return this.RunSQlCommand<TOut, SQLiteTransaction, SQLiteCommand>(func, readOnly, needTranscation);
        }
    }
}
