/*
 * Keeps a visit log for member accounts in an Access table and creates the table and its Account
 * index on first use. Accounts are saved as unvisited, one is drawn at random from the unvisited
 * set, and after the visit its row is marked visited with a success or failure message. Every
 * database step runs under one static lock, and each call builds a fresh adapter and connection.
 */
using System;
using System.IO;
using System.Linq;
using X.CommLib.DataBase;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using System.Data.OleDb;


namespace X.AliFaFa.Data.AliClub
{
    public class BlogVisitingData
    {
        /// <summary>
        /// Static, so the lock is shared by every instance in the process, whichever file it
        /// opened.
        /// </summary>
        private static readonly object _dbLocker = new object();
        private readonly string _dbConnect;

        public BlogVisitingData(string dbPath)
        {
            if (!File.Exists(dbPath))
            {
                throw new FileNotFoundException("数据文件不存在", dbPath);
            }

            this._dbConnect = OleDataBaseHelper.GetAccessConectStr(dbPath, "Microsoft.Jet.OLEDB.4.0");
            var connection = new OleDbConnection(this._dbConnect);

            lock (_dbLocker)
            {
                // The table and the index are checked separately, so a file that already has the
                // table but lacks the index still gets the index.
                if (!OleDataBaseHelper.UserTableIsExist(connection, "BlogVisitRecode"))
                {
                    OleDataBaseHelper.ExecuteSqlCommands(connection, new[] { GetCeateTableSql() }, false);
                }

                if (!OleDataBaseHelper.UserIndexIsExist(connection, "BlogVisitRecode_Index"))
                {
                    OleDataBaseHelper.ExecuteSqlCommands(connection, new[] { GetTableIndexSql() }, false);
                }
            }
        }

        private static string GetTableIndexSql()
        {
            return "Create Index BlogVisitRecode_Index On BlogVisitRecode (Account)";
        }

        private static string GetCeateTableSql()
        {
            return
@"
                    Create Table BlogVisitRecode
                    (
	                    Account CHAR(255) NOT NULL UNIQUE,
	                    IsVisited YESNO NOT NULL, 
                        VisitingSuccess YESNO, 
                        VisitingTime DATETIME, 
                        Message Text 
                    )";
        }

        private OleDbConnection GetConnection()
        {
            return new OleDbConnection(this._dbConnect);
        }

        public string GetRandomAccount()
        {
            var tbAdapter = new BlogVisitRecodeTableAdapter { Connection = GetConnection() };
            AliProductDataSet.BlogVisitRecodeDataTable tb;
            lock (_dbLocker)
            {
                tb = tbAdapter.GetUnvisitedUsers();

                // Seeding from a new Guid's hash gives each call its own seed, so calls made close
                // together need not pick the same row. With 5 rows, Next(0, 5) yields an index
                // from 0 to 4. Trim strips the padding that the fixed-width CHAR column adds. With
                // no rows the result is an empty string.
                return tb.Rows.Count > 0 ? tb[new Random(Guid.NewGuid().GetHashCode()).Next(0, tb.Rows.Count)].Account.Trim() : string.Empty;
            }
        }

        public int SaveAccounts(string[] accounts)
        {
            var tbAdapter = new BlogVisitRecodeTableAdapter { Connection = GetConnection() };
            lock (_dbLocker)
            {
                // The input array is replaced by what the adapter returns before any rows are
                // built. The method returns the number of rows that Update wrote.
                accounts = tbAdapter.GetUnDefaultAccount(accounts);
                var tb = new AliProductDataSet.BlogVisitRecodeDataTable();
                foreach (var account in accounts)
                {
                    var row = tb.NewBlogVisitRecodeRow();
                    row.Account = account;
                    row.IsVisited = false;
                    tb.Rows.Add(row);
                }

                return tbAdapter.Update(tb);
            }
        }

        public void VisitdBlog(string account)
        {
            var tbAdapter = new BlogVisitRecodeTableAdapter { Connection = GetConnection() };
            lock (_dbLocker)
            {
                var tb = tbAdapter.GetSpecifiedUsers(account);
                // The account must already have a row, because tb[0] is read without a check.
                var row = tb[0];
                row.IsVisited = true;
                row.VisitingSuccess = true;
                row.VisitingTime = DateTime.Now;
                row.Message = string.Format("访问{0}博客成功", account);
                tbAdapter.Update(row);
            }
        }

        public void VisitBlogFailed(string account, string message)
        {
            var tbAdapter = new BlogVisitRecodeTableAdapter { Connection = GetConnection() };
            lock (_dbLocker)
            {
                var tb = tbAdapter.GetSpecifiedUsers(account);
                var row = tb[0];
                row.IsVisited = true;
                row.VisitingSuccess = false;
                row.VisitingTime = DateTime.Now;
                row.Message = message;
                tbAdapter.Update(row);
            }
        }
    }
}
