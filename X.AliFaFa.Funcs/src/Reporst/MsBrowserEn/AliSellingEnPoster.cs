/*
 * Posts a resubmission request for one listing through the application's main embedded browser,
 * then reads the returned page to decide whether it succeeded. BeginReporstProduct records the
 * start and sends the form. The browser's finished event runs postProcess_OnWebProcessFinished,
 * which detaches the browser and passes the page text to GetReportResult. Every path, including a
 * failure while preparing the post, ends in ReportPostResult, which raises OnRepostFinished with
 * the one args object this poster reuses.
 */
using System;
using Ali.Common.Net;
using Ali.Common.Net.MsBrowser;
using System.Windows.Forms;

namespace X.AliFaFa.Funcs.Reporst.MsBrowserEn
{
    using WebBrowser = System.Windows.Forms.WebBrowser;
    public class AliSellingEnPoster
    {
        public event RepostFinishedHandle OnRepostFinished;
        /// <summary>
        /// One instance per poster: each call clears its error and overwrites its ID, times and
        /// message, so subscribers always see the latest attempt.
        /// </summary>
        readonly RepostProcessEventArgs Args = new RepostProcessEventArgs();

        // <div class="board successB">
        //     操作成功!
        // </div>
        static readonly System.Text.RegularExpressions.Regex resultBannerRegex = new System.Text.RegularExpressions.Regex(
            @"class=""board (?<MsgType>\w+)"".*?>(?<Message>.*?)</div>",
            System.Text.RegularExpressions.RegexOptions.IgnoreCase
            | System.Text.RegularExpressions.RegexOptions.Singleline);

        static string GetProductEditUrl(int id)
        {
            return "http://sh.vip.alibaba.com/product/selloffer/scrm/view_offer_list.htm?tabs=left";
        }

        /// <summary>
        /// The listing id reaches the site only through the id field of this form body.
        /// </summary>
        static string GetPostData(int id)
        {
            return string.Format("action=selloffer%2Frepost_offer_action&currentPage=0&tabs=approved&event_submit_do_delete_offer_to_dustbin=&event_submit_do_allot_son_accounts=&event_submit_do_repost=anything&memseq=&id={0}", id);
        }

        public void BeginReporstProduct(int id)
        {
            MSBrowserProcess postProcess = new MSBrowserProcess();
            try
            {
                string Url = GetProductEditUrl(id);
                string postData = GetPostData(id);
                Args.ID = id;
                Args.Error = null;
                Args.BeginTime = DateTime.Now;

                postProcess.Attach(AliFaFaManager.Manager.BrowserManager.MainBrowser() as WebBrowser);
                postProcess.OnWebProcessFinished += new WebProcessFinishedHandle(postProcess_OnWebProcessFinished);
                byte[] postBytes = WebProcess.BuildeDefaultPostData(postData);

                postProcess.BeginProcess(Url, postBytes, null);
            }
            catch (Exception e)
            {
                // Releases the browser here because the finished handler, which normally detaches
                // it, will not run.
                postProcess.DeteachBrowser();

                Args.Error = e;
                Args.Message = "准备提交信息时发生错误，" + e.Message;
                ReportPostResult(Args);
            }
        }

        /// <summary>
        /// Only the first board div counts. Returns true when its class is successB in any letter
        /// case, with the trimmed inner text in Result; another class returns false with its text,
        /// and a page with no board throws.
        /// </summary>
        public static bool GetReportResult(string context, out string Result)
        {
            //<div class="board successB">
            //操作成功!
            //</div>
            System.Text.RegularExpressions.Match match = resultBannerRegex.Match(context);
            if(match.Success)
            {
                string msgType = match.Groups["MsgType"].Value.Trim();
                Result = match.Groups["Message"].Value.Trim();
                return string.Compare(msgType, "successB", true) == 0;
            }
            throw new ApplicationException("无返回结果，可能是因为信息不存在");
        }

        void postProcess_OnWebProcessFinished(object sender, WebProcessEventArgs e)
        {
            Args.EndTime = DateTime.Now;
            try
            {
                MSBrowserProcess postProcess = sender as MSBrowserProcess;
                WebBrowser browser = postProcess.DeteachBrowser();
                // Rethrowing sends a transport error into the same catch as a failed result, so
                // both are reported the same way; the browser is already detached.
                if (e.Error != null)
                    throw e.Error;

                string Result;
                if (GetReportResult(MSBrowserProcess.GetDocumentText(browser), out Result) == false)
                    throw new ApplicationException(Result);
                Args.Message = Result;

            }
            catch (Exception excep)
            {
                Args.Error = excep;
                Args.Message = "重发信息时发生错误，" + excep.Message;
            }
            ReportPostResult(Args);
        }
        void ReportPostResult(RepostProcessEventArgs args)
        {
            if (OnRepostFinished == null)
                return;

            // Replaces the end time set by the finished handler, so the reported end is the moment
            // subscribers are told.
            args.EndTime = DateTime.Now;
            OnRepostFinished(this, args);
        }
    }
}
