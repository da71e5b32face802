/*
 * Helpers for OleDb (Access) databases that build a connection string from a provider and a file
 * path, check whether tables and indexes exist, and run a batch of SQL statements. The existence
 * checks and the command execution are passed to DataBaseTools. RunSqlCommand receives the
 * connection, a callback that is given a command, and the transaction flag.
 */
using System.Data;
using System.Data.Common;

namespace X.CommLib.DataBase
{
    /// <summary>
    /// OleDb(Access)数据库帮助类
    /// </summary>
    public static class OleDataBaseHelper
    {
        /// <summary>
        /// 返回 Access 数据库的连接字符串，如 Provider=Microsoft.Jet.OLEDB.4.0;Data Source=d:\a.mdb
        /// </summary>
        /// <param name="dbPath">数据库文件路径</param>
        /// <param name="provider">OleDb 提供者</param>
        public static string GetAccessConectStr(string dbPath, string provider)
        {
            // Values are inserted as given: provider "P" and path "d:\a.mdb" give "Provider=P;Data
            // Source=d:\a.mdb".
            return string.Format("Provider={0};Data Source={1}", provider, dbPath);
        }

        /// <summary>
        /// 数据库表是否存在
        /// </summary>
        public static bool UserTableIsExist(DbConnection connection, string tableName)
        {
            return DataBaseTools.UserTableIsExist(connection, tableName);
        }

        /// <summary>
        /// 索引是否存在
        /// </summary>
        public static bool UserIndexIsExist(DbConnection connection, string indexName)
        {
            return DataBaseTools.UserIndexIsExist(connection, indexName);
        }

        /// <summary>
        /// 依次执行 SQL 语句；连接未打开时打开并在结束后关闭
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="sqls">SQL 语句</param>
        /// <param name="useTransaction">是否在一个事务中执行(出错时全部回滚)</param>
        public static void ExecuteSqlCommands(DbConnection connection, string[] sqls, bool useTransaction)
        {
            DataBaseTools.RunSqlCommand<int, DbConnection, DbCommand>(connection, command =>
            {
                foreach (string sql in sqls)
                {
                    // One command object is reused, and each statement replaces CommandText before
                    // it runs, in array order.
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
                // The statement count becomes the callback's result, which this method discards.
                return sqls.Length;
            }, useTransaction);
        }
    }
}
