/*
 * Downloads a user's plan archive from a web address, checks whether it is newer than the last
 * imported plan, and hands it to the product manager for import. AutoUpdatePlans queues
 * UpdatePlansThread on the thread pool, which honours the settings switch and a 30-minute limit
 * before running UpdatePlansCore for the logged-in user. UpdatePlans runs the same core on the
 * caller's thread without those checks. Progress and errors are logged and raised through the
 * instance message event, and the final result through the static OnProductPlanUpdated event.
 */
using System;
using System.IO;
using System.Net;
using Ali.Common.Net.InnerBrowser;
using log4net;

namespace X.AliFaFa.Funcs.AliProducts.PlansUpdater
{
    public class ProductPlanNetUpdatedEventArgs : EventArgs
    {
        public ProductPlanNetUpdatedEventArgs(Boolean success, String message, Exception error)
        {
            Success = success;
            Message = message;
            Error = error;
        }

        public Boolean Success { get; set; }

        public String Message { get; set; }

        public Exception Error { get; set; }
    }

    public class ProductPlanMessageEventArgs : EventArgs
    {
        public ProductPlanMessageEventArgs(String message)
            : this(MessageType.Normal, message, null)
        {
        }

        /// <summary>
        /// The message may not be null; MessageTime records when the arguments were built.
        /// </summary>
        public ProductPlanMessageEventArgs(MessageType type, String message, Exception error)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message", "请指定需要发送的消息内容");
            }

