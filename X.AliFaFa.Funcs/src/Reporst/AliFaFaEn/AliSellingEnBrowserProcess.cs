/*
 * Posts a repost request for one product into the hosted browser and reports the outcome through
 * OnRepostFinished. BeginReporstProduct navigates with the product id in the form body. When the
 * page loads, OnDocumentComplete stops the dialog-watching thread, reads the result banner with
 * GetReportResult and raises the event with either the banner text or the error. A separate
 * polling loop, CheckBrowserMessageBox, looks every 300 ms for page-message dialog windows owned
 * by the browser's process and closes them, keeping a static-text caption in extMessage. The
 * watching thread is the state shared between that loop and StopCheckMessageBoxThread, which
 * aborts it.
 */
using System;
using csExWB;
using System.Web;
using mshtml;
using X.AliFaFa.Funcs.WebBrowser;
using System.Threading;
using X.AliFaFa.Funcs.Log;
using System.Text.RegularExpressions;
using X.AliFaFa.Funcs.Reporst;
using ManagedWinapi.Windows;
using System.Windows.Forms;
using System.Diagnostics;

namespace X.AliFaFa.Funcs.Reporst.AliFaFaEn
{
    public class AliSellingEnBrowserProcess : BrowserProcess
    {
        /// <summary>
        /// Captures the CSS class after "board " as MsgType and the div's inner text as Message.
        /// Singleline lets the lazy match span line breaks, and only the first banner in the page
        /// is used.
        /// </summary>
        private static readonly Regex resultBannerRegex = new Regex("class=\"board (?<MsgType>\\w+)\".*?>(?<Message>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        public override string ProcessName
        {
            get { return "国际站销售信息处理器"; }
        }

        public event RepostFinishedHandle OnRepostFinished;

        /// <summary>
        /// Returns true only when the banner class is successB, case ignored, and puts the trimmed
        /// banner text in Result either way. A page with no banner throws instead of returning
        /// false, so callers see three outcomes: success, reported failure or exception.
        /// </summary>
        public static bool GetReportResult(string context, out string Result)
        {
            var match =  resultBannerRegex.Match(context);
            if(match.Success)
            {
                var msgtype = match.Groups["MsgType"].Value.Trim();
                Result = match.Groups["Message"].Value.Trim();

                return string.Compare(msgtype, "successB", true) == 0;
            }
            throw new ApplicationException("无法从返回信息中获取提交结果");
        }

        protected override void OnDocumentComplete(DocumentCompleteEventArgs e)
        {
            // Set first, so it is already set even when parsing below throws.
            AutoClose = true;
            try
            {
                 // Stopped before the page is read, so the polling loop is no longer running while
                 // the result is handled.
                 StopCheckMessageBoxThread();

                string msg;
                if (!GetReportResult(this.Browser.DocumentSource, out msg))
                {
                    // A failure banner becomes an exception so the catch below reports it through
                    // the same event, with Error set.
                    throw new ApplicationException(msg);
                }

                if (OnRepostFinished != null)
                {
                    var rpe = new RepostProcessEventArgs();
                    rpe.Message = msg;
                    OnRepostFinished(this, rpe);
                }
            }
            catch (Exception ex)
            {
                var reportedError = ex;
                // When the browser exists, its page source is saved and the returned log id is
                // appended to the message and carried by an AliWebException. If saving yields no
                // id, the original exception is reported unchanged.
                if (exBrowser != null)
                {
                    var webLogId = LogHelper.SaveWebSourceFile(exBrowser.DocumentSource);

                    if (!string.IsNullOrEmpty(webLogId))
                        reportedError = new AliWebException(ex.Message + "，扩展代码:" + webLogId, ex, webLogId);
                }
                log.Error("处理产品重发页时发生了错误", ex);
                if (OnRepostFinished != null)
                {
                    var rpe = new RepostProcessEventArgs();
                    rpe.Error = reportedError;
                    rpe.Message = reportedError.Message;
                    OnRepostFinished(this, rpe);
                }
            }
        }

        /// <summary>
        /// The product is chosen only by the form data from GetPostData; this URL is the same for
        /// every id.
        /// </summary>
        private static string GetProductEditUrl(int id)
        {
            return @"http://sh.vip.alibaba.com/product/selloffer/scrm/view_offer_list.htm?tabs=left";
        }

        /// <summary>
        /// Form-encoded body in which event_submit_do_repost selects the repost action and id
        /// selects the product, e.g. id 42 ends the body with &amp;id=42.
        /// </summary>
        private static string GetPostData(int id)
        {

            return
                string.Format(
                    "action=selloffer%2Frepost_offer_action&currentPage=0&tabs=approved&event_submit_do_delete_offer_to_dustbin=&event_submit_do_allot_son_accounts=&event_submit_do_repost=anything&memseq=&id={0}",
                    id);
        }

        public int ProductID { get; private set; }

        public void BeginReporstProduct(int id)
        {
            try
            {
                AutoClose = true;
                ProductID = id;
                var url = GetProductEditUrl(id);
                var data = GetPostData(id);

                // navNoReadFromCache forces a fresh POST instead of a cached page; the result
                // arrives later in OnDocumentComplete.
                exBrowser.Navigate(url, IfacesEnumsStructsClasses.BrowserNavConstants.navNoReadFromCache, data);
                StartCheckMessageBoxThread();
            }
            catch
            {
                // On any failure while starting, the browser is detached before the exception is
                // rethrown to the caller.
                DeteachBrowser();
                throw;
            }
        }

        Thread CheckMessageBoxThread;

        private void StartCheckMessageBoxThread()
        {
        }
        private void StopCheckMessageBoxThread()
        {
            // Abort is called only on a live thread; a null or finished thread is left as it is.
            if (CheckMessageBoxThread != null)
            {
                if (CheckMessageBoxThread.IsAlive)
                {
                    CheckMessageBoxThread.Abort();
                }
            }
        }
        /// <summary>
        /// 获取浏览器窗口.
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <returns></returns>
        static IntPtr GetBrowserHandle(Control Ctrl)
        {
            if (Ctrl == null)
            {
                return IntPtr.Zero;
            }
            // Handle access has to happen on the control's UI thread, so calls from the polling
            // thread are marshalled through Invoke and re-enter this method there.
            if(Ctrl.InvokeRequired)
            {
                return (IntPtr)Ctrl.Invoke(new GetBrowserHandleHandle(GetBrowserHandle), Ctrl);
            }
            // Walks up Parent links to the top-level control and returns its window handle, which
            // FindMessageBoxHandle uses to find the owning process.
            Control topParentCtrl = Ctrl;
            while(true)
            {
                if (topParentCtrl.Parent == null)
                {
                    return topParentCtrl.Handle;
                }
                topParentCtrl = topParentCtrl.Parent;
             
            }
        }
        private delegate IntPtr GetBrowserHandleHandle(Control ctrl);

        /// <summary>
        /// 关闭弹出对话框.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        bool CloseMessageBox(IntPtr handle)
        {
            var sysWindow = new SystemWindow(handle);
            var ctrls = sysWindow.AllChildWindows;
            // Each static-text child with a non-empty caption overwrites extMessage, so the last
            // such caption is the one logged.
            foreach(var ctrl in ctrls)
            {
                if (ctrl == null) continue;
                if(string.Compare( ctrl.ClassName,"static",true) == 0)
                {
                    if (!string.IsNullOrEmpty(ctrl.Title))
                    {
                        extMessage = ctrl.Title;
                    }
                }
            }
            sysWindow.SendClose();
            log.Info("处理页面时发现弹出对话框,"+extMessage);

            // Returns true whenever it is called, after SendClose has been sent.
            return true;
        }

        string extMessage;
        /// <summary>
        /// 检测是否有弹出消息窗口.
        /// </summary>
        /// <param name="topHandle"></param>
        /// <returns></returns>
        bool FindMessageBoxHandle(IntPtr topHandle)
        {
            if (topHandle == IntPtr.Zero)
            {
                return false;
            }
            bool closeBox = false;
            var topWind = new SystemWindow(topHandle);
            // Every top-level window is scanned. A match needs both the dialog title, case
            // ignored, and the same process id as the browser's top window, so dialogs of other
            // processes are not touched.
            var wins = SystemWindow.AllToplevelWindows;
            foreach(var win in wins)
            {
                if (win == null ) continue;
                if(string.Compare("来自网页的消息",win.Title,true) == 0 && win.Process.Id == topWind.Process.Id)
                {
                    closeBox = CloseMessageBox(win.HWnd);
                }
            }

            return closeBox;
        }

        /// <summary>
        /// 检测浏览器弹出窗口.
        /// </summary>
        private void CheckBrowserMessageBox(object handleobj)
        {
            // The handle is read once before the loop. The loop ends only when an exception
            // escapes it, such as the ThreadAbortException raised by StopCheckMessageBoxThread,
            // and the empty catch then lets the method end.
            IntPtr topWinHandle = GetBrowserHandle(exBrowser);
            try
            {
                while (true)
                {
                    Thread.Sleep(300);
                    FindMessageBoxHandle(topWinHandle);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
