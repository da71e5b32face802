/*
 * Exercises the typed table adapters of the product dataset against fresh OLE DB test databases,
 * each created by TestDataBase and disposed at the end of its test. Every test points an adapter's
 * Connection at a database and fills rows through the typed tables the way the application's
 * callers do. It saves them with Update, then checks what the named query methods return,
 * including their date ranges, sort orders and null columns.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using Xunit;

namespace X.AliFaFa.Data.Tests
{
    /// <summary>
    /// The adapter queries, called the way X.AliFaFa.Funcs's callers call them.
    /// </summary>
    public class AdapterTests
    {
        // As ReporstHistoryManager.SaveFinishedDataToDB: a new table, one row, Update.
        private static void SaveHistory(RepostHistoryTableAdapter adapter, int id, bool success, DateTime begin)
        {
            // A fresh table per call means each Update inserts exactly one row; EndTime is always
            // five seconds after BeginTime.
            var table = new AliProductDataSet.RepostHistoryDataTable();
            var row = (AliProductDataSet.RepostHistoryRow)table.NewRow();
            row.ID = id;
            row.Message = success ? "成功" : "未知错误";
            row.BeginTime = begin;
            row.EndTime = begin.AddSeconds(5);
            row.Success = success;
            table.Rows.Add(row);
            adapter.Update(table);
        }

        [Fact]
        public void RepostHistory_SavesAndReadsByDateAndId()
        {
            using (var db = new TestDataBase())
            {
                var adapter = new RepostHistoryTableAdapter { Connection = new OleDbConnection(db.ConnectString) };
                var today = DateTime.Now.Date;
                SaveHistory(adapter, 7, true, today.AddHours(9));
                // One minute before midnight on the previous day, so only the previous day's range
                // holds this row.
                SaveHistory(adapter, 7, false, today.AddDays(-1).AddHours(23).AddMinutes(59));
                SaveHistory(adapter, 8, true, today.AddHours(8));
                // Exactly midnight at the end of today, which today's query leaves out because the
                // upper bound is exclusive.
                SaveHistory(adapter, 7, true, today.AddDays(1));

                // As GetTableByDate: [midnight, next midnight), in time order.
                var day = adapter.GetDataByDate(today, today.AddDays(1));
                // Only ID 8 at 08:00 and ID 7 at 09:00 fall in today's range, and time order puts
                // 8 first.
                Assert.Equal(new[] { 8, 7 }, day.Select(r => r.ID).ToArray());
                Assert.Equal(1, adapter.GetDataByDate(today.AddDays(-1), today).Count(r => r.ID == 7 && !r.Success));

                var byId = adapter.GetRepostHistoryById(7);
                // Rows for one ID come newest BeginTime first: tomorrow, then today at 09:00, then
                // yesterday at 23:59.
                Assert.Equal(new[] { today.AddDays(1), today.AddHours(9), today.AddDays(-1).AddHours(23).AddMinutes(59) },
                    byId.Select(r => r.BeginTime).ToArray());
                Assert.Equal(today.AddHours(9).AddSeconds(5), byId[1].EndTime);

                var last = adapter.GetLastPostHistory();
                // GetLastPostHistory gives one row per ID, 8 then 7, and for ID 7 it keeps the
                // latest BeginTime, tomorrow's.
                Assert.Equal(new[] { 8, 7 }, last.Select(r => r.ID).ToArray());
                Assert.Equal(today.AddDays(1), last[1].BeginTime);
            }
        }

        [Fact]
        public void Thumbnail_StoresReadsReplacesAndCleansImages()
        {
            using (var db = new TestDataBase())
            {
                var adapter = new AliPridocutThumbnailTableAdapter { Connection = new OleDbConnection(db.ConnectString) };
                var table = new AliProductDataSet.AliPridocutThumbnailDataTable();
                // GetImageInfo fills the table passed in; for an ID with no image the table stays
                // empty.
                adapter.GetImageInfo(table, 5);
                Assert.Empty(table);

                // As AliThumbnailManager.AddImage.
                adapter.Insert(5, ".jpg", new byte[] { 1, 2, 3 }, DateTime.Now);
                adapter.GetImageInfo(table, 5);
                Assert.Equal(new byte[] { 1, 2, 3 }, table[0].ImageData);
                // This Update overload takes the new type, data and time first and the ID of the
                // row to change last.
                adapter.Update(".gif", new byte[] { 9 }, DateTime.Now, 5);
                adapter.GetImageInfo(table, 5);
                Assert.Equal(".gif", table[0].ImageType);
                Assert.Equal(new byte[] { 9 }, table[0].ImageData);

                // As DownloadImagesThread: a new row and a changed row in the loaded table.
                var all = adapter.GetData();
                var row = (AliProductDataSet.AliPridocutThumbnailRow)all.NewRow();
                row.ID = 6;
                all.Rows.Add(row);
                // The row is added before its columns are set; it is still a new row, so Update
                // inserts it with these values.
                row.UpdateTime = DateTime.Now;
                row.ImageType = ".png";
                row.ImageData = new byte[] { 4 };
                // all[0] is the ID 5 row, the only one loaded, so the single Update both changes
                // it and inserts ID 6.
                all[0].ImageData = new byte[] { 8, 8 };
                adapter.Update(all);
                var again = adapter.GetData();
                Assert.Equal(new byte[] { 8, 8 }, again.Single(r => r.ID == 5).ImageData);
                Assert.Equal(new byte[] { 4 }, again.Single(r => r.ID == 6).ImageData);

                // CleanData removes every thumbnail row.
                adapter.CleanData();
                Assert.Empty(adapter.GetData());
            }
        }

        [Fact]
        public void Ranking_SavesAndReadsByKeyWordDayAndId_KeyWordsComeFromProducts()
        {
            using (var db = new TestDataBase())
            {
                var adapter = new RankingTableAdapter { Connection = new OleDbConnection(db.ConnectString) };
                var now = DateTime.Now;
                // Each tuple is (ID, KeyWord, Title, UpDate, Top); the second one is dated
                // yesterday and has ID 0, no title and a negative Top.
                foreach (var (id, keyWord, title, date, top) in new[]
                         {
                             (12, "usb", "USB cable", now, 3), (0, "usb", null, now.AddDays(-1), -40), (12, "hdmi", "HDMI", now, 1)
                         })
                {
                    // As RankingSearcher_OnGetRankings.
                    var table = new AliProductDataSet.RankingDataTable();
                    var row = (AliProductDataSet.RankingRow)table.NewRow();
                    row.KeyWord = keyWord;
                    row.Title = title;
                    // With no title the URL is left null as well, which the checks below read back
                    // through IsTitleNull and IsUrlNull.
                    row.Url = title == null ? null : "http://detail.china.alibaba.com/buyer/offerdetail/12.html";
                    row.UpDate = date;
                    row.Top = top;
                    row.ID = id;
                    table.Rows.Add(row);
                    adapter.Update(table);
                }

                // Today's range returns only the usb row with Top 3; the -40 row from yesterday
                // falls outside it.
                var usbToday = adapter.GetDataByKeyWord("usb", now.Date, now.Date.AddDays(1));
                Assert.Equal(3, usbToday.Single().Top);
                var usbYesterday = adapter.GetDataByKeyWord("usb", now.Date.AddDays(-1), now.Date).Single();
                Assert.True(usbYesterday.IsTitleNull() && usbYesterday.IsUrlNull());
                // ID 12 has two rankings, one per keyword; sorting keeps the check independent of
                // the query's row order.
                Assert.Equal(new[] { "hdmi", "usb" }, adapter.GetDataByID(12).Select(r => r.KeyWord).OrderBy(k => k).ToArray());

                var infosAdapter = new AliProductInfosTableAdapter { Connection = new OleDbConnection(db.ConnectString) };
                var infos = infosAdapter.GetProductInfos();
                // Products 1 and 3 share the keyword usb, and product 4 has none.
                foreach (var (id, keyWord) in new[] { (1, "usb"), (2, "hdmi"), (3, "usb"), (4, null) })
                {
                    var info = infos.NewAliProductInfosRow();
                    info.ID = id;
                    info.KeyWord = keyWord;
                    infos.Rows.Add(info);
                }
                infosAdapter.Update(infos);
                // GetKeyWordsEx returns each product keyword once, leaves out the null, and orders
                // them alphabetically: hdmi before usb.
                Assert.Equal(new[] { "hdmi", "usb" }, adapter.GetKeyWordsEx().ToArray());
            }
        }

        [Fact]
        public void ImportCopy_DeletesTargetRowsThenAddsSourceRows()
        {
            using (var source = new TestDataBase())
            using (var target = new TestDataBase())
            {
                // As ImportSetting.UpdateProductPlan without CleanAndUpdate.
                var adp1 = new ReporstPlanTableAdapter { Connection = new OleDbConnection(source.ConnectString) };
                var adp2 = new ReporstPlanTableAdapter { Connection = new OleDbConnection(target.ConnectString) };
                AddPlans(adp1, (1, 10), (2, 20));
                AddPlans(adp2, (2, 99), (3, 30));
                var data1 = adp1.GetAllPlans();
                var data2 = adp2.GetAllPlans();
                foreach (var row1 in data1)
                {
                    foreach (var row2 in data2)
                    {
                        // Deleted rows are skipped because their values can no longer be read;
                        // break stops at the first match for each source ID.
                        if (row2.RowState == DataRowState.Deleted || row2.ID != row1.ID) continue;
                        row2.Delete();
                        break;
                    }
                }
                // Deletions are saved first, so the target's old ID 2 row is gone before the
                // source's ID 2 is added and saved.
                adp2.Update(data2);
                // ItemArray holds all of a source row's column values, so each one enters the
                // target table as a new row.
                foreach (var row1 in data1) data2.Rows.Add(row1.ItemArray);
                adp2.Update(data2);

                Assert.Equal(new[] { "1:10", "2:20", "3:30" },
                    adp2.GetAllPlans().Select(r => r.ID + ":" + new TimeSpan(r.TimePoint).TotalHours).ToArray());
            }
        }

        private static void AddPlans(ReporstPlanTableAdapter adapter, params (int id, int hours)[] plans)
        {
            var table = adapter.GetAllPlans();
            foreach (var (id, hours) in plans)
            {
                var row = table.NewReporstPlanRow();
                row.ID = id;
                // The time of day is stored as a tick count, which the import test turns back into
                // hours.
                row.TimePoint = TimeSpan.FromHours(hours).Ticks;
                row.StartDate = DateTime.MinValue;
                row.SpanDays = 1;
                table.Rows.Add(row);
            }
            adapter.Update(table);
        }
    }
}
