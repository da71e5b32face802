/*
 * Each reposting test calls Seller, which starts a session with a chosen daily cap and days left,
 * stores products, signs in to the site and collects OnRepostFinished events. The test then starts
 * a run and waits on that list or on RepostThreadIsRunning. Events and messages arrive on other
 * threads, so the handlers lock the lists they add to. The last three tests pass pages straight to
 * RepostProcess, with no session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.Plans;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Reporst;
using Xunit;

namespace Funcs.Tests
{
    /// <summary>
    /// Reposting through RepostManager (domestic edition, MissionReposter) against the stand-in site,
    /// the scheduled thread with its timeout window, daily cap and licence expiry, the work report,
    /// the international refresh queue and the reading of repost answer pages.
    /// </summary>
    public class RepostTests
    {
        /// <summary>
        /// Read through the singleton on every use, because Session initialises the manager again
        /// for each test.
        /// </summary>
        private static RepostManager Rm { get { return AliFaFaManager.Manager.RepostManager; } }

        /// <summary>
        /// A signed-in seller with the given products stored, and the finished events collected.
        /// </summary>
        private static List<RepostProcessEventArgs> Seller(int maxPosts, int daysLeft, params int[] ids)
        {
            // maxPosts and daysLeft become the licence's daily cap and expiry; the cap and expiry
            // tests set them to 0 and -1.
            Env.Session("hztools", "hz2024", maxPosts, daysLeft);
            AliFaFaManager.Manager.ProductManager.UpdateAliProducts(Env.Products(ids));
            Assert.True(Env.SiteLogin("hztools", "hz2024").Success);
            var finished = new List<RepostProcessEventArgs>();
            // Locked because repost runs raise this event off the test thread.
            Rm.OnRepostFinished += (s, e) => { lock (finished) finished.Add(e); };
            return finished;
        }

        private static List<string> RunningMessages()
        {
            var messages = new List<string>();
            // Subscribed only when a test asks for it, so messages from earlier steps are not
            // collected.
            Rm.OnRepostManagerRuningMessage += (s, m) => { lock (messages) messages.Add(m); };
            return messages;
        }

        [Fact]
        public void OneProductIsRepostedAndItsHistoryStored()
        {
            var finished = Seller(100, 30, 510001);
            // 999 is not among the stored products, yet it still yields a finished event with a
            // not-exists message, so the test waits for two events.
            Rm.BeginRepostProducts(new List<int> { 510001, 999 });
            Env.Wait(() => finished.Count == 2);
            var ok = finished.Single(e => e.ID == 510001);
            Assert.True(ok.Success);
            Assert.Contains("重发成功", ok.Message);
            Assert.Contains("不存在", finished.Single(e => e.ID == 999).Message);
            // Only the successful repost counts toward today's total.
            Assert.Equal(1, Rm.TodayPostCount);

            // For a success, the history stores a short message of its own, not the event's
            // message.
            var history = Rm.GetReporstHistory(510001).Single();
            Assert.True(history.Success);
            Assert.Equal("成功", history.Message);
            Assert.Contains("不存在", Rm.GetReporstHistory(999).Single().Message);
            // Both the success and the failure appear among the latest history entries.
            Assert.Equal(2, Rm.GetLastPorstHistorys().Count);
        }

        [Fact]
        public void ScheduledThreadPostsADueProductButNotOneOutsideTheTimeoutWindow()
        {
            // TimePoint values are taken from the current time of day, so both plans are already
            // due.
            TimeSpan now = DateTime.Now.TimeOfDay;
            if (now < TimeSpan.FromMinutes(31)) return; // the late plan would fall on the day before
            var finished = Seller(100, 30, 510002, 510003);
            AliFaFaManager.Manager.ProductManager.SetProductsPlans(new List<Plan>
            {
                new Plan { ID = 510002, TimePoint = now - TimeSpan.FromMinutes(1) },
                new Plan { ID = 510003, TimePoint = now - TimeSpan.FromMinutes(30) }
            });
            // The thread should post 510002, one minute late, and skip 510003, thirty minutes late
            // and outside its timeout window.
            Rm.StartRepostThread();
            Env.Wait(() => finished.Count > 0);
            // The pause gives the thread time to post 510003 as well if the window let it in,
            // which keeps the Single check below meaningful.
            Thread.Sleep(500);
            Rm.StopRepostThread();
            Assert.False(Rm.RepostThreadIsRunning);
            Assert.Equal(510002, finished.Single().ID);
            Assert.True(finished[0].Success);
        }

        [Fact]
        public void DailyCapStopsTheScheduledThread()
        {
            // The manual repost runs first with a cap of 0, and the scheduled thread then stops on
            // its own with the cap message.
            var finished = Seller(0, 30, 510004);
            Rm.BeginRepostProducts(new List<int> { 510004 });
            Env.Wait(() => finished.Count == 1);
            var messages = RunningMessages();
            Rm.StartRepostThread();
            // The wait is for the thread to stop by itself, not for a post.
            Env.Wait(() => !Rm.RepostThreadIsRunning);
            Assert.Contains("超过每日重发数量", messages);
        }

        [Fact]
        public void ExpiredLicenceStopsTheScheduledThread()
        {
            // A daysLeft of -1 puts the licence's end one day in the past.
            Seller(100, -1, 510005);
            var messages = RunningMessages();
            Rm.StartRepostThread();
            Env.Wait(() => !Rm.RepostThreadIsRunning);
            Assert.Contains("软件已过期", messages);
        }

        [Fact]
        public void WorkReportIsWrittenAsXml()
        {
            Env.Session("report");
            AliFaFaManager.Manager.ProductManager.UpdateAliProducts(Env.Products(7));
            AliFaFaManager.Manager.ProductManager.SetProductsPlans(new List<Plan> { new Plan { ID = 7, TimePoint = new TimeSpan(9, 30, 0) } });
            var history = new ReporstHistoryManager();
            DateTime now = DateTime.Now;
            // Product 7 is stored with a plan; 8 was never stored, and its report row gets a
            // placeholder title.
            history.SaveFinishedDataToDB(new RepostProcessEventArgs { ID = 7, BeginTime = now.AddSeconds(-2), EndTime = now.AddSeconds(-1) });
            history.SaveFinishedDataToDB(new RepostProcessEventArgs { ID = 8, BeginTime = now, EndTime = now, Error = new Exception("失败原因") });
            string file = Path.Combine(Env.TempDir(), "report.xml");
            AliFaFaManager.Manager.ExportWorkReport(1, file);

            var items = XDocument.Load(file).Root.Element("Reports").Elements("Item").ToList();
            Assert.Equal(2, items.Count);
            Assert.Equal("商品 7", (string)items[0].Element("Title"));
            // The plan time is written with milliseconds, in the PlanTimeString form.
            Assert.Equal("09:30:00.000", (string)items[0].Element("PlanTime"));
            Assert.Equal("True", (string)items[0].Element("State"));
            Assert.Equal("不存在", (string)items[1].Element("Title"));
            Assert.Equal("失败原因", (string)items[1].Element("Message"));
        }

        [Fact]
        public void AnInternationalRefreshOfAnUnknownProductIsReportedAndTheQueueGoesOn()
        {
            Env.Session("intl");
            var finished = new List<RepostProcessEventArgs>();
            foreach (int id in new[] { 991, 992 })
            {
                // A new process is started for each ID before either one finishes, and the events
                // arrive in the order started, so a failure does not stop the next refresh.
                var process = new X.AliFaFa.Funcs.Reporst.AliFaFaEn.AliProductEnRepostProcess();
                process.OnRepostFinished += (s, e) => { lock (finished) finished.Add(e); };
                process.BeginReposte(id);
            }
            Env.Wait(() => finished.Count == 2);
            Assert.Equal(new[] { 991, 992 }, finished.Select(e => e.ID));
            // Each failure carries its reason in Error.
            Assert.All(finished, e => Assert.Contains("未知的产品id", e.Error.Message));
        }

        [Fact]
        public void ARepostAnswerWithANoticeAndNoNoteFailsWithTheNotice()
        {
            string page = "<table><tr><td class=\"tx_title\">重要通知</td><td class=\"tx_content\">该信息正在审核中，暂不能重发</td></tr></table>";
            // Only the tx_content text becomes the message; the title cell is left out.
            var error = Assert.Throws<ApplicationException>(() => new RepostProcess().ParseReporstWebRequestString(page));
            Assert.Equal("该信息正在审核中，暂不能重发", error.Message);
        }

        [Fact]
        public void ARepostConfirmationWithoutRepostDataFailsWithItsTextBetweenScripts()
        {
            string page = "<table><tr><td><script>var a=1;</script>请先补充产品属性，再继续重发<script>check();</script></td></tr></table>";
            // The script blocks are dropped, and only the text between them becomes the message.
            var error = Assert.Throws<ApplicationException>(() => new RepostProcess().ParseReporstWebRequestString(page));
            Assert.Equal("请先补充产品属性，再继续重发", error.Message);
        }

        [Fact]
        public void AnUnknownRepostPageIsSavedUnderTheErrorsCode()
        {
            // The exception's WebLogID names the saved copy of the page and is included in its
            // message.
            var error = Assert.Throws<X.AliFaFa.Funcs.Log.AliWebException>(() => RepostProcess.ProcessUnknowPage("<html>维护中</html>"));
            Assert.Contains(error.WebLogID, error.Message);
            // The page is saved unchanged as WebLogID plus .htm under LogHelper.WebLogPath.
            Assert.Equal("<html>维护中</html>", File.ReadAllText(Path.Combine(X.AliFaFa.Funcs.Log.LogHelper.WebLogPath, error.WebLogID + ".htm")));
        }
    }
}