            this.Type = type;
            this.Message = message;
            this.Error = error;
            MessageTime = DateTime.Now;
        }

        public MessageType Type { get; private set; }

        public String Message { get; private set; }

        public Exception Error { get; private set; }

        public DateTime MessageTime { get; private set; }

        public enum MessageType
        {
            Normal,
            Error,
            Debug,
        }
    }

    public class ProductPlanNetManager
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(ProductPlanNetManager));

        /// <summary>
        /// Static, so downloads and imports from all instances run one at a time.
        /// </summary>
        private static readonly Object _checkLocker = new Object();
        /// <summary>
        /// Shared by all instances; UpdatePlansThread reads it without taking the lock.
        /// </summary>
        private static DateTime _lastCheckTime = DateTime.MinValue;

        private static readonly TimeSpan CheckTimeSpan = new TimeSpan(0, 30, 0);

        private readonly Uri _planUri;

        public ProductPlanNetManager(String name) :
            this(new Uri(GetPlanWebPath(name)))
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", "需要指定计划文件所有人");
            }
        }

        public ProductPlanNetManager(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri", "无效的更新地址");
            }

            _planUri = uri;
        }

        private static Boolean EnableAutoUpdate
        {
            get
            {
                return !AliFaFaManager.Manager.Settings.DisableAutoUpdatePlans;
            }
        }

        private static DateTime LastUpdateTime
        {
            get
            {
                return AliFaFaManager.Manager.Settings.LastAutoUpdatePlansTime;
            }
            set
            {
                AliFaFaManager.Manager.Settings.LastAutoUpdatePlansTime = value;
                AliFaFaManager.Manager.Settings.SaveSettings();
            }
        }

        /// <summary>
        /// A fixed base address plus GetPlanWebName, e.g. the name abc gives a path ending in
        /// /UserPlans/abc.rar.
        /// </summary>
        public static String GetPlanWebPath(String aliName)
        {
            return String.Format("http://www.plans-host.example/AliFaFa/UserPlans/{0}", GetPlanWebName(aliName));
        }

        public static String GetPlanWebName(String aliName)
        {
            if (String.IsNullOrEmpty(aliName))
            {
                throw new ArgumentNullException("aliName", "无效的帐号名称");
            }
            return aliName + ".rar";
        }

        private static void UpdatePlansThread(Object param)
        {
            if (!EnableAutoUpdate)
            {
                return;
            }

            // E.g. a check 20 minutes ago is under 30 minutes, so this run is skipped.
            if ((DateTime.Now - _lastCheckTime) < CheckTimeSpan)
            {
                return;
            }

            ProductPlanNetManager manager = new ProductPlanNetManager(AliFaFaManager.Manager.LoginedUser.AliName);
            manager.UpdatePlansCore();
        }

        private void UpdatePlansCore()
        {
            SendEventMessage("准备开始更新");

            String planFile = String.Empty;

            //reset last check time
            _lastCheckTime = DateTime.Now;

            // _lastCheckTime is set before the attempt, so a failed update also holds off
            // automatic retries for 30 minutes.
            try
            {
                #region 下载并解析计划文件
                ImportPlansInfo planInfo;
                lock (_checkLocker)
                {
                    SendEventMessage("开始下载计划文件");
                    planFile = DownloadPlansFile(_planUri);

                    SendEventMessage("解码下载计划文件");
                    planInfo = ImportPlansInfo.ParseZipPlansPath(planFile);

                    //如果当前没有新计划文件，返回
                    if (planInfo.PlanTime <= LastUpdateTime)
                    {
                        // A plan not newer than the stored time is not imported; this return still
                        // runs finally, which deletes the download, but raises no
                        // OnProductPlanUpdated.
                        SendEventMessage("当前已是最新计划，无需更新");
                        return;
                    }

                    SendEventMessage("开始导入计划");
                    // The archive path is passed on as is; planInfo here serves only the time
                    // check.
                    AliFaFaManager.Manager.ProductManager.ImportProductsPlans(planFile);

                    // Stored only after the import returns, so a failed import keeps the old time
                    // and the next check tries again.
                    LastUpdateTime = planInfo.PlanTime;
                }
                #endregion
                SendEventMessage("更新完成");

                if (OnProductPlanUpdated != null)
                {
                    OnProductPlanUpdated(this, new ProductPlanNetUpdatedEventArgs(true, "计划更新完成", null));
                }
            }
            catch (Exception ex)
            {
                ProductPlanMessageEventArgs args = new ProductPlanMessageEventArgs(ProductPlanMessageEventArgs.MessageType.Error, ex.Message, ex);
                this.SendEventMessage(args);

                if (OnProductPlanUpdated != null)
                {
                    OnProductPlanUpdated(this, new ProductPlanNetUpdatedEventArgs(false, "计划更新失败", ex));
                }
            }
            finally
            {
                // Removes the temporary archive on every path, success included.
                if (!String.IsNullOrEmpty(planFile) && File.Exists(planFile))
                {
                    File.Delete(planFile);
                }
            }
        }

        public static void AutoUpdatePlans()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(UpdatePlansThread);
        }

        public void UpdatePlans()
        {
            UpdatePlansCore();
        }

        /// <summary>
        /// Saves the response body to a new random .zip file in the temp folder and returns its
        /// path; the caller deletes it.
        /// </summary>
        private static String DownloadPlansFile(Uri uri)
        {
            String savePath = Path.Combine(Path.GetTempPath(),
                Path.GetRandomFileName() + ".zip");

            WebRequestProcess request = new WebRequestProcess();

            WebRequestProcessEventArgs args = request.GetResponse(uri.ToString(), null);
            try
            {
                byte[] reponseData = WebRequestProcess.GetResponseData(args.WebResponse);
                File.WriteAllBytes(savePath, reponseData);
                return savePath;
            }
            finally
            {
                if (args.WebResponse != null)
                {
                    args.WebResponse.Close();
                }
            }
        }

        public static event EventHandler<ProductPlanNetUpdatedEventArgs> OnProductPlanUpdated;

        public event EventHandler<ProductPlanMessageEventArgs> OnProductPlanUpdateMessage;

        /// <summary>
        /// Logs at error level when an exception is attached, otherwise at info level, Debug
        /// messages included, then raises the instance event if anyone subscribed.
        /// </summary>
        private void SendEventMessage(ProductPlanMessageEventArgs eventArgs)
        {
            if (eventArgs == null)
            {
                throw new ArgumentNullException("eventArgs", "无效的消息内容");
            }

            if (eventArgs.Error != null)
            {
                _log.Error(eventArgs.Message, eventArgs.Error);
            }
            else
            {
                _log.Info(eventArgs.Message);
            }

            if (this.OnProductPlanUpdateMessage == null)
            {
                return;
            }
            this.OnProductPlanUpdateMessage(this, eventArgs);
        }

        private void SendEventMessage(String msg)
        {
            this.SendEventMessage(new ProductPlanMessageEventArgs(msg));
        }
    }
}
