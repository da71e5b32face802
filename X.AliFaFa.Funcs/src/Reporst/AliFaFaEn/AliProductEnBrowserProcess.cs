/*
 * Drives one listing refresh through an embedded csExWB browser. BeginReporstProduct sets
 * isGetProductPage and navigates to the edit page, so the first OnDocumentComplete checks that the
 * page shows the expected product. That pass then injects a probe script next to the submit button
 * and starts CheckAndResportForm on a pool thread. That thread polls ReportForm, which marshals to
 * the browser's thread, until the probe answers, and then clicks submit. The click's navigation
 * raises OnDocumentComplete again with the flag cleared, and that pass parses the result banner;
 * outcomes are reported through OnRepostFinished.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Threading;
using X.AliFaFa.Funcs.WebBrowser;
using IfacesEnumsStructsClasses;
using X.AliFaFa.Funcs.Log;
using X.AliFaFa.Funcs.WebRequestBase;


namespace X.AliFaFa.Funcs.Reporst.AliFaFaEn
{
    public class AliProductEnBrowserProcess : global::X.AliFaFa.Funcs.WebBrowser.BrowserProcess
    {
        #region Fields

        /// <summary>
        /// Name of the script function that CheckAndResportForm injects and ReportForm calls; both
        /// must use the same name.
        /// </summary>
        private const string CheckPicUploadFuncName = "TestPicUploader";

        #endregion

        #region Fields

        /// <summary>
        /// Finds the first div whose class is "board" followed by a word, capturing that word as
        /// MsgType and the div's inner HTML as Message; lazy quantifiers with Singleline let the
        /// match span line breaks.
        /// </summary>
        private static readonly Regex MessageInfoRegex = new Regex(
            "<div.*?class=\"board (?<MsgType>\\w+)\".*?>(?<Message>.*?)</div>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// True from BeginReporstProduct until the next DocumentComplete; it tells
        /// OnDocumentComplete whether the loaded page is the edit form or the result page after
        /// submit.
        /// </summary>
        private bool isGetProductPage = false;

        #endregion

        #region Properties

        public override string ProcessName
        {
            get { return "国际站普通商品处理器"; }
        }

        public event RepostFinishedHandle OnRepostFinished;

        /// <summary>
        /// Set by BeginReporstProduct and compared with the page's productId input.
        /// </summary>
        public int ProductID { get; private set; }

        #endregion

        #region AliProductEnBrowserProcess Delegates

        private delegate bool ReportFormHandle();

        #endregion

        #region Method

        /// <summary>
        /// Returns the stripped text of the first div written exactly as class="board errora", or
        /// null when there is none; case is ignored, but any other attribute or spacing inside the
        /// tag stops the match.
        /// </summary>
        public string GetPageErrorMessage(string context)
        {
            Match match = Regex.Match(context, @"<div class=""board errora"">(?<ErrorMsg>.*?)</div>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (match.Success == false)
            {
                return null;
            }
            return WebRequestProcess.StripHTML(match.Groups["ErrorMsg"].Value);
        }

        #endregion

        #region Method

        /// <summary>
        /// Returns false while the injected probe still returns null or when any error occurs, and
        /// true only after the submit button was clicked. Called off the UI thread, it re-enters
        /// itself through Invoke, so the DOM is touched only on the browser's thread.
        /// </summary>
        private bool ReportForm()
        {
            if (this.exBrowser.InvokeRequired == true)
            {
                return (bool)this.exBrowser.Invoke(new ReportFormHandle(ReportForm));
            }
            try
            {
                // A null result from the probe counts as "page not initialized yet", so the caller
                // keeps polling.
                object probeResult = this.exBrowser.InvokeScript(CheckPicUploadFuncName, new object[] { });
                if (probeResult == null)
                {
                    log.Debug("载入没有完成");
                    return false;
                }
                IHTMLElement submitBtn = exBrowser.GetElementByID(false, "submitFormBtnA");
                if (submitBtn != null)
                {
                    submitBtn.click();
                    return true;
                }
                // Caught just below, logged and turned into false, so the caller keeps polling
                // until its timeout.
                throw new ApplicationException("没有找到重发按钮");
            }
            catch (Exception err)
            {
                log.Error("准备提交重发时发生了错误，" + err.Message, err);
                return false;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Injects the probe script on the browser's thread, then
        /// calls ReportForm every 50 ms until it returns true or 30 seconds have passed since
        /// begin. On a timeout or any exception it reports the error, sets AutoClose and detaches
        /// the browser.
        /// </summary>
        private void CheckAndResportForm(object param)
        {
            DateTime begin = DateTime.Now;
            try
            {
                log.Debug("准备嵌入核对脚本");
                string code = @"return picUploader;";
                // The probe returns the page's picUploader value, so ReportForm treats a non-null
                // result as proof that this object exists. As in ReportForm, the DOM is touched
                // only on the browser's thread.
                ThreadStart inject = delegate
                {
                    IHTMLElement submitBtn = exBrowser.GetElementByID(false, "submitFormBtnA");
                    CreateJavascriptCode(submitBtn, CheckPicUploadFuncName, code);
                };
                if (this.exBrowser.InvokeRequired == true)
                {
                    this.exBrowser.Invoke(inject);
                }
                else
                {
                    inject();
                }
                log.Debug("嵌入核对脚本完成");
                while (true)
                {
                    if (ReportForm() == true)
                    {
                        break;
                    }
                    else if ((DateTime.Now - begin).TotalSeconds > 30)
                    {
                        throw new ApplicationException("等待重发页面载入完成超时");
                    }
                    Thread.Sleep(50);
                }
            }
            catch (Exception err)
            {
                if (OnRepostFinished != null)
                {
                    string errMsg = "进行重发时发生了错误，" + err.Message;
                    var args = new RepostProcessEventArgs()
                    {
                        Error = err,
                        Message = errMsg,
                    };
                    OnRepostFinished(this, args);
                }
                AutoClose = true;
                DeteachBrowser();
            }
        }

        /// <summary>
        /// Throws unless the page has a productId input whose value equals ProductID as text; when
        /// the input is missing, any "board errora" message on the page is added to the exception
        /// text.
        /// </summary>
        protected void CheckProductEditPage()
        {
            mshtml.HTMLInputElement productIdEl
                = exBrowser.GetElementByID(false, "productId") as mshtml.HTMLInputElement;
            if (productIdEl == null)
            {
                string errMsg = this.GetPageErrorMessage(exBrowser.DocumentSource);
                if (string.IsNullOrEmpty(errMsg) == false)
                {
                    throw new ApplicationException("未能打开商品编辑页，" + errMsg);
                }
                throw new ApplicationException("未能打开商品编辑页");
            }
            if (string.Compare(productIdEl.value, this.ProductID.ToString()) != 0)
            {
                throw new ApplicationException("打开编辑商品编号" + productIdEl.value + "而不是" + this.ProductID);
            }
        }

        /// <summary>
        /// The first pass (isGetProductPage true) checks the edit page, clears the flag, hooks
        /// script-error logging and hands off to CheckAndResportForm, leaving AutoClose false.
        /// Later passes treat the page as the submit result: a successA banner is reported with its
        /// text, any other banner type throws with that text, and a page without a banner throws
        /// too.
        /// </summary>
        protected override void OnDocumentComplete(csExWB.DocumentCompleteEventArgs e)
        {
            {
                try
                {
                    AutoClose = false;
                    if (isGetProductPage == true)
                    {
                        log.Debug("开始分析页面：" + this.ProductID);
                        CheckProductEditPage();
                        // Cleared before the pool thread starts, so the navigation caused by the
                        // submit click is handled by the result branch below.
                        isGetProductPage = false;
                        this.exBrowser.ScriptError
                            += new csExWB.ScriptErrorEventHandler(exBrowser_ScriptError);
                        log.Debug("准备启动线程等待页面初始化：" + this.ProductID);
                        ThreadPool.QueueUserWorkItem(new WaitCallback(CheckAndResportForm));
                    }
                    else
                    {
                        AutoClose = true;
                        string message;
                        if (ParseReporstResourceMessage(exBrowser.DocumentSource, out message) == false)
                        {
                            throw new ApplicationException(message);
                        }
                        if (this.OnRepostFinished != null)
                        {
                            var args = new RepostProcessEventArgs()
                            {
                                Message = message,
                            };
                            OnRepostFinished(this, args);
                        }
                    }
                }
                catch (Exception err)
                {
                    log.Error("处理产品重发页时发生了错误", err);
                    Exception reportedError = err;

                    // On failure the current page source is saved through LogHelper; when a file
                    // name comes back, the reported error becomes an AliWebException carrying that
                    // name.
                    if (this.exBrowser != null)
                    {
                        string filename = LogHelper.SaveWebSourceFile(exBrowser.DocumentSource);
                        if (string.IsNullOrEmpty(filename) == false)
                        {
                            reportedError = new AliWebException(err.Message + "，扩展代码:" + filename, err, filename);
                        }
                    }

                    if (OnRepostFinished != null)
                    {
                        var args = new RepostProcessEventArgs()
                        {
                            Error = reportedError,
                            Message = reportedError.Message,
                        };
                        OnRepostFinished(this, args);
                    }
                    AutoClose = true;

                }
            }
        }

        /// <summary>
        /// Builds a deferred script block that defines a parameterless function named name with
        /// body s, inserts it right after element and returns the markup; with "TestPicUploader"
        /// and "return picUploader;" it defines TestPicUploader(){ return picUploader; }.
        /// </summary>
        protected static string CreateJavascriptCode(IHTMLElement element, string name, string s)
        {
            string code = @"<br><SCRIPT defer language=javascript type=text/JavaScript>
";
            code += @"function " + name + @"(){
";
            code += (s + @"
");
            code += @"}
";
            code += @"</SCRIPT>
<br>";
            element.insertAdjacentHTML("afterEnd", code);
            return code;
        }

        /// <summary>
        /// Returns true only when the first board div's class word is successA (case ignored) and
        /// false for any other word; message gets the stripped banner text. When no board div
        /// exists it throws.
        /// </summary>
        private static bool ParseReporstResourceMessage(string context, out string message)
        {
            //<div class="board successA">产品信息编辑成功！<a href="u445f.html">查看修改</a></div>
            Match match = MessageInfoRegex.Match(context);
            if (match.Success == true)
            {
                message = WebRequestBase.WebRequestProcess.StripHTML(match.Groups["Message"].Value);
                return (string.Compare(match.Groups["MsgType"].Value, "successA", true) == 0);
            }
            throw new ApplicationException("未找到提交结果");
        }

        #endregion

        #region Handlers

        private static void exBrowser_ScriptError(object sender, csExWB.ScriptErrorEventArgs e)
        {
            log.Error("运行脚本时发生错误，(" + e.errorCode + ") " + e.errorMessage);
        }

        #endregion

        #region Methods

        private static string GetProductEditUrl(int id)
        {
            return string.Format(@"http://sh.vip.alibaba.com/product/edit_product.htm?id={0}", id);
        }

        /// <summary>
        /// Prepares the state for OnDocumentComplete and starts a navigation that skips the cache;
        /// the outcome arrives later through OnRepostFinished, not from this method. If Navigate
        /// throws, the browser is detached and the exception is rethrown.
        /// </summary>
        public void BeginReporstProduct(int id)
        {
            try
            {
                AutoClose = false;
                // Must be set before Navigate, so the first DocumentComplete takes the edit-page
                // branch.
                isGetProductPage = true;
                this.ProductID = id;
                string editUrl = GetProductEditUrl(id);
                this.exBrowser.Navigate(editUrl,
                    IfacesEnumsStructsClasses.BrowserNavConstants.navNoReadFromCache
                    );
                return;
            }
            catch
            {
                this.DeteachBrowser();
                throw;
            }
        }
        #endregion

    }
}
