/*
 * Maps .NET types to SQLite column type names and opens, creates or password-protects SQLite
 * database files through System.Data.SQLite. CreateConnection calls CreateDataBase when the file
 * is missing, and that method builds the file from scratch and sets the password if one is given.
 * The returned connection is not opened.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace X.CommLib.DataBase
{
    /// <summary>
    /// sqlite3 数据库的创建与连接
    /// </summary>
    public static class SqliteDbCreater
    {
        /// <summary>
        /// 获取 .net 类型对应的 sqlite 类型
        /// </summary>
        public static string GetSqliteDataType(Type type)
        {
            // Unwrapping Nullable<T> makes int? map to INTEGER just like int.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool) || type == typeof(byte) || type == typeof(short) || type == typeof(int) || type == typeof(long)
                || type.IsEnum)
            {
                return "INTEGER";
            }
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
            {
                return "REAL";
            }
            if (type == typeof(DateTime))
            {
                return "DATETIME";
            }
            if (type == typeof(byte[]))
            {
                return "BLOB";
            }
            // Any type not matched above, such as string, Guid or char, maps to TEXT.
            return "TEXT";
        }

        /// <summary>
        /// 连接 sqlite db
        /// </summary>
        /// <param name="filePath">数据库文件</param>
        /// <param name="pass">密码，不需要则为null</param>
        /// <param name="autoCreate">db不存在是否创建</param>
        public static SQLiteConnection CreateConnection(string filePath, string pass = null, bool autoCreate = true)
        {
            if (!File.Exists(filePath))
            {
                if (!autoCreate)
                {
                    throw new FileNotFoundException($"数据库文件{filePath}不存在", filePath);
                }
                // This is reached only when the file is missing, so the delete inside
                // CreateDataBase does nothing on this path.
                CreateDataBase(filePath, pass);
            }
            var sb = new SQLiteConnectionStringBuilder { DataSource = filePath };
            // A null or empty password leaves the Password key out of the connection string.
            if (!string.IsNullOrEmpty(pass))
            {
                sb.Password = pass;
            }
            return new SQLiteConnection(sb.ConnectionString);
        }

        /// <summary>
        /// 创建数据库，文件存在则先删除旧数据库文件
        /// </summary>
        public static void CreateDataBase(string filePath, string pass)
        {
            if (File.Exists(filePath))
            {
                // An existing database and all of its data are lost here.
                File.Delete(filePath);
            }
            SQLiteConnection.CreateFile(filePath);
            if (string.IsNullOrEmpty(pass))
            {
                return;
            }
            // ChangePassword needs an open connection, and this one opens without a password
            // because the file was just created.
            using (var conn = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = filePath }.ConnectionString))
            {
                conn.Open();
                conn.ChangePassword(pass);
            }
        }

        /// <summary>
        /// 获取数据库中上一次插入的 rowID
        /// </summary>
        public static long GetLastInsertRowId(SQLiteConnection connection)
        {
            return connection.LastInsertRowId;
        }
    }
}
