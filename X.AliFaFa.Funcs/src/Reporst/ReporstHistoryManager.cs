/*
 * Reads and writes resubmission history through a typed table adapter over an OleDb connection to
 * the user data database. Query methods turn a date range or a listing id into adapter calls and
 * return either the typed table or a list of ReporstHistory converted row by row.
 * SaveFinishedDataToDB turns one finished attempt's event arguments into a new row and inserts it
 * under a lock.
 */
using System;
using System.Collections.Generic;
using X.AliFaFa.Data;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using X.AliFaFa.Data.AliProduct;
using System.Data;
using System.Data.OleDb;
using X.AliFaFa.Data.Reporst;

namespace X.AliFaFa.Funcs.Reporst
{
    public class ReporstHistoryManager
    {
        readonly RepostHistoryTableAdapter historyAd;
        /// <summary>
        /// There is one Type object per type, so every manager locks the same object and their
        /// saves run one at a time.
        /// </summary>
        private readonly object dbLock = typeof(RepostHistoryTableAdapter);

        public ReporstHistoryManager()
        {
            string con = AliFaFaPath.GetUserDataConnectString();
            historyAd = new RepostHistoryTableAdapter();
            historyAd.Connection = new OleDbConnection(con);
        }

        /// <summary>
        /// 获取今日的重发历史记录
        /// </summary>
        public List<ReporstHistory> GetLastDayPorstHistorys()
        {
            AliProductDataSet.RepostHistoryDataTable table = GetTableByDate(DateTime.Now);
            return ConverTableToHistory(table);
        }

        /// <summary>
        /// 获取指定日期的记录
        /// </summary>
        public List<ReporstHistory> GetHistorys(DateTime beginDate, int days)
        {
            AliProductDataSet.RepostHistoryDataTable table = GetTable(beginDate, days);
            return ConverTableToHistory(table);
        }

        static List<ReporstHistory> ConverTableToHistory(DataTable table)
        {
            List<ReporstHistory> results = new List<ReporstHistory>(13);
            // Null or empty input gives an empty list, never null.
            if (table == null || table.Rows == null || table.Rows.Count == 0)
                return results;

            foreach (AliProductDataSet.RepostHistoryRow row in table.Rows)
            {
                if (row != null)
                {
                    ReporstHistory history = ConverRowToHistory(row);
                    if (history != null)
                        results.Add(history);
                }
            }

            return results;
        }

        /// <summary>
        /// 取得最后一次重发记录
        /// </summary>
        public List<ReporstHistory> GetLastPorstHistorys()
        {
            AliProductDataSet.RepostHistoryDataTable table = historyAd.GetLastPostHistory();
            return ConverTableToHistory(table);
        }

        /// <summary>
        /// 获取指定日期的重发历史列表
        /// </summary>
        public AliProductDataSet.RepostHistoryDataTable GetTableByDate(DateTime date)
        {
            // The lower bound is midnight of the given day and the upper bound the next midnight,
            // whatever time of day is passed in.
            return historyAd.GetDataByDate(date.Date, date.Date.AddDays(1));
        }

        public AliProductDataSet.RepostHistoryDataTable GetTable(DateTime beginDate, int days)
        {
            // Negative counts act as positive, and 0 and 1 both mean the single day. For days = 3
            // on day D, days becomes 2, so the range runs from midnight of D minus 2 to midnight of D
            // plus 1: three calendar days ending on beginDate.
            days = Math.Abs(days);
            if (days > 0) days--;
            DateTime end = beginDate.AddDays(1).Date;
            DateTime begin = beginDate.AddDays(-1 * days).Date;
            return historyAd.GetDataByDate(begin, end);
        }

        public int GetPostedCount(DateTime date)
        {
            AliProductDataSet.RepostHistoryDataTable table = GetTableByDate(date);
            int sum = 0;
            foreach (AliProductDataSet.RepostHistoryRow row in table.Rows)
            {
                // Only rows marked successful count toward the total.
                if (row != null && row.Success)
                    ++sum;
            }
            return sum;
        }

        public DateTime GetLastPostDate(int ID)
        {
            AliProductDataSet.RepostHistoryDataTable table = historyAd.GetRepostHistoryById(ID);
            // DateTime.MinValue means there is no history for that id.
            if (table == null || table.Rows.Count == 0) return DateTime.MinValue;
            // Takes the first row in whatever order the query returns.
            AliProductDataSet.RepostHistoryRow row = table.Rows[0] as AliProductDataSet.RepostHistoryRow;
            if (row == null)
                throw new ApplicationException("查询重发历史列表时失败");
            return row.BeginTime;
        }

        static ReporstHistory ConverRowToHistory(AliProductDataSet.RepostHistoryRow row)
        {
            if (row == null) return null;

            return new ReporstHistory()
            {
                ID = row.ID,
                Message = row.Message,
                Success = row.Success,
                BeginTime = row.BeginTime,
                EndTime = row.EndTime
            };
        }

        public List<ReporstHistory> GetReporstHistorys(int id)
        {
            AliProductDataSet.RepostHistoryDataTable table = historyAd.GetRepostHistoryById(id);
            List<ReporstHistory> results = new List<ReporstHistory>(13);
            foreach (AliProductDataSet.RepostHistoryRow row in table.Rows)
            {
                if (row != null)
                {
                    ReporstHistory his = ConverRowToHistory(row);
                    results.Add(his);
                }
            }
            return results;
        }

        public void SaveFinishedDataToDB(RepostProcessEventArgs e)
        {
            AliProductDataSet.RepostHistoryDataTable table = new AliProductDataSet.RepostHistoryDataTable();
            AliProductDataSet.RepostHistoryRow newRow = table.NewRow() as AliProductDataSet.RepostHistoryRow;
            if(newRow == null) throw new ApplicationException("重成日志记录时出错");

            newRow.ID = e.ID;
            // On success a fixed message is stored; on failure the error's message, or fallback
            // text when no error was attached.
            newRow.Message = e.Success ? "成功" : e.Error != null ? e.Error.Message : "未知错误";
            newRow.BeginTime = e.BeginTime;
            newRow.EndTime = e.EndTime;
            newRow.Success = e.Success;
            // Adding the row to a fresh table marks it as new, so Update inserts it.
            table.Rows.Add(newRow);
            lock (dbLock)
            {
                historyAd.Update(table);
            }
        }
    }
}
