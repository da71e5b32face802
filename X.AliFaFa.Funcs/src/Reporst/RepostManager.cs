/*
 * Schedules and drives automatic reposting of product listings. A dedicated thread keeps picking
 * the next product whose planned time of day has arrived, hands it to an edition-specific repost
 * process, and sleeps briefly when nothing is due. The schedule is a shared list of ReporstData
 * entries, and every access to it goes through reporstDatasLocker. It is rebuilt from product
 * plans and today's history when the day changes or the product manager reports plan or info
 * updates. An entry is locked when picked and unlocked with today's date when its process reports
 * completion, which also bumps the daily success count and saves the result to history.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using X.AliFaFa.Data;
using X.AliFaFa.Data.AliProduct;
using static X.AliFaFa.Data.AliProductDataSet;
using X.AliFaFa.Data.Reporst;
using X.AliFaFa.Funcs.AliProducts;
using X.AliFaFa.Funcs.LoginProcess;
using X.AliFaFa.Funcs.Reporst.AliFaFaEn;
using X.AliFaFa.Funcs.WebBrowser;

#endregion

namespace X.AliFaFa.Funcs.Reporst {
    /// <summary>
    /// 重发管理器
    /// </summary>
    public class RepostManager {
        /// <summary>
        /// 历史管理器
        /// </summary>
        private readonly ReporstHistoryManager historyManager;

        private readonly log4net.ILog log;

        /// <summary>
        /// 工作线程
        /// </summary>
        private Thread repostThread;

        /// <summary>
        /// Field initialisers run before this body, so the list and its lock already exist when the
        /// first schedule build runs here; the update handlers are attached only after that build.
        /// </summary>
        public RepostManager() {
            log = log4net.LogManager.GetLogger(GetType());
            historyManager = new ReporstHistoryManager();
            // No one can have subscribed to TodayPostedCountInitEvent yet, so this first call only
            // builds the schedule and the count without raising that event.
            InitTodyPostedDatas();
            AliFaFaManager.Manager.ProductManager.OnAliProductInfoUpdated += ProductManager_OnAliProductInfoUpdated;
            AliFaFaManager.Manager.ProductManager.OnAliProductPlanUpdated += ProductManager_OnAliProductPlanUpdated;
        }

        public log4net.ILog Log
        {
            get {
                return log;
            }
        }

        public static string Name {
            get {
                return "重发处理器";
            }
        }

        /// <summary>
        ///   重发线程状态
        /// </summary>
        public bool RepostThreadIsRunning {
            // Counts as running unless the Unstarted or Stopped flag is set, so a thread that has
            // been aborted but has not yet unwound still reads as running; a null thread means it
            // was never started.
            get {
                if (repostThread == null) return false;
                return ((repostThread.ThreadState & (ThreadState.Unstarted | ThreadState.Stopped)) == 0);
            }
        }

        /// <summary>
        /// 今天发布次数
        /// </summary>
        public int TodayPostCount {
            // Successful reposts today: recounted from history by InitPostDatas and incremented by
            // finished events, both under reporstDatasLocker.
            get;
            private set;
        }

        /// <summary>
        /// 重发数据列表
        /// </summary>
        protected List<ReporstData> reporstDatas = new List<ReporstData>(13);

        /// <summary>
        /// 列表对象锁
        /// </summary>
        protected object reporstDatasLocker = typeof (List<ReporstData>);

        /// <summary>
        /// Day of the last schedule build; it starts at DateTime.MinValue, so the first
        /// InitTodyPostedDatas call always builds.
        /// </summary>
        private DateTime LastUpTodayPostCountDate {
            set;
            get;
        }

        /// <summary>
        /// 初始化需要今天重发的数据
        /// </summary>
        protected void InitTodyPostedDatas() {
            DateTime now = DateTime.Now;
            // Only the first call on a new calendar day rebuilds; later calls the same day return
            // at once, which lets the worker loop call this on every pass.
            if (now.Date == LastUpTodayPostCountDate.Date) return;
            LastUpTodayPostCountDate = DateTime.Now;
            // 初始化需要今天重发的数据
            InitPostDatas();
            string msg = Name + "提交数据准备完成";
            log.Info(msg);
            SetStateMessage(msg);
            // 报告列表初始化完成
            if (OnTodayPostedCountInit != null)
            {
                // A failing subscriber is logged and does not stop the worker loop that called
                // this.
                try
                {
                    OnTodayPostedCountInit(this);
                }
                catch (Exception ee)
                {
                    this.Log.Error("发送当时重发次数数据时失败", ee);
                }
            }
        }

        /// <summary>
        /// Backing delegate for TodayPostedCountInitEvent; the explicit add and remove accessors
        /// let InitTodyPostedDatas invoke it directly.
        /// </summary>
        private TodayPostedCountInitHandle OnTodayPostedCountInit;

        public delegate void TodayPostedCountInitHandle(object sender);

        public event TodayPostedCountInitHandle TodayPostedCountInitEvent
        {
            add {
                OnTodayPostedCountInit += value;
            }
            remove
            {
                OnTodayPostedCountInit -= value;
            }
        }

        public List<ReporstHistory> GetHistorys(DateTime beginDate, int days) {
            return historyManager.GetHistorys(beginDate, days);
        }

        public List<ReporstHistory> GetLastPorstHistorys() {
            return historyManager.GetLastDayPorstHistorys();
        }

        /// <summary>
        /// 产品计划修改需要重新更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="infos"></param>
        private void ProductManager_OnAliProductPlanUpdated(object sender, List<AliProductInfo> infos) {
            // Any plan change rebuilds the whole schedule, unless AliFaFaManager.IsWorkshop is
            // set.
            if (!AliFaFaManager.IsWorkshop) InitPostDatas();
        }

        /// <summary>
        /// 产品信息修改需要重新更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="infos"></param>
        private void ProductManager_OnAliProductInfoUpdated(object sender, List<AliProductInfo> infos) {
            if (!AliFaFaManager.IsWorkshop) InitPostDatas();
        }

        /// <summary>
        /// Static, so shared by all instances; it is set eight hours ahead at type initialisation
        /// and moved by each login result.
        /// </summary>
        private static DateTime _nextLoginTime = DateTime.Now.AddHours(8);

        /// <summary>
        ///   重发管理线程状态更新事件
        /// </summary>
        public event RepostManagerThreadStateChangHandle OnRepostManagerThreadStateChang;

        /// <summary>
        ///   重发管理线程工作状态消息更新事件
        /// </summary>
        public event StateMessageHandle OnRepostManagerRuningMessage;

        /// <summary>
        /// 状态消息
        /// </summary>
        public event StateMessageHandle OnStateMessage;

        protected void SetStateMessage(string msg) {
            if (OnStateMessage != null) OnStateMessage(this, msg);
        }

        public event RepostFinishedHandle OnRepostFinished;

        public event RepostBeginHandle OnRepostBegin;

        /// <summary>
        /// A new thread is created on each start because a stopped Thread cannot be restarted; a
        /// call while one is running does nothing.
        /// </summary>
        public void StartRepostThread() {
            if (RepostThreadIsRunning) return;
            repostThread = new Thread(RepostThread);
            repostThread.Start(null);
            log.Info(string.Concat("准备启动", Name));
        }

        public List<ReporstHistory> GetReporstHistory(int id) {
            return historyManager.GetReporstHistorys(id);
        }

        public void StopRepostThread() {
            if (!RepostThreadIsRunning) return;
            // Abort raises ThreadAbortException inside RepostThread, which logs the manual stop;
            // Join then waits at most ten seconds for its finally block to run.
            repostThread.Abort();
            repostThread.Join(new TimeSpan(0, 0, 0, 10));
        }

        /// <summary>
        /// Shows only units down to the largest nonzero one: 1 hour 5 minutes 3.2 seconds gives
        /// 01小时05分03.200秒, while 42.5 seconds gives 42.500秒.
        /// </summary>
        protected static string FormatTimeSpan(TimeSpan t) {
            if (t.Days != 0) {
                return string.Format("{0}天{1:00}小时{2:00}分{3:00}.{4:000}秒", t.Days, t.Hours, t.Minutes, t.Seconds,
                                     t.Milliseconds);
            }
            if (t.Hours != 0) {
                return string.Format("{0:00}小时{1:00}分{2:00}.{3:000}秒", t.Hours, t.Minutes, t.Seconds, t.Milliseconds);
            }
            if (t.Minutes != 0) {
                return string.Format("{0:00}分{1:00}.{2:000}秒", t.Minutes, t.Seconds, t.Milliseconds);
            }
            return string.Format("{0:00}.{1:000}秒", t.Seconds, t.Milliseconds);
        }

        protected void RepostThread(object param) {
            try {
                if (OnRepostManagerThreadStateChang != null) OnRepostManagerThreadStateChang(this, true);
                string startMsg = Name + "开始工作";
                log.Info(startMsg);
                SetStateMessage(startMsg);
                if (OnRepostManagerRuningMessage != null) OnRepostManagerRuningMessage(this, "启动");
                // Counts idle passes so the waiting message is raised on one pass in ten, roughly
                // every 100 ms given the 10 ms sleep.
                int idlePasses = 0;
                while (true) {
                    // 更新今天重发数量
                    InitTodyPostedDatas();
                    // 重新登录阿里巴巴
                    ReLoginAliBaBa();
                    // 判断发送次数释放超过最大发送次数限制
                    if (TodayPostCount > AliFaFaManager.Manager.LoginedUser.AliFaFaBuyerMsg.MaxPosterCount) {
                        string msg = string.Format("今日重发次数{0}已超过每日重发数量{1}", TodayPostCount,
                                                   AliFaFaManager.Manager.LoginedUser.AliFaFaBuyerMsg.MaxPosterCount);
                        log.Info(msg);
                        if (OnRepostManagerRuningMessage != null) OnRepostManagerRuningMessage(this, "超过每日重发数量");
                        break;
                    }
                    if (AliFaFaManager.Manager.LoginedUser.AliFaFaBuyerMsg.IsExpire) {
                        const string msg = "软件已过期";
                        log.Info(msg);
                        if (OnRepostManagerRuningMessage != null) OnRepostManagerRuningMessage(this, msg);
                        break;
                    }
                    // When the thread pool has no free worker, the pass is skipped without
                    // sleeping and retried at once.
                    int availableThreads, completionPortThreads;
                    ThreadPool.GetAvailableThreads(out availableThreads, out completionPortThreads);
                    if (availableThreads < 5) log.Debug("线程池接近极限," + availableThreads);
                    if (availableThreads == 0) {
                        log.Error("线程池无可用空闲线程");
                        continue;
                    }
                    // 确认此时没有正在发送的任务
                    if (AliFaFaManager.InternationalEdition) {
                        if (PostingData()) {
                            string msg = "等待当前任务完成";
                            if (OnRepostManagerRuningMessage != null) OnRepostManagerRuningMessage(this, msg);
                            Thread.Sleep(10);
                            continue;
                        }
                    }
                    TimeSpan remainTime;
                    // Picking an entry locks it, so later passes will not pick it again before its
                    // finished event arrives.
                    ReporstData data = GetNextPostData(out remainTime);
                    if (data == null) {
                        if (idlePasses == 0 && OnRepostManagerRuningMessage != null) {
                            string reString;
                            // MaxValue means no entry is still due later today, so no countdown is
                            // shown.
                            if (remainTime != TimeSpan.MaxValue) {
                                reString = "离下次发布：" + FormatTimeSpan(remainTime);
                            } else {
                                reString = "今日无信息需要发布";
                            }
                            OnRepostManagerRuningMessage(this, reString);
                        }
                        idlePasses++;
                        if (idlePasses >= 10) idlePasses = 0;
                        Thread.Sleep(10);
                        continue;
                    }
                    // A new pick resets the idle counter so the next idle message is shown at
                    // once.
                    idlePasses = 0;
                    // Only the ID is passed on; the entry stays locked until
                    // process_OnRepostFinished reports this ID.
                    PostProduct(data.PostID);
                }
            }
            catch (ThreadAbortException threadEx) {
                string msg = Name + "手工停止";
                log.Info(msg, threadEx);
                SetStateMessage(msg);
                if (OnRepostManagerRuningMessage != null) OnRepostManagerRuningMessage(this, "停止");
            }
            catch (Exception ex) {
                string msg = Name + "发生了错误";
                log.Error(msg, ex);
                SetStateMessage(msg);
            }
            finally {
                // Runs after either catch and on any other exit, so listeners always see the state
                // change to false.
                string msg = Name + "停止工作";
                log.Info(msg);
                SetStateMessage(msg);
                if (OnRepostManagerThreadStateChang != null) OnRepostManagerThreadStateChang(this, false);
            }
        }

        protected void PostProduct(int id) {
            AliProductRepostProcess process;
            // The process type depends on edition and mode: AliProductEnRepostProcess in the
            // international edition, AliProductCnReportProcess in safe mode, otherwise
            // MissionReposter; all report back through the same two handlers.
            if (AliFaFaManager.InternationalEdition) {
                process = new AliProductEnRepostProcess();
            }
            else {
                if (AliFaFaManager.SafeMode) {
                    process = new AliProductCnReportProcess();
                }
                else {
                    process = new MissionReposter();
                }
            }
            // Handlers are attached before BeginReposte so that begin and finish events raised
            // during that call are not missed.
            process.OnRepostFinished += process_OnRepostFinished;
            process.OnRepostBegin += process_OnRepostBegin;
            process.BeginReposte(id);
            SetStateMessage("开始重发任务 " + id);
        }

        protected void InitPostDatas() {
            // Products are read before the lock is taken; the lock covers the history read, the
            // recount and the list swap.
            List<AliProductInfo> products = AliFaFaManager.Manager.ProductManager.GetAllAliProductInfo();
            DateTime now = DateTime.Now;
            RepostHistoryDataTable historys;
            List<ReporstData> allDatas;
            lock (reporstDatasLocker) {
                historys = historyManager.GetTableByDate(now);
                // The count is rebuilt from stored history, so only rows with Success set count
                // and a repost still in progress is not counted.
                TodayPostCount = 0;
                {
                    foreach (RepostHistoryRow row in historys.Rows) {
                        if (row != null && row.Success) {
                            TodayPostCount += 1;
                        }
                    }
                }
                allDatas = new List<ReporstData>(13);
                foreach (AliProductInfo product in products) {
                    // Products without a plan, or whose plan says no post for now, are left out
                    // and so drop from the schedule.
                    if (product.Plan == null || !product.Plan.NeedPost(now)) continue;
                    ReporstData data = null;
                    // An existing entry for the product is reused, keeping its Locked flag and
                    // LastPostDate, so a rebuild during a running repost does not free it for a
                    // second pick.
                    foreach (ReporstData existing in reporstDatas) {
                        if (existing.PostID != product.ID) continue;
                        data = existing;
                        break;
                    }
                    if (data == null) {
                        data = new ReporstData {
                                                   PostID = product.ID
                                                   , Locked = false
                                                   , LastPostDate = DateTime.MinValue
                                               };
                        // A new entry takes the EndTime of the last history row with this product
                        // ID in row order, whether or not that attempt succeeded; if that time is
                        // today, GetNextPostData skips the product.
                        foreach (RepostHistoryRow row in historys.Rows) {
                            if (row == null || product.ID != row.ID) continue;
                            data.LastPostDate = row.EndTime;
                        }
                    }
                    // The time point is refreshed even for reused entries, so a changed plan takes
                    // effect without losing their state.
                    data.PostTime = product.Plan.TimePoint;
                    allDatas.Add(data);
                }
                // Entries not rebuilt above are discarded, including locked ones whose product is
                // no longer planned; their finished events then find no match in
                // PostDatasFinished.
                reporstDatas.Clear();
                // ReSharper disable PossibleMultipleEnumeration
                reporstDatas.AddRange(allDatas);
                // ReSharper restore PossibleMultipleEnumeration
                SetStateMessage(string.Concat("重发数据载入完成,共有", reporstDatas.Count, "个数据需要重发"));
            }
        }

        /// <summary>
        /// Marks every entry with this ID as posted now and unlocks it; a manual repost of a
        /// scheduled product therefore also counts as its post for today, while unscheduled IDs
        /// change nothing.
        /// </summary>
        protected void PostDatasFinished(int id) {
            lock (reporstDatasLocker) {
                foreach (ReporstData data in reporstDatas) {
                    if (data.PostID != id) continue;
                    data.Locked = false;
                    data.LastPostDate = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// True while any entry is locked, that is, picked and not yet reported finished.
        /// </summary>
        private bool PostingData() {
            lock (reporstDatasLocker) {
                foreach (ReporstData data in reporstDatas) {
                    if (data.Locked) return true;
                }
            }
            return false;
        }

        protected ReporstData GetNextPostData(out TimeSpan remainTime) {
            DateTime now = DateTime.Now;
            // Time of day now; each entry's PostTime is compared against it as a time of day.
            TimeSpan startTime = now - now.Date;
            remainTime = TimeSpan.MaxValue;
            lock (reporstDatasLocker) {
                foreach (ReporstData data in reporstDatas) {
                    if (data.Locked) continue;
                    if (data.LastPostDate.Date == now.Date) continue;
                    // Positive means the planned time has passed by that much; negative means it
                    // is still ahead.
                    TimeSpan postTime = new TimeSpan(startTime.Ticks - data.PostTime.Ticks);
                    if (postTime.Ticks < 0) {
                        // Keeps the smallest wait among future entries: at 09:00 with entries at
                        // 09:30 and 11:00, remainTime ends as 30 minutes.
                        if (-1*postTime.Ticks < remainTime.Ticks) {
                            remainTime = new TimeSpan(-1*postTime.Ticks);
                        }
                        continue;
                    }
                    // An entry more than ReporstTimeOut past its time is skipped for the rest of
                    // the day; with a 10 minute timeout, an 08:55 entry is picked at 09:00 but not
                    // at 09:06.
                    if (postTime.Ticks > AliFaFaManager.Manager.Settings.ReporstTimeOut.Ticks) continue;
                    // Returns on the first match, so remainTime then covers only the entries seen
                    // before it; the caller ignores it in that case.
                    data.Locked = true;
                    return data;
                }
            }
            return null;
        }


        /// <summary>
        /// Submits each ID straight to PostProduct, bypassing the schedule, its locks and the daily
        /// limit; a null list does nothing.
        /// </summary>
        public void BeginRepostProducts(List<int> ids) {
            if (ids == null) return;
            SetStateMessage(string.Concat("开始提交重发任务，共", ids.Count, "个"));
            foreach (int id in ids) PostProduct(id);
        }

        private void process_OnRepostBegin(object sender, RepostProcessEventArgs e) {
            if (e != null) SetStateMessage(e.Message);
            if (OnRepostBegin != null) OnRepostBegin(this, e);
        }

        private void process_OnRepostFinished(object sender, RepostProcessEventArgs e) {
            if (e != null) {
                if (e.Success) {
                    // Incremented under the list lock so it cannot interleave with the recount in
                    // InitPostDatas.
                    lock (reporstDatasLocker) TodayPostCount += 1;
                }
                PostDatasFinished(e.ID);
                // A failed history save is only logged, so the entry is still unlocked and
                // listeners are still notified.
                try {
                    historyManager.SaveFinishedDataToDB(e);
                }
                catch (Exception ex) {
                    log.Error("记录任务信息到数据库时发生了错误；" + ex.Message, ex);
                }
                SetStateMessage(e.Message);
            }
            else log.Error("接收到一个无信息的发送完成事件");
            // Forwarded to listeners even when e is null.
            if (OnRepostFinished != null) OnRepostFinished(this, e);
        }

        // 重新登录阿里巴巴
        private void ReLoginAliBaBa() {
            // Skipped in the international edition and in safe mode.
            if (AliFaFaManager.InternationalEdition) return;
            if (AliFaFaManager.SafeMode) return;
            // _tryLogin keeps a single login in flight, since the worker loop calls this on every
            // pass.
            if (_tryLogin) return;
            if (DateTime.Now < _nextLoginTime) return;
            log.Debug("尝试重新登录:" + _nextLoginTime.ToString(CultureInfo.InvariantCulture));
            _tryLogin = true;
            LoginCnAliBaBaProcess process = new LoginCnAliBaBaProcess();
            process.OnLoginAliBaBa += loginProcess_OnLoginAliBaBa;
            // The result arrives through loginProcess_OnLoginAliBaBa, which clears _tryLogin and
            // sets the next login time.
            process.BeginLogin(AliFaFaManager.Manager.LoginedUser.AliName, AliFaFaManager.Manager.LoginedUser.AliPass);
            log.Info("开始尝试重新登录");
        } 

        private bool _tryLogin;

        private void loginProcess_OnLoginAliBaBa(object sender, LoginAliBaBaEventArgs e) {
            if (e.Success) {
                log.Info("重新登录完成");

                // 没有出错，
                DateTime now = DateTime.Now;
                // Success schedules the next login eight hours on; failure below retries after one
                // hour.
                _nextLoginTime = now.AddHours(8);
            }
            else {
                log.Error("重新登录失败");
                _nextLoginTime = DateTime.Now.AddHours(1);
            }
            log.Debug("重新登录结束:" + _nextLoginTime.ToString(CultureInfo.InvariantCulture));
            _tryLogin = false;
        }
    }
}
