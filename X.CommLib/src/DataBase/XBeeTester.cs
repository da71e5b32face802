/*
 * Opens a SQLite database file through SqliteHelper and passes the connection to
 * DataBaseTools.OutputDBSchema, closing it when done.
 */
using System.Data.SQLite;

namespace X.CommLib.DataBase
{
    /// <summary>
    /// BradeNia1 测试工具
    /// </summary>
    public class XBeeTester
    {
        static void Test()
        {
            var path = @"C:\Users\devuser\Desktop\工作临时目录\BradeNia1 数据\CustomerRepository_nokey.db";
            using (var conn = SqliteHelper.CreateConnection(path))
            {
                DataBaseTools.OutputDBSchema(conn);
            }
        }
    }
}
