/*
 * Static SQLite helpers built on System.Data.SQLite. The obsolete wrappers forward connection
 * creation, database creation and type mapping to SqliteDbCreater. The region builds a
 * parameterized INSERT on a caller's command and reads typed column values from a data reader.
 * InitInsertSql only fills the command text and parameters, so executing the command is left to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace X.CommLib.DataBase
{
    /// <summary>
    /// sqlite3 帮助类
    /// </summary>
    public static class SqliteHelper
    {
        private static void Test()
        {
            var conn = CreateConnection(@"C:\Users\devuser\Desktop\工作临时目录\BradeNia1 数据\CustomerRepository_nokey.db");

            var columns = DataBaseTools.GetTableColumnInfos(conn, "customerInfo");
            foreach (var col in columns)
            {
            }
        }

        /// <summary>
        /// 获取 .net 类型转换为 sqlite 类型
        /// </summary>
        [Obsolete("请使用 SqliteDbCreater")]
        public static string GetSqliteDataType(Type type)
        {
            return SqliteDbCreater.GetSqliteDataType(type);
        }

        /// <summary>
        /// 连接 sqlite db
        /// </summary>
        /// <param name="filePath">数据库文件</param>
        /// <param name="pass">密码，不需要则为null</param>
        /// <param name="autoCreate">db不存在是否创建</param>
        /// <returns>数据库连接</returns>
        [Obsolete("请使用 SqliteDbCreater")]
        public static SQLiteConnection CreateConnection(string filePath, string pass = null, bool autoCreate = true)
        {
            return SqliteDbCreater.CreateConnection(filePath, pass, autoCreate);
        }

        /// <summary>
        /// 创建数据库，文件存在则先删除旧数据库文件
        /// </summary>
        [Obsolete("请使用 SqliteDbCreater")]
        public static void CreateDataBase(string filePath, string pass)
        {
            SqliteDbCreater.CreateDataBase(filePath, pass);
        }

        /// <summary>
        /// 获取数据库中上一次插入的id，一般为 SQL 执行的 rowID
        /// </summary>
        public static long GetLastInsertId(SQLiteConnection connection)
        {
            return SqliteDbCreater.GetLastInsertRowId(connection);
        }


        #region LiteDB 工具 -- 带扩展

        /// <summary>
        /// 初始化插入数据的sql语句，后续可使用：ExecuteNonQuery() 执行sql
        /// </summary>
        /// <param name="cmd">SQL命令</param>
        /// <param name="tableName">要查询的表名</param>
        /// <param name="values">要插入的键值对</param>
        public static void InitInsertSql(SQLiteCommand cmd, string tableName, IDictionary<string, object> values)
        {
            // An empty dictionary would produce "INSERT INTO [t] (  ) VALUES (  )", which is not
            // valid SQL, so it is rejected up front along with null.
            if (values == null || values.Count == 0)
            {
                throw new ArgumentException("没有指定需要插入的数值", "values");
            }

            var columns = new string[values.Count];
            // The keys are copied once so that the column list and the placeholder list are built
            // from the same order. For example, {name:"a", age:3} on table t gives "INSERT INTO
            // [t] ( [name], [age] ) VALUES ( @name, @age ) ;".
            values.Keys.CopyTo(columns, 0);

            var insertNames = Array.ConvertAll(columns, name => string.Format("[{0}]", name));
            var insertRequestNames = Array.ConvertAll(columns, name => string.Format("@{0}", name));
            var sql = string.Format(@"INSERT INTO [{0}] ( {1} ) VALUES ( {2} ) ;", tableName, string.Join(", ", insertNames), string.Join(", ", insertRequestNames));
            cmd.CommandText = sql;

            foreach (var pair in values)
            {
                // Each parameter name matches its "@key" placeholder, so values bind by name and
                // the order of addition does not matter. Parameters are appended to whatever the
                // command already holds.
                cmd.Parameters.AddWithValue(string.Format("@{0}", pair.Key), pair.Value);
            }
        }

        /// <summary>
        /// 获取单个键对应的字符串值
        /// </summary>
        public static string ReadDataString(SQLiteDataReader reader, string key, string defVal = null)
        {
            // Because defVal is a string, T is inferred as string, and a NULL column yields
            // defVal.
            return ReadDataValue(reader, key, defVal);
        }

        /// <summary>
        /// 获取单个键对应的属性值
        /// </summary>
        public static T ReadDataValue<T>(SQLiteDataReader reader, string key, T defVal)
        {
            // An unknown column name fails here in GetOrdinal; it does not fall back to defVal.
            var ordinal = reader.GetOrdinal(key);
            if (reader.IsDBNull(ordinal))
            {
                return defVal;
            }
            // This is a direct unboxing cast, so the stored type must match T exactly. An INTEGER
            // column comes back as long, so asking for int would throw InvalidCastException.
            return (T)reader.GetValue(ordinal);
        }
        #endregion
    }
}
