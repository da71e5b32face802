/*
 * TableAdapters of AliProductDataSet, in the plain shape of designer-made ones: each holds a
 * Connection, which callers replace with new OleDbConnection(connectionString), and offers the
 * queries that callers use. The connection is typed DbConnection because every assembly compiles
 * its own copy of the OleDb stand-in (stubs/OleDb); commands come from Connection.CreateCommand()
 * and take their values as ? parameters. A query opens the connection when it is closed and closes
 * it again afterwards; Update writes the changed rows in one transaction, with INSERT, UPDATE and
 * DELETE commands made from the row's table (UPDATE and DELETE only for tables with a key).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;

namespace X.AliFaFa.Data.AliProductDataSetTableAdapters
{
    /// <summary>
    /// TableAdapter 的公共部分
    /// </summary>
    public abstract class TableAdapterBase
    {
        /// <summary>
        /// 数据库连接
        /// </summary>
        public DbConnection Connection { get; set; }

        /// <summary>
        /// Opens the connection only when it is not already open and closes only what it opened,
        /// even when action throws. A caller that opens Connection first keeps it open across
        /// several calls. Connection must be set before any query, or this throws
        /// NullReferenceException.
        /// </summary>
        protected T Run<T>(Func<T> action)
        {
            bool needOpen = (Connection.State & ConnectionState.Open) != ConnectionState.Open;
            if (needOpen) Connection.Open();
            try
            {
                return action();
            }
            finally
            {
                if (needOpen) Connection.Close();
            }
        }

        /// <summary>
        /// Adds one positional parameter per value, in order, to fill the ? marks, since OleDb
        /// binds by position and not by name. A null value becomes DBNull with the provider's
        /// default DbType.
        /// </summary>
        protected DbCommand CreateCommand(string sql, params object[] values)
        {
            DbCommand command = Connection.CreateCommand();
            command.CommandText = sql;
            foreach (object value in values)
            {
                DbParameter parameter = command.CreateParameter();
                if (value != null) parameter.DbType = GetDbType(value.GetType());
                parameter.Value = value ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        /// <summary>
        /// Maps only the types the adapters pass, and anything else, string included, is sent as
        /// DbType.String. Example: a TimePoint long goes as Int64 and a thumbnail byte[] as Binary.
        /// </summary>
        private static DbType GetDbType(Type type)
        {
            if (type == typeof(int)) return DbType.Int32;
            if (type == typeof(long)) return DbType.Int64;
            if (type == typeof(bool)) return DbType.Boolean;
            if (type == typeof(DateTime)) return DbType.DateTime;
            if (type == typeof(byte[])) return DbType.Binary;
            return DbType.String;
        }

        /// <summary>
        /// Returns the affected row count, e.g. 0 when an UPDATE matches no ID.
        /// </summary>
        protected int Execute(string sql, params object[] values)
        {
            return Run(() =>
            {
                using (DbCommand command = CreateCommand(sql, values)) return command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Returns the first column of the first row, or null when no row comes back.
        /// </summary>
        protected object ExecuteScalar(string sql, params object[] values)
        {
            return Run(() =>
            {
                using (DbCommand command = CreateCommand(sql, values)) return command.ExecuteScalar();
            });
        }

        /// <summary>
        /// 清空数据表后按条件读入表中的全部列，返回读入的行数
        /// </summary>
        protected int Fill(DataTable table, string where, string orderBy, params object[] values)
        {
            // Lists every table column, so the select matches the typed table exactly; for Ranking
            // with a keyword filter it reads SELECT [ID], [KeyWord], [Title], [Url], [UpDate],
            // [Top] FROM [Ranking] WHERE ... ORDER BY [UpDate]. where and orderBy are SQL text,
            // and values fill their ? marks in order.
            string sql = string.Format("SELECT {0} FROM [{1}]", ColumnList(table, "[{0}]"), table.TableName)
                         + (where == null ? "" : " WHERE " + where)
                         + (orderBy == null ? "" : " ORDER BY " + orderBy);
            return Run(() =>
            {
                using (DbCommand command = CreateCommand(sql, values))
                {
                    // Clearing happens only after the connection has opened, so a failed open
                    // keeps the old rows, while a failed query leaves the table empty.
                    table.Clear();
                    return new OleDbDataAdapter { SelectCommand = command }.Fill(table);
                }
            });
        }

        /// <summary>
        /// Copies Rows, which still holds rows marked Deleted until their changes are accepted, so
        /// deletions are written too; the adapter skips unchanged rows.
        /// </summary>
        protected int Update(DataTable table)
        {
            var rows = new DataRow[table.Rows.Count];
            table.Rows.CopyTo(rows, 0);
            return Update(rows);
        }

        /// <summary>
        /// 把行的改动写入数据库，返回写入的行数
        /// </summary>
        protected int Update(params DataRow[] rows)
        {
            // An empty array returns 0 without opening the connection; otherwise the first row's
            // table decides the SQL, so all rows must come from one table.
            if (rows.Length == 0) return 0;
            DataTable table = rows[0].Table;
            string[] keys = table.PrimaryKey.Select(c => c.ColumnName).ToArray();
            string[] values = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Except(keys).ToArray();
            // For ReporstPlan, keys is ID, values is TimePoint, StartDate and SpanDays, and
            // keyWhere is "[ID] = ?"; for a keyless table keyWhere is empty.
            string keyWhere = string.Join(" AND ", keys.Select(k => "[" + k + "] = ?"));
            return Run(() =>
            {
                // Run has already opened the connection, which BeginTransaction needs; if the
                // update throws, the transaction is disposed uncommitted and the batch rolls back.
                using (DbTransaction transaction = Connection.BeginTransaction())
                {
                    // Inserts every column from the current values, in table column order.
                    var adapter = new OleDbDataAdapter
                    {
                        InsertCommand = RowCommand(transaction,
                            string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", table.TableName, ColumnList(table, "[{0}]"), ColumnList(table, "?")),
                            table, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName), DataRowVersion.Current)
                    };
                    // Keyless tables get no UPDATE or DELETE command, so a modified or deleted row
                    // there makes adapter.Update throw InvalidOperationException, and nothing is
                    // committed.
                    if (keys.Length > 0)
                    {
                        // SET parameters use current values and WHERE parameters the original key,
                        // so a row whose key changed still finds its stored record.
                        adapter.UpdateCommand = RowCommand(transaction,
                            string.Format("UPDATE [{0}] SET {1} WHERE {2}", table.TableName, string.Join(", ", values.Select(v => "[" + v + "] = ?")), keyWhere),
                            table, values, DataRowVersion.Current, keys);
                        // Deleted rows have no current version, hence the original key values.
                        adapter.DeleteCommand = RowCommand(transaction,
                            string.Format("DELETE FROM [{0}] WHERE {1}", table.TableName, keyWhere),
                            table, keys, DataRowVersion.Original);
                    }
                    // DataAdapter.Update raises DBConcurrencyException when an UPDATE or DELETE
                    // affects no row, which also ends without a commit.
                    int count = adapter.Update(rows);
                    transaction.Commit();
                    return count;
                }
            });
        }

        /// <summary>
        /// The format "[{0}]" yields "[ID], [Title], ..."; "?" has no placeholder, so each column
        /// becomes one "?", e.g. "?, ?, ?, ?" for four columns.
        /// </summary>
        private static string ColumnList(DataTable table, string format)
        {
            return string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => string.Format(format, c.ColumnName)));
        }

        /// <summary>
        /// 生成按列取值的命令；keys 为条件中的键列(取原始值)
        /// </summary>
        private DbCommand RowCommand(DbTransaction transaction, string sql, DataTable table, IEnumerable<string> columns,
            DataRowVersion version, params string[] keys)
        {
            DbCommand command = CreateCommand(sql);
            command.Transaction = transaction;
            // Column parameters come first and key parameters after, matching the order of ? marks
            // in UPDATE ... SET ... WHERE; key parameters always read the original value.
            foreach (var column in columns.Select(c => new { Name = c, Version = version })
                         .Concat(keys.Select(k => new { Name = k, Version = DataRowVersion.Original })))
            {
                DbParameter parameter = command.CreateParameter();
                // The parameter type comes from the column's DataType, and SourceColumn lets the
                // adapter fill each parameter from every row it writes.
                parameter.DbType = GetDbType(table.Columns[column.Name].DataType);
                parameter.SourceColumn = column.Name;
                parameter.SourceVersion = column.Version;
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }

    /// <summary>
    /// 商品列表
    /// </summary>
    public class AliProductsTableAdapter : TableAdapterBase
    {
        public AliProductDataSet.AliProductsDataTable GetData()
        {
            var table = new AliProductDataSet.AliProductsDataTable();
            // Reads every product, ordered by ID, into a fresh table.
            Fill(table, null, "ID");
            return table;
        }

        public int Update(AliProductDataSet.AliProductsDataTable table)
        {
            return base.Update(table);
        }
    }

    /// <summary>
    /// 商品关键词、分类和扩展信息
    /// </summary>
    public class AliProductInfosTableAdapter : TableAdapterBase
    {
        public AliProductDataSet.AliProductInfosDataTable GetProductInfos()
        {
            var table = new AliProductDataSet.AliProductInfosDataTable();
            Fill(table, null, "ID");
            return table;
        }

        public int Update(AliProductDataSet.AliProductInfosDataTable table)
        {
            return base.Update(table);
        }
    }

    /// <summary>
    /// 重发计划
    /// </summary>
    public class ReporstPlanTableAdapter : TableAdapterBase
    {
        public AliProductDataSet.ReporstPlanDataTable GetAllPlans()
        {
            var table = new AliProductDataSet.ReporstPlanDataTable();
            Fill(table, null, "ID");
            return table;
        }

        public int Update(AliProductDataSet.ReporstPlanDataTable table)
        {
            return base.Update(table);
        }
    }

    /// <summary>
    /// 商品缩略图
    /// </summary>
    public class AliPridocutThumbnailTableAdapter : TableAdapterBase
    {
        public AliProductDataSet.AliPridocutThumbnailDataTable GetData()
        {
            var table = new AliProductDataSet.AliPridocutThumbnailDataTable();
            Fill(table, null, "ID");
            return table;
        }

        /// <summary>
        /// 读入指定商品的缩略图
        /// </summary>
        public int GetImageInfo(AliProductDataSet.AliPridocutThumbnailDataTable table, int id)
        {
            // Fills the caller's table after clearing it; it returns 0 and leaves the table empty
            // when the product has no thumbnail.
            return Fill(table, "ID = ?", null, id);
        }

        /// <summary>
        /// 删除全部缩略图
        /// </summary>
        public int CleanData()
        {
            // Returns how many thumbnails were removed.
            return Execute("DELETE FROM AliPridocutThumbnail");
        }

        public int Insert(int id, string imageType, byte[] imageData, DateTime updateTime)
        {
            // Values follow the column list order; a null imageData is stored as NULL.
            return Execute("INSERT INTO AliPridocutThumbnail (ID, ImageType, ImageData, UpdateTime) VALUES (?, ?, ?, ?)",
                id, imageType, imageData, updateTime);
        }

        public int Update(string imageType, byte[] imageData, DateTime updateTime, int id)
        {
            // id comes last because its ? is in the WHERE clause after the three SET marks; a
            // result of 0 means no thumbnail with that ID existed.
            return Execute("UPDATE AliPridocutThumbnail SET ImageType = ?, ImageData = ?, UpdateTime = ? WHERE ID = ?",
                imageType, imageData, updateTime, id);
        }

        public int Update(AliProductDataSet.AliPridocutThumbnailDataTable table)
        {
            return base.Update(table);
        }
    }

    /// <summary>
    /// 重发历史
    /// </summary>
    public class RepostHistoryTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// 每个商品最后一次重发的记录
        /// </summary>
        public AliProductDataSet.RepostHistoryDataTable GetLastPostHistory()
        {
            var table = new AliProductDataSet.RepostHistoryDataTable();
            // The correlated subquery keeps each row whose BeginTime equals the latest one for its
            // ID: for ID 7 with attempts at 9:00 and 10:00, only 10:00 remains, while two attempts
            // at the same latest time both remain.
            Fill(table, "BeginTime = (SELECT MAX(h.BeginTime) FROM RepostHistory h WHERE h.ID = RepostHistory.ID)", "BeginTime");
            return table;
        }

        /// <summary>
        /// 开始时间在 [begin, end) 内的记录，按开始时间排序
        /// </summary>
        public AliProductDataSet.RepostHistoryDataTable GetDataByDate(DateTime begin, DateTime end)
        {
            var table = new AliProductDataSet.RepostHistoryDataTable();
            // end is exclusive, so a begin at one midnight and an end at the next select exactly
            // that day.
            Fill(table, "BeginTime >= ? AND BeginTime < ?", "BeginTime", begin, end);
            return table;
        }

        /// <summary>
        /// 指定商品的记录，最近的在前
        /// </summary>
        public AliProductDataSet.RepostHistoryDataTable GetRepostHistoryById(int id)
        {
            var table = new AliProductDataSet.RepostHistoryDataTable();
            Fill(table, "ID = ?", "BeginTime DESC", id);
            return table;
        }

        public int Update(AliProductDataSet.RepostHistoryDataTable table)
        {
            return base.Update(table);
        }
    }

    /// <summary>
    /// 关键词排名
    /// </summary>
    public class RankingTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// 关键词在 [from, to) 内的排名记录
        /// </summary>
        public AliProductDataSet.RankingDataTable GetDataByKeyWord(string keyWord, DateTime from, DateTime to)
        {
            var table = new AliProductDataSet.RankingDataTable();
            // UpDate is bracketed in both the filter and the order, and the range is half-open
            // like GetDataByDate.
            Fill(table, "KeyWord = ? AND [UpDate] >= ? AND [UpDate] < ?", "[UpDate]", keyWord, from, to);
            return table;
        }

        /// <summary>
        /// 指定商品的排名记录
        /// </summary>
        public AliProductDataSet.RankingDataTable GetDataByID(int id)
        {
            var table = new AliProductDataSet.RankingDataTable();
            Fill(table, "ID = ?", "[UpDate]", id);
            return table;
        }

        /// <summary>
        /// 商品设置的全部关键词(不重复，不含空关键词)
        /// </summary>
        public List<string> GetKeyWordsEx()
        {
            // Reads AliProductInfos through this adapter's connection; NULL and empty keywords are
            // excluded, and duplicates are removed by the database's own text comparison.
            return Run(() =>
            {
                var keyWords = new List<string>();
                using (DbCommand command = CreateCommand("SELECT DISTINCT KeyWord FROM AliProductInfos WHERE KeyWord IS NOT NULL AND KeyWord <> '' ORDER BY KeyWord"))
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) keyWords.Add(reader.GetString(0));
                }
                return keyWords;
            });
        }

        public int Update(AliProductDataSet.RankingDataTable table)
        {
            return base.Update(table);
        }
    }

    /// <summary>
    /// 博客访问记录
    /// </summary>
    public class BlogVisitRecodeTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// 未访问的帐号
        /// </summary>
        public AliProductDataSet.BlogVisitRecodeDataTable GetUnvisitedUsers()
        {
            var table = new AliProductDataSet.BlogVisitRecodeDataTable();
            // false is sent as DbType.Boolean, matching the IsVisited column.
            Fill(table, "IsVisited = ?", null, false);
            return table;
        }

        /// <summary>
        /// 指定帐号的记录
        /// </summary>
        public AliProductDataSet.BlogVisitRecodeDataTable GetSpecifiedUsers(string account)
        {
            var table = new AliProductDataSet.BlogVisitRecodeDataTable();
            // A null account becomes a NULL parameter, and "= NULL" matches no row in SQL, so the
            // result is then empty.
            Fill(table, "Account = ?", null, account);
            return table;
        }

        /// <summary>
        /// 返回还没有记录的帐号(去掉重复)
        /// </summary>
        public string[] GetUnDefaultAccount(string[] accounts)
        {
            var table = new AliProductDataSet.BlogVisitRecodeDataTable();
            // Loads the whole table with no filter, so the cost grows with every account ever
            // recorded.
            Fill(table, null, null);
            var known = new HashSet<string>(table.Select(row => row.Account.Trim()));
            // Trims both sides before an ordinal, case-sensitive lookup, so " abc" matches a
            // stored "abc " but "ABC" does not; null entries are dropped, and Distinct runs on the
            // untrimmed strings, so "a" and "a " can both be returned.
            return accounts.Where(account => account != null && !known.Contains(account.Trim())).Distinct().ToArray();
        }

        public int Update(AliProductDataSet.BlogVisitRecodeDataTable table)
        {
            return base.Update(table);
        }

        public int Update(DataRow row)
        {
            // Writes one row in its own transaction; a changed or deleted row needs a keyed table,
            // which BlogVisitRecode is, keyed on Account.
            return base.Update(row);
        }
    }

    /// <summary>
    /// 论坛回帖记录
    /// </summary>
    public class ClubPostNotesTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// 帖子已有记录(成功或失败)时返回其编号，否则返回 null
        /// </summary>
        public string ThreadIdExists(string threadId)
        {
            // ExecuteScalar gives null when no row matches, and the as cast passes the stored id
            // string through otherwise.
            return ExecuteScalar("SELECT ThreadId FROM ClubPostNotes WHERE ThreadId = ?", threadId) as string;
        }

        public int Insert(string threadId, bool success, DateTime createTime, string noteId, string subject, string note, string message)
        {
            // Parameters bind by position, so the argument order must match the column list.
            return Execute("INSERT INTO ClubPostNotes (ThreadId, Success, CreateTime, NoteId, Subject, Note, Message) VALUES (?, ?, ?, ?, ?, ?, ?)",
                threadId, success, createTime, noteId, subject, note, message);
        }
    }
}
