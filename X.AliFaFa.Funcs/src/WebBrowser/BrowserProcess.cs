/*
 * Base for tasks that drive an embedded csExWB browser. A subclass receives a browser through the
 * Browser property, navigates it, and reacts in OnDocumentComplete to each finished top-level
 * page. Attaching subscribes to the browser's DocumentComplete event. Detaching unsubscribes and
 * stops navigation, so a process is bound to at most one browser. With AutoClose true the process
 * detaches after the first handled page; subclasses clear it to follow several pages.
 */
using System;
using log4net;
using csExWB;
using System.Windows.Forms;

namespace X.AliFaFa.Funcs.WebBrowser
{
    /// <summary>
    /// 用于处理浏览器内容的类
    /// </summary>
    public abstract class BrowserProcess
    {

        /// <summary>
        /// This field is static, so it is shared by all processes and reassigned by each
        /// constructor to the logger of the type created last.
        /// </summary>
        protected static ILog log;


        protected cEXWB exBrowser;

        /// <summary>
        /// 任务名称
        /// </summary>
        public abstract string ProcessName { get; }

        /// <summary>
        /// 处理完成后自动停止
        /// </summary>
        public bool AutoClose { get; set; }

        protected bool IsStop { get; set; }

        /// <summary>
        /// 处理器使用的浏览器
        /// </summary>
        public cEXWB Browser
        {
            get
            {
                return exBrowser;
            }
            set
            {
                if (value == null)
                {
                    throw new ApplicationException("无效的浏览器");
                }

                // The old browser is unhooked before the new one is hooked, so a process never
                // listens to two browsers.
                DeteachBrowser();

                AttachBrowser(value);
            }
        }

        /// <summary>
        /// 开始处理浏览器内容
        /// </summary>
        protected abstract void OnDocumentComplete(DocumentCompleteEventArgs e);

        /// <summary>
        /// 处理器消息通知
        /// </summary>
        public event ProcessMessageHandle OnProcessMessage;

        protected void ProcessMessage(string message)
        {
            // The message is prefixed with ProcessName and logged before listeners see it.
            message = ProcessName + ":" + message;
            log.Debug(message);
            if (OnProcessMessage != null)
            {
                OnProcessMessage(this, message);
            }
        }

        protected BrowserProcess()
        {
            AutoClose = true;
            IsStop = false;

            log = LogManager.GetLogger(GetType());
        }

        /// <summary>
        /// 停止处理
        /// </summary>
        public void StopProcess()
        {
            // Also stops the browser's current navigation and sets IsStop for subclasses to check.
            DeteachBrowser();
            IsStop = true;
        }

        protected virtual void AttachBrowser(cEXWB browser)
        {
            exBrowser = browser;
            if (browser != null)
            {
                exBrowser.DocumentComplete += Browser_DocumentComplete;
            }
        }

        /// <summary>
        /// Returns the browser that was attached, or null, and always leaves exBrowser null.
        /// </summary>
        protected virtual cEXWB DeteachBrowser()
        {
            if (exBrowser != null)
            {
                //移除事件
                exBrowser.DocumentComplete -= Browser_DocumentComplete;
                exBrowser.Stop();
            }

            cEXWB curBrowser = exBrowser;
            exBrowser = null;

            return curBrowser;
        }

        private delegate void Browser_DocumentCompleteHandle(object sender, DocumentCompleteEventArgs e);

        protected void Browser_DocumentComplete(object sender, DocumentCompleteEventArgs e)
        {
            // OnPreDocumentComplete sees every completion event, before the filter below.
            OnPreDocumentComplete(e);

            // Only events whose browser object is the attached control's own WebbrowserObject
            // reach the subclass. This line reads Browser, so the process must still be attached
            // when the event arrives.
            if (e.browser != Browser.WebbrowserObject)
            {
                return;
            }

            OnDocumentComplete(e);

            // AutoClose is read after the subclass has run, so the subclass can set it inside
            // OnDocumentComplete to decide whether to keep listening.
            if (AutoClose)
            {
                StopProcess();
            }
        }

        protected virtual void OnPreDocumentComplete(DocumentCompleteEventArgs e)
        {

        }

        public delegate void ProcessMessageHandle(object sender, string message);
    }
}
