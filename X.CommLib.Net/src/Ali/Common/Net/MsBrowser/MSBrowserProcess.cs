/*
 * Drives a Windows Forms WebBrowser through one page at a time, with the waiting flag as the only
 * state kept between calls. Attach hooks DocumentCompleted. BeginProcess stores the tag and sets
 * waiting before any navigation starts. The completed handler clears waiting on the first matching
 * top-level completion, so later completions are ignored until the next BeginProcess. The static
 * helpers marshal onto the browser's thread with Invoke, because a Windows Forms control may only
 * be used on the thread that created it.
 */
using System;
using System.Windows.Forms;

namespace Ali.Common.Net.MsBrowser
{
    using WebBrowser = System.Windows.Forms.WebBrowser;

    /// <summary>
    /// 用 Windows Forms 的 WebBrowser 处理一个网页：BeginProcess 导航（可带 POST 数据），
    /// 顶层页面载入完成后在浏览器线程上引发一次 OnWebProcessFinished，带回开始时的 tag。
    /// url 为 null 时不导航，等待浏览器载入的下一个页面（例如点击提交按钮之后）。
    /// 浏览器由调用方在完成事件中用 DeteachBrowser 取回。
    /// </summary>
    public class MSBrowserProcess
    {
        /// <summary>
        /// The bound browser; it is null until Attach and again after DeteachBrowser, and
        /// BeginProcess refuses to run while it is null.
        /// </summary>
        private WebBrowser browser;

        /// <summary>
        /// Tag from the latest BeginProcess, returned unchanged in WebProcessEventArgs; a second
        /// BeginProcess before completion replaces it.
        /// </summary>
        private object tag;

        /// <summary>
        /// BeginProcess 之后、完成之前为 true
        /// </summary>
        private bool waiting;

        /// <summary>
        /// 页面处理完成
        /// </summary>
        public event WebProcessFinishedHandle OnWebProcessFinished;

        /// <summary>
        /// 绑定浏览器，原来绑定的浏览器先被解除
        /// </summary>
        public void Attach(WebBrowser webBrowser)
        {
            if (webBrowser == null)
            {
                throw new ArgumentNullException("webBrowser", "无效的浏览器");
            }
            // Detaching first unhooks the handler from any previously bound browser and clears
            // waiting, so the old browser's completions no longer reach this processor.
            DeteachBrowser();
            browser = webBrowser;
            browser.DocumentCompleted += Browser_DocumentCompleted;
        }

        /// <summary>
        /// 解除绑定，返回原来绑定的浏览器（没有时为 null）
        /// </summary>
        public WebBrowser DeteachBrowser()
        {
            WebBrowser current = browser;
            if (current != null)
            {
                current.DocumentCompleted -= Browser_DocumentCompleted;
            }
            browser = null;
            // Clearing waiting abandons a pending process without raising OnWebProcessFinished.
            waiting = false;
            return current;
        }

        /// <summary>
        /// 开始处理页面
        /// </summary>
        /// <param name="url">页面地址，为 null 时只等待浏览器载入的下一个页面</param>
        /// <param name="post">POST 数据，为 null 时使用 GET</param>
        /// <param name="tag">完成时带回的对象</param>
        public void BeginProcess(string url, byte[] post = null, object tag = null)
        {
            if (browser == null)
            {
                throw new ApplicationException("没有绑定浏览器");
            }
            this.tag = tag;
            waiting = true;
            // With a null url nothing is requested; the next top-level page the browser completes,
            // whatever caused it, finishes the process.
            if (url == null)
            {
                return;
            }
            // new Uri throws UriFormatException for a relative or malformed url; tag and waiting
            // have already been set by then.
            Uri uri = new Uri(url);
            Navigate(browser, uri, post);
        }

        private delegate void NavigateHandle(WebBrowser webBrowser, Uri uri, byte[] post);

        private static void Navigate(WebBrowser webBrowser, Uri uri, byte[] post)
        {
            // BeginProcess may run on a worker thread; Invoke re-enters Navigate on the browser's
            // thread, where InvokeRequired is false, and blocks until that call returns.
            if (webBrowser.InvokeRequired)
            {
                webBrowser.Invoke(new NavigateHandle(Navigate), webBrowser, uri, post);
                return;
            }
            if (post == null)
            {
                webBrowser.Navigate(uri);
            }
            else
            {
                // This overload sends post as the request body, which makes it a POST; the header
                // declares form-urlencoded data, so post must already hold URL-encoded fields, and
                // the empty frame name targets the browser itself.
                webBrowser.Navigate(uri, string.Empty, post, "Content-Type: application/x-www-form-urlencoded\r\n");
            }
        }

        private void Browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Besides the top-level check, the test below drops completions when nothing is
            // waiting and those from any browser other than the bound one.
            WebBrowser current = sender as WebBrowser;
            // 含框架的页面每个框架都会完成一次，只处理顶层页面
            if (!waiting || current == null || current != browser || e.Url != current.Url)
            {
                return;
            }
            // Cleared before raising the event, so a handler that calls BeginProcess again starts
            // a fresh wait that is not cleared afterwards.
            waiting = false;
            // Copying the delegate first avoids a null call if the last subscriber leaves between
            // the check and the call.
            WebProcessFinishedHandle handle = OnWebProcessFinished;
            if (handle != null)
            {
                // Error is left null; this path only reports completion.
                handle(this, new WebProcessEventArgs { Tag = tag });
            }
        }

        private delegate HtmlDocument GetDocumentHandle(WebBrowser webBrowser);

        /// <summary>
        /// 在浏览器线程上取得浏览器的文档
        /// </summary>
        public static HtmlDocument GetDocument(WebBrowser webBrowser)
        {
            if (webBrowser == null)
            {
                throw new ArgumentNullException("webBrowser", "无效的浏览器");
            }
            if (webBrowser.InvokeRequired)
            {
                // Invoke returns the marshalled result as object, hence the cast; the re-entered
                // call takes the direct branch on the browser's thread.
                return (HtmlDocument)webBrowser.Invoke(new GetDocumentHandle(GetDocument), webBrowser);
            }
            return webBrowser.Document;
        }

        private delegate string GetDocumentTextHandle(WebBrowser webBrowser);

        /// <summary>
        /// 在浏览器线程上取得浏览器当前页面的源码
        /// </summary>
        public static string GetDocumentText(WebBrowser webBrowser)
        {
            if (webBrowser == null)
            {
                throw new ArgumentNullException("webBrowser", "无效的浏览器");
            }
            if (webBrowser.InvokeRequired)
            {
                // Same marshalling as GetDocument, returning the page source text.
                return (string)webBrowser.Invoke(new GetDocumentTextHandle(GetDocumentText), webBrowser);
            }
            return webBrowser.DocumentText;
        }

        /// <summary>
        /// 剥离HtMl代码,获取文本
        /// </summary>
        public static string StripHTML(string strHtml)
        {
            // Delegates to WebProcess.StripHTML, so null gives an empty string.
            return WebProcess.StripHTML(strHtml);
        }
    }
}
