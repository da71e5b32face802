/*
 * Holds the single application-wide controller for the logged-in account. It claims a per-account
 * named mutex, sets up the product, repost and notification components, and drives them from a
 * one-minute maintenance timer. InitManager has to run first, because it sets LoginedUser, which
 * AliFaFaPath reads to locate the profile folder and database. CloseManager releases the mutex,
 * stops the timer and closes the components. Subcomponent state messages are relayed through
 * OnStateMessage with their original sender. Refreshed buyer authorization data is saved through
 * LocalAccountManager and announced through OnAliFaFaBuyerMsgUpdate.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Timers;
using System.Xml;
using System.Configuration;
using X.AliFaFa.Funcs.AliProducts;
using X.AliFaFa.Funcs.Messenger;
using X.AliFaFa.Funcs.Reporst;
using X.AliFaFa.Funcs.Settings;
using X.AliFaFa.Funcs.WebBrowser;
using X.AliFaFa.Funcs.Updater;
using X.AliFaFa.Funcs.Ranking;
using X.AliFaFa.Funcs.Miscellaneous;
using X.AliFaFa.Funcs.AliProducts.PlansUpdater;
using X.AliFaFa.Data.User;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.Reporst;
using log4net;
using X.AliFaFa.Funcs.Account;
using X.AliFaFa.Funcs.AliFaFaProduct;
using X.AliFaFa.Data.AliFaFaProduct;
using X.CommLib;
namespace X.AliFaFa.Funcs
{
    public class AliFaFaManager
    {
        const bool EnableRankingSearch = false;
        /// <summary>
        /// This static field holds the only instance, since the constructor is private; callers
        /// reach it through Manager.
        /// </summary>
        protected static AliFaFaManager manager = new AliFaFaManager();
        private static readonly ILog Log;
        //每隔一分钟检查可用线程数,不超过10个则放弃当前执行
        const int SystemMinAvailableThreads = 10;
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);

        static AliFaFaManager()
        {
            Log = log4net.LogManager.GetLogger(typeof(AliFaFaManager));
            bool international;
            bool.TryParse(ConfigurationManager.AppSettings["international edition"], out international);
            InternationalEdition = international;
            Log.Info(InternationalEdition ? "国际版" : "国内版");
        }
        /// <summary>
        /// 定时器
        /// </summary>
        private System.Timers.Timer maintenanceTime;
        private readonly SynchronizeTimeHelper synchronizeTimeHelper = new SynchronizeTimeHelper();
        /// <summary>
        /// 运行互斥体,用来实现一个用户只有一个程序执行
        /// </summary>
        private Mutex RunMutex;
        private AliFaFaManager()
        {
        }
        /// <summary>
        /// 安全模式,关闭后台更新
        /// </summary>
        public static bool SafeMode
        {
            get;
            set;
        }
        /// <summary>
        /// 国际版
        /// </summary>
        public static bool InternationalEdition
        {
            get;
            private set;
        }

        public static bool UsedMSBrowser
        {
            get
            {
                return true;
            }
        }

        public AliFaFaVersionChecker AliFaFaVersionChecker
        {
            get;
            private set;
        }
        /// <summary>
        /// 工作室
        /// </summary>
        public static bool IsWorkshop
        {
            get;
            set;
        }

        public IWebBrowserManager BrowserManager { get; set; }
        public AliProductManager ProductManager { get; private set; }

        public RepostManager RepostManager { get; private set; }
        public RankingSearcher Rankings { get; private set; }
        /// <summary>
        /// 返回当前管理器管理类
        /// </summary>
        public static AliFaFaManager Manager
        {
            get
            {
                return manager;
            }
        }
        /// <summary>
        /// 返回独立名称
        /// </summary>
        public String AloneName
        {
            // This throws NullReferenceException before InitManager, because LoginedUser is still
            // null.
            get
            {
                return GetAloneName(this.LoginedUser.AliName);
            }
        }
        /// <summary>
        /// 当前登录帐户
        /// </summary>
        public LoginUserInfo LoginedUser
        {
            get;
            private set;
        }
        /// <summary>
        /// 时间同步助手
        /// </summary>
        public SynchronizeTimeHelper SynchronizeTimeHelper
        {
            get { return synchronizeTimeHelper; }
        }
        /// <summary>
        /// 访问配置信息
        /// </summary>
        public SettingsManager Settings
        {
            get;
            protected set;
        }
        /// <summary>
        /// 消信息管理器
        /// </summary>
        public NotificationManager NotificationManager
        {
            get;
            private set;
        }
        public void ExportWorkReport(int day, string filePath)
        {
            // An earlier report is deleted so that the OpenOrCreate write below starts from an
            // empty file. OpenOrCreate does not truncate, so a shorter report would otherwise
            // leave old bytes at the end.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            // A negative count is treated as its magnitude, so -7 and 7 give the same report. This
            // method needs InitManager to have run, since it reads RepostManager and
            // ProductManager.
            day = Math.Abs(day);
            DateTime endTime = DateTime.Now;
            List<ReporstHistory> reportHistorys = this.RepostManager.GetHistorys(endTime, day);
            // The history query uses the full count, but the displayed begin date counts today as
            // the first day. With day = 7, BeginDate is today minus 6 days, so seven calendar days
            // are shown. With day = 0 the count stays 0 and BeginDate equals EndDate.
            if (day > 0)
            {
                day--;
            }
            using (FileStream fileStream = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(fileStream))
                {
                    if (xmlWriter == null)
                    {
                        throw new ApplicationException("创建报表写入器失败");
                    }
                    xmlWriter.WriteStartDocument();
                    // This processing instruction lets a viewer render the XML through
                    // Transform.xsl, which is resolved relative to the report file's own location.
                    String stylesheet = "type='text/xsl' href='Transform.xsl'";
                    xmlWriter.WriteProcessingInstruction("xml-stylesheet", stylesheet);
                    xmlWriter.WriteStartElement("WorkReport");
                    #region 写入报表基本信息
                    xmlWriter.WriteStartElement("Inofmation");
                    xmlWriter.WriteElementString("Title", "阿里发发工作报告");
                    xmlWriter.WriteElementString("CreateTime", endTime.ToString("yyyy年MM月dd日 HH时mm分ss秒"));
                    xmlWriter.WriteElementString("BeginDate", endTime.AddDays(-1 * day).ToString("yyyy年MM月dd日"));
                    xmlWriter.WriteElementString("EndDate", endTime.ToString("yyyy年MM月dd日"));
                    xmlWriter.WriteEndElement();
                    #endregion

                    #region 写入报表详细信息
                    xmlWriter.WriteStartElement("Reports");
                    foreach (ReporstHistory history in reportHistorys)
                    {
                        // A history entry whose product no longer exists still gets a row. Its
                        // title becomes 不存在 and its plan time stays empty, the same as for a
                        // product without a plan.
                        AliProductInfo productInfo = manager.ProductManager.GetAliProductInfo(history.ID);
                        string planTimeString = productInfo == null ? "" : (productInfo.Plan == null ? "" : productInfo.Plan.PlanTimeString);
                        xmlWriter.WriteStartElement("Item");
                        xmlWriter.WriteElementString("Id", history.ID.ToString());
                        xmlWriter.WriteElementString("Date", history.BeginTime.ToString("yyyy-MM-dd"));
                        xmlWriter.WriteElementString("Title", productInfo == null ? "不存在" : productInfo.Title);
                        xmlWriter.WriteElementString("PlanTime", planTimeString);
                        xmlWriter.WriteElementString("BeginTime", history.BeginTime.ToString("HH:mm:ss.fff"));
                        xmlWriter.WriteElementString("EndTime", history.EndTime.ToString("HH:mm:ss.fff"));
                        xmlWriter.WriteElementString("CostTime", history.CostTimeString);
                        xmlWriter.WriteElementString("State", history.Success.ToString());
                        xmlWriter.WriteElementString("Message", history.Message);
                        xmlWriter.WriteEndElement();
                    }
                    xmlWriter.WriteEndElement();
                    #endregion

                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndDocument();
                    xmlWriter.Close();
                }
                fileStream.Close();
            }
        }
        /// <summary>
        /// 清理内存
        /// </summary>
        public static void FlushMemory()
        {
        }
        /// <summary>
        /// 判断当前登录帐户是否已经登录
        /// </summary>
        /// <param name="name">阿里名称</param>
        /// <returns>true:已经登录,false:未登录</returns>
        public static bool IsLogin(String name)
        {
            try
            {
                // Probes for the mutex that an instance logged in under this name created.
                Mutex.OpenExisting(GetAloneName(name)).Close();
                return true;
            }
            catch (Exception ex)
            {
                // Only WaitHandleCannotBeOpenedException, meaning no such mutex exists, returns
                // false. Any other failure, such as being denied access to an existing mutex,
                // counts as logged in.
                return !(ex is WaitHandleCannotBeOpenedException);
            }
        }
        /// <summary>
        /// 返回指定的互斥体名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetAloneName(String name)
        {
            // Names are trimmed and lower-cased, so " Bob " and "bob" both map to "AliFaFa 4 bob".
            // A null or empty name gives just the prefix.
            String loginName = String.IsNullOrEmpty(name) ? String.Empty : name.Trim();
            return "AliFaFa 4 " + loginName.ToLower();
        }
        /// <summary>
        /// 诚信通买家消息更新
        /// </summary>
        public event AliFaFaBuyerMsgUpdateHandle OnAliFaFaBuyerMsgUpdate;
        /// <summary>
        /// 状态消息更新
        /// </summary>
        public event StateMessageHandle OnStateMessage;

        /// <summary>
        /// 激发状态更新消息
        /// </summary>
        /// <param name="msg"></param>
        protected void SetStateMessage(String msg)
        {
            if (OnStateMessage != null)
            {
                OnStateMessage(this, msg);
            }
        }
        /// <summary>
        /// 初始化排名搜索器
        /// </summary>
        private void InitRankingSearcher()
        {
            
        }

        /// <summary>
        /// Relays a subcomponent's message with the subcomponent itself as sender, so listeners can
        /// tell where it came from. The product and repost handlers below do the same.
        /// </summary>
        void Rankings_OnStateMessage(object sender, string message)
        {
            if (OnStateMessage != null)
            {
                OnStateMessage(sender, message);
            }
        }

        /// <summary>
        /// 初始化产品管理器
        /// </summary>
        private void InitProductManager()
        {
            this.ProductManager = new AliProductManager();
            // The handler is attached before Init, so any message raised during Init already
            // reaches OnStateMessage.
            this.ProductManager.OnStateMessage += ProductManager_OnStateMessage;
            this.ProductManager.Init();
        }

        void ProductManager_OnStateMessage(object sender, string message)
        {
            if (OnStateMessage != null)
            {
                OnStateMessage(sender, message);
            }
        }
        /// <summary>
        /// 初始化自动发布管理器
        /// </summary>
        public void InitRepostManager()
        {
            this.RepostManager = new RepostManager();
            this.RepostManager.OnStateMessage += RepostManager_OnStateMessage;
        }

        void RepostManager_OnStateMessage(object sender, string message)
        {
            if (this.OnStateMessage != null)
            {
                OnStateMessage(sender, message);
            }
        }
        /// <summary>
        /// 初始化消息管理器
        /// </summary>
        protected void InitNotificationManager()
        {
            this.NotificationManager = new NotificationManager();
            this.NotificationManager.Init();
        }
        /// <summary>
        /// 初始化管理器
        /// </summary>
        /// <param name="user"></param>
        public void InitManager(LoginUserInfo user)
        {
            try
            {
                // Ownership is requested under the account's name, and this is the mutex IsLogin
                // checks for. Mutex ownership belongs to the calling thread, so the ReleaseMutex
                // in CloseManager has to run on this same thread.
                this.RunMutex = new Mutex(true, GetAloneName(user.AliName));
                // Time synchronization runs on a pool thread, so startup does not wait for it.
                ThreadPool.QueueUserWorkItem(this.SynchronizeTimeHelper.OnMaintenanceProcess);
                // LoginedUser must be set before InitUserInfo and everything after it, because
                // AliFaFaPath.UserProfilePath reads it and throws while it is null.
                this.LoginedUser = user;

                InitUserInfo(user.AliName);
                this.Settings = SettingsManager.LoadSettings();
                InitProductManager();
                InitRepostManager();
                InitRankingSearcher();
                InitUpdateAliFaFaBuyerInfo();
                // Workshop mode leaves the notification manager and version checker null.
                // OnMaintenanceProcess null-checks both, so it copes with their absence.
                if (!IsWorkshop)
                {
                    InitNotificationManager();
                }
                //初始化版本监测
                if (!IsWorkshop)
                {
                    this.AliFaFaVersionChecker = new AliFaFaVersionChecker();
                }
                // The timer starts last, once every component it drives has been created.
                this.StartMaintenanceTime();
                SetStateMessage("主管理器启动结束");
            }
            catch (Exception ex)
            {
                // Failures are logged and then rethrown unchanged to the caller.
                Log.Error("初始化管理器时发生错误", ex);
                throw;
            }
        }


        /// <summary>
        /// Creates the logged-in account's profile folder if needed. On first use it copies the
        /// template database from the program folder into that profile folder. An existing user
        /// database is never overwritten, so data survives restarts. File.Copy throws if the
        /// template is missing.
        /// </summary>
        protected static void InitUserInfo(string userName)
        {
            string userProfile = AliFaFaPath.UserProfilePath;
            if (!Directory.Exists(userProfile))
            {
                Directory.CreateDirectory(userProfile);
            }
            if (!File.Exists(AliFaFaPath.UserDataBaseFilePath))
            {
                File.Copy(AliFaFaPath.OrgDataBaseFilePath, AliFaFaPath.UserDataBaseFilePath);
            }
        }

        /// <summary>
        /// 启动维护时间
        /// </summary>
        public void StartMaintenanceTime()
        {
            if (maintenanceTime != null)
            {
                // The previous timer is disabled before it is replaced, so repeated calls leave
                // only one timer firing.
                maintenanceTime.Enabled = false;
            }
            // The timer raises Elapsed every 60 000 ms on a thread-pool thread. AutoReset keeps it
            // repeating until CloseManager disables it.
            maintenanceTime = new System.Timers.Timer(60 * 1000);// 1 minute.
            maintenanceTime.Elapsed += new ElapsedEventHandler(this.OnMaintenanceProcess);
            maintenanceTime.AutoReset = true;
            maintenanceTime.Enabled = true;
        }
        /// <summary>
        /// 维护过程
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void OnMaintenanceProcess(object source, ElapsedEventArgs e)
        {
            int availableWorkThreads;
            int availableIOThreads;
            ThreadPool.GetAvailableThreads(out availableWorkThreads, out availableIOThreads);
            // When the pool has 10 or fewer free worker threads, the whole pass is skipped and
            // retried at the next tick. For example, with 8 free threads it logs a debug line and
            // returns.
            if (availableWorkThreads <= SystemMinAvailableThreads)
            {
                Log.Debug("线程池可用线程数低" + availableWorkThreads);
                return;
            }
            //处理诚信通帐号升级时间更新
            if (!IsWorkshop)
            {
                AutoUpdateAliFaFaBuyerInfo();
            }
            //处理版本更新
            if (AliFaFaVersionChecker != null)
            {
                AliFaFaVersionChecker.AutoCheckAliFaFaNewVersion();
            }
            //处理消息提示
            if (this.NotificationManager != null)
            {
                NotificationManager.UpdateNotification();
            }
            //处理产品有关更新
            if (this.ProductManager != null)
            {
                this.ProductManager.OnMaintenanceProcess();
            }
            //处理产品计划更新
            if (!IsWorkshop)
            {
                ProductPlanNetManager.AutoUpdatePlans();
            }
        }
        /// <summary>
        /// 初始化诚信通购买帐号升级时间
        /// </summary>
        protected void InitUpdateAliFaFaBuyerInfo()
        {
        }
        public void AutoUpdateAliFaFaBuyerInfo()
        {
            DateTime now = DateTime.Now;
            // This is throttled to one attempt per hour. The field starts at DateTime.MinValue, so
            // the first tick always passes. A last attempt 59 minutes ago returns here, while one
            // 61 minutes ago runs.
            if ((now - UpdateAliFaFaByerInfoDate).TotalHours <= 1)
            {
                return;
            }
            // The timestamp moves before the request is made, so a failed attempt also waits an
            // hour before the next one.
            UpdateAliFaFaByerInfoDate = now;
            AliFaFaManager.FlushMemory();
            try
            {
                UpdateAliFaFaBuyerInfo();
            }
            catch (Exception ex)
            {
                Log.Error("更新授权信息时失败", ex);
            }
        }

        /// <summary>
        /// This records the time of the last attempt, not of the last success.
        /// </summary>
        protected DateTime UpdateAliFaFaByerInfoDate;
        public void UpdateAliFaFaBuyerInfo()
        {
            // Sends the logged-in account's name and stored password. Network or parse errors
            // propagate to the caller.
            AliFaFaBuyerMsg buyerMsg = AliFaFaBuyerFuncs.GetAliFaFaBuyerInfo(Manager.LoginedUser.AliName, Manager.LoginedUser.AliFaFaPass, InternationalEdition);
            //内容未变化
            if (Manager.LoginedUser.AliFaFaBuyerMsg.Equals(buyerMsg))
            {
                return;
            }
            // The new message replaces the one on the logged-in user, and the whole account record
            // is then re-serialized to its account file.
            Manager.LoginedUser.AliFaFaBuyerMsg = buyerMsg;
            LocalAccountManager.SaveAccount(AliFaFaManager.manager.LoginedUser);
            if (OnAliFaFaBuyerMsgUpdate != null)
            {
                OnAliFaFaBuyerMsgUpdate(this, buyerMsg);
            }
        }
        /// <summary>
        /// 关闭管理器
        /// </summary>
        public void CloseManager()
        {
            //释放互斥体
            if (RunMutex != null)
            {
                this.RunMutex.ReleaseMutex();
            }
            //关闭定时器
            if (maintenanceTime != null)
            {
                maintenanceTime.Enabled = false;
            }
            if (RepostManager != null)
            {
                RepostManager.StopRepostThread();
            }
            //关闭综合管理器
            if (this.ProductManager != null)
            {
                this.ProductManager.Close();
            }
            //关闭浏览器管理器
            if (this.BrowserManager != null)
            {
                this.BrowserManager.CloseManager();
            }
            Log.Info("程序退出");
        }
    }
}
