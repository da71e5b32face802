/*
 * Performs the product-listing refresh with the WinForms WebBrowser through MSBrowserProcess, as a
 * chain of callbacks. BeginReporstProduct opens the edit page, and
 * editProcess_OnWebProcessFinished checks it and queues CheckAnsPostProduct on the thread pool.
 * That method injects a probe script, polls until the page is ready and calls PostProduct, which
 * attaches a second MSBrowserProcess and clicks submit. posterProcess_OnWebProcessFinished then
 * parses the result banner. Every step writes into the single Args instance, and every failure
 * ends the chain by reporting Args through ReportPostResult.
 */
using System;
using Ali.Common.Net;
using Ali.Common.Net.MsBrowser;
using System.Windows.Forms;
using mshtml;
using System.Text.RegularExpressions;
using System.Threading;


namespace X.AliFaFa.Funcs.Reporst.MsBrowserEn
{
    using WebBrowser = System.Windows.Forms.WebBrowser;

    public class AliProductEnPoster
    {
        #region Fields

        /// <summary>
        /// InitCheckBrowserIsLoaded defines a function with this name and CheckBrowserIsLoaded
        /// calls it, so both must use the same name.
        /// </summary>
        private const string CheckPicUploadFuncName = "TestPicUploader";
        /// <summary>
        /// Captures the class word after "board" as MsgType and the first such div's inner HTML as
        /// Message; it is used both for edit-page errors and for the submit result.
        /// </summary>
        private static readonly Regex MessageInfoRegex = new Regex(
            "<div.*?class=\"board (?<MsgType>\\w+)\".*?>(?<Message>.*?)</div>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Filled in step by step across the callbacks and sent with every report; each
        /// BeginReporstProduct clears the error of the call before.
        /// </summary>
        private readonly RepostProcessEventArgs Args = new RepostProcessEventArgs();

        #endregion

        #region Events

        public event RepostFinishedHandle OnRepostFinished;

        #endregion

        #region Methods

        private static string GetProductEditUrl(int id)
        {
            return string.Format(@"http://sh.vip.alibaba.com/product/edit_product.htm?id={0}", id);
        }

        /// <summary>
        /// Failures while attaching or starting are reported through OnRepostFinished, after
        /// detaching the browser, instead of being thrown.
        /// </summary>
        public void BeginReporstProduct(int id)
        {
            var browserProcess = new MSBrowserProcess();
            try
            {
                WebBrowser exBrowser = AliFaFaManager.Manager.BrowserManager.MainBrowser() as WebBrowser;
                string url = GetProductEditUrl(id);
                browserProcess.Attach(exBrowser);
                // Subscribed before BeginProcess, so the handler is in place before loading
                // starts.
                browserProcess.OnWebProcessFinished += editProcess_OnWebProcessFinished;
                Args.BeginTime = DateTime.Now;
                Args.ID = id;
                Args.Error = null;
                browserProcess.BeginProcess(url, null, null);
            }
            catch (Exception err)
            {
                browserProcess.DeteachBrowser();
                Args.Error = err;
                Args.Message = "准备提交信息时发生错误，" + err.Message;
                ReportPostResult(Args);
            }
            
        }

        /// <summary>
        /// Does nothing when there are no subscribers; otherwise it stamps EndTime and raises the
        /// event on the calling thread, which may be a pool thread.
        /// </summary>
        private void ReportPostResult(RepostProcessEventArgs args)
        {
            if (OnRepostFinished == null)
            {
                return ;
            }
            args.EndTime = DateTime.Now;
            OnRepostFinished(this, args);
        }

        /// <summary>
        /// Throws unless the document has a productId element that is an input whose value equals
        /// Args.ID as text. When the element is missing, a non-empty board banner becomes the
        /// exception message; otherwise a generic message is used.
        /// </summary>
        private void ProductEditPageIsOpened(WebBrowser browser)
        {
            if (browser == null)
            {
                throw new ApplicationException("无效的浏览器对象");
            }
            else if (browser.Document == null)
            {
                throw new ApplicationException("浏览器页面未加载");
            }
            HtmlElement productIdEl = browser.Document.GetElementById("productId");
            if (productIdEl == null)
            {
                Match match = MessageInfoRegex.Match(browser.DocumentText);
                if (match.Success == true)
                {
                    string errMsg = WebProcess.StripHTML(match.Groups["Message"].Value).Trim();
                    if (string.IsNullOrEmpty(errMsg) == false)
                    {
                        throw new ApplicationException(errMsg);
                    }
                }
                throw new ApplicationException("未打开商品编辑页面");
            }
            IHTMLInputElement productIdInput = productIdEl.DomElement as IHTMLInputElement;
            if (productIdInput == null)
            {
                throw new ApplicationException("意料之外的商品ID类型");
            }
            if (string.Compare(productIdInput.value, Args.ID.ToString()) != 0)
            {
                throw new ApplicationException("错误的商品ID:" + productIdInput.value);
            }
        }
        /// <summary>
        /// Appends a deferred script block that defines function name(){ s } right after element
        /// and returns the markup; here it is only used to define a function that returns
        /// picUploader.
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
        /// Runs on the browser's thread through Invoke and returns false until the probe returns
        /// non-null. It then looks through the top document's frames for one whose URL contains
        /// edit_product.htm and returns true once that frame's body has any HTML. A matching frame
        /// with no body gives false at once, frames that throw are skipped, and when no frame
        /// matches the result is false.
        /// </summary>
        private static bool CheckBrowserIsLoaded(WebBrowser browser)
        {
            if (browser.InvokeRequired == true)
            {
                return (bool)browser.Invoke(new CheckBrowserIsLoadedHandle(CheckBrowserIsLoaded), browser);
            }
            HtmlDocument doc = MSBrowserProcess.GetDocument(browser);
            object probeResult = doc.InvokeScript(CheckPicUploadFuncName, new object[] { });
            if (probeResult == null)
            {
                return false;
            }
            IHTMLDocument2 brDoc2 = doc.DomDocument as IHTMLDocument2;
            if (brDoc2 == null)
            {
                throw new ApplicationException("无法获取浏览器文档对象");
            }
            for (int i = 0; i < brDoc2.frames.length; i++)
            {
                object objIdx = i;
                IHTMLWindow2 wnd = brDoc2.frames.item(ref objIdx) as IHTMLWindow2;
                try
                {
                    if (wnd == null)
                    {
                        continue;
                    }
                    if (wnd.document == null)
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(wnd.document.url) == true)
                    {
                        continue;
                    }
                    // IndexOf returns 0 when the name is at the very start, and that case is
                    // skipped too, so the name must appear after the first character.
                    if (wnd.document.url.IndexOf("edit_product.htm", StringComparison.OrdinalIgnoreCase) <= 0)
                    {
                        continue;
                    }
                    if (wnd.document.body == null)
                    {
                        return false;
                    }
                    if (string.IsNullOrEmpty(wnd.document.body.innerHTML) == false)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }
        /// <summary>
        /// Marshals to the browser's thread, then inserts the probe after the submit button; a
        /// missing button throws, and CheckAnsPostProduct reports that error.
        /// </summary>
        private static void InitCheckBrowserIsLoaded(WebBrowser browser)
        {
            if (browser.InvokeRequired == true)
            {
                browser.Invoke(new InitCheckBrowserIsLoadedHandle(InitCheckBrowserIsLoaded), browser);
                return;
            }
            HtmlDocument doc = MSBrowserProcess.GetDocument(browser);
            HtmlElement submitBtn = doc.GetElementById("submitFormBtnA");
            if (submitBtn == null)
            {
                throw new ApplicationException("没有找到提交按钮");
            }
            IHTMLElement submitElement = submitBtn.DomElement as IHTMLElement;
            CreateJavascriptCode(submitElement, CheckPicUploadFuncName, "return picUploader;");
        }

        /// <summary>
        /// Runs on the browser's thread. A new MSBrowserProcess is attached and started with no
        /// URL, and its finish handler is subscribed, all before the click, so the result of the
        /// submit navigation reaches posterProcess_OnWebProcessFinished.
        /// </summary>
        private void PostProduct(WebBrowser browser)
        {
            if (browser.InvokeRequired == true)
            {
                browser.Invoke(new PostProductHandle(PostProduct), browser);
                return;
            }
            HtmlDocument doc = MSBrowserProcess.GetDocument(browser);
            HtmlElement submitBtn = doc.GetElementById("submitFormBtnA");
            if (submitBtn == null)
            {
                throw new ApplicationException("没有找到提交按钮");
            }
            IHTMLElement submitElement = submitBtn.DomElement as IHTMLElement;
            var brProc = new MSBrowserProcess();
            brProc.Attach(browser);
            brProc.OnWebProcessFinished += new WebProcessFinishedHandle(posterProcess_OnWebProcessFinished);
            brProc.BeginProcess(null);
            submitElement.click();
        }
        #endregion

        #region AliProductEnPoster Delegates

        private delegate void CheckAnsPostProductHandle(object param);
        private delegate bool CheckBrowserIsLoadedHandle(WebBrowser browser);
        private delegate void InitCheckBrowserIsLoadedHandle(WebBrowser browser);

        private delegate void PostProductHandle(WebBrowser browser);

        #endregion

        /// <summary>
        /// Runs on a pool thread with the detached browser as param. Polls every 300 ms for up to
        /// 30 seconds, about 100 checks, before the timeout error. Any exception, including a
        /// missing submit button, is reported through Args.
        /// </summary>
        private void CheckAnsPostProduct(object param)
        {
            DateTime begin = System.DateTime.Now;
            try
            {
                WebBrowser exBrowser = param as WebBrowser;
                InitCheckBrowserIsLoaded(exBrowser);
                while (true)
                {
                    if (CheckBrowserIsLoaded(exBrowser) == true)
                    {
                        break;
                    }
                    else if ((DateTime.Now - begin).TotalSeconds > 30)
                    {
                        throw new ApplicationException("等待商品编辑页面初始化超时");
                    }
                    Thread.Sleep(300);
                }
                PostProduct(exBrowser);
            }
            catch (Exception err)
            {

                Args.Error = err;
                Args.Message = "重发商品编辑信息时发生错误，" + err.Message;
                ReportPostResult(Args);
            }
        }

        #region Handlers

        /// <summary>
        /// Returns true only for a successA banner (case ignored) and false for any other class
        /// word, with the stripped banner text in message; throws when no banner exists.
        /// </summary>
        private static bool ParseReporstResourceMessage(string context, out string message)
        {
            //<div class="board successA">产品信息编辑成功！<a href="u445f.html">查看修改</a></div>
            Match match = MessageInfoRegex.Match(context);
            if (match.Success == true)
            {
                message = MSBrowserProcess.StripHTML(match.Groups["Message"].Value);
                return (string.Compare(match.Groups["MsgType"].Value, "successA", true) == 0);
            }
            throw new ApplicationException("未找到提交结果");
        }

        /// <summary>
        /// A load error or a non-success banner becomes Args.Error with a prefixed message; on
        /// success only Message is set, to a fixed text. The browser is detached from the process
        /// before its document text is read.
        /// </summary>
        private void posterProcess_OnWebProcessFinished(object sender, WebProcessEventArgs e)
        {
            Args.EndTime = DateTime.Now;
            try
            {
                var browserProc = sender as MSBrowserProcess;
                var browser = browserProc.DeteachBrowser();
                if (e.Error != null)
                {
                    throw e.Error;
                }
                string message;
                if (ParseReporstResourceMessage(MSBrowserProcess.GetDocumentText(browser), out message) == false)
                {
                    throw new ApplicationException(message);
                }
                Args.Message = "成功";

            }
            catch (Exception err)
            {
                Args.Error = err;
                Args.Message = "重发商品信息时发生了一些错误，" + err.Message;
            }
            ReportPostResult(Args);
        }
        /// <summary>
        /// The browser is detached from this first process before the page check, and the same
        /// browser object is then passed to CheckAnsPostProduct, where PostProduct attaches a new
        /// process to it.
        /// </summary>
        private void editProcess_OnWebProcessFinished(object sender, WebProcessEventArgs e)
        {
            var browserProc = sender as MSBrowserProcess;
            try
            {
                var browser = browserProc.DeteachBrowser();
                if (e.Error != null)
                {
                    throw e.Error;
                }
                ProductEditPageIsOpened(browser);
                ThreadPool.QueueUserWorkItem(new WaitCallback(CheckAnsPostProduct), browser);
            }
            catch (Exception err)
            {
                Args.Error = err;
                Args.Message = "载入商品编辑页面时发生了一些错误，" + err.Message;
                ReportPostResult(Args);
            }
        }
        #endregion
    }
}
