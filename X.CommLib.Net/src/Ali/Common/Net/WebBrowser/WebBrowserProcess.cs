/*
 * Runs one page load on a csExWB browser and reports it once. AttachBrowser hooks
 * DocumentComplete, and BeginProcess stores the tag and starts a cache-bypassing navigation. The
 * handler unhooks itself on the first top-level completion, so a later BeginProcess is reported
 * only after AttachBrowser is called again. DeteachBrowser unhooks the handler and stops any
 * running navigation.
 */
using System;
using System.Text;
using csExWB;
using IfacesEnumsStructsClasses;

namespace Ali.Common.Net.WebBrowser
{
    /// <summary>
    /// 用 csExWB 浏览器处理一个网页：BeginProcess 导航（可带 POST 数据），顶层页面载入完成后
    /// 引发一次 OnWebProcessFinished，带回开始时的 tag，然后不再监听该浏览器的事件。
    /// Browser 在完成事件中仍可读取，直到 DeteachBrowser。
    /// </summary>
    public class WebBrowserProcess
    {
        private cEXWB exBrowser;

        private object tag;

        /// <summary>
        /// 处理器使用的浏览器
        /// </summary>
        public cEXWB Browser
        {
            get { return exBrowser; }
        }

        /// <summary>
        /// 页面处理完成
        /// </summary>
        public event WebProcessFinishedHandle OnWebProcessFinished;

        /// <summary>
        /// 绑定浏览器，原来绑定的浏览器先被解除
        /// </summary>
        public void AttachBrowser(cEXWB browser)
        {
            if (browser == null)
            {
                throw new ApplicationException("无效的浏览器");
            }
            // Detaching first stops the previous browser and removes its handler, so the old
            // browser can no longer complete this process.
            DeteachBrowser();
            exBrowser = browser;
            exBrowser.DocumentComplete += Browser_DocumentComplete;
        }

        /// <summary>
        /// 解除绑定并停止浏览器的导航，返回原来绑定的浏览器（没有时为 null）
        /// </summary>
        public cEXWB DeteachBrowser()
        {
            cEXWB current = exBrowser;
            if (current != null)
            {
                current.DocumentComplete -= Browser_DocumentComplete;
                // Stop halts any navigation still running before the browser is handed back.
                current.Stop();
            }
            exBrowser = null;
            return current;
        }

        /// <summary>
        /// 开始处理页面
        /// </summary>
        /// <param name="url">页面地址</param>
        /// <param name="post">POST 数据，为 null 时使用 GET</param>
        /// <param name="tag">完成时带回的对象</param>
        public void BeginProcess(string url, byte[] post, object tag)
        {
            if (exBrowser == null)
            {
                throw new ApplicationException("没有绑定浏览器");
            }
            this.tag = tag;
            if (post == null)
            {
                // navNoReadFromCache makes the browser fetch the page from the server rather than
                // from a cached copy.
                exBrowser.Navigate(url, BrowserNavConstants.navNoReadFromCache);
            }
            else
            {
                // post becomes a string through the system default ANSI code page, the same
                // encoding WebProcess.BuildeDefaultPostData uses, so bytes built there convert
                // back unchanged.
                exBrowser.Navigate(url, BrowserNavConstants.navNoReadFromCache, Encoding.GetEncoding(0).GetString(post));
            }
        }

        private void Browser_DocumentComplete(object sender, DocumentCompleteEventArgs e)
        {
            // Frames raise DocumentComplete with their own browser object, so comparing e.browser
            // with WebbrowserObject passes only the top-level document.
            cEXWB current = exBrowser;
            // 只处理顶层页面
            if (current == null || e.browser != current.WebbrowserObject)
            {
                return;
            }
            // 只完成一次：不再监听，但保留 Browser 供完成事件读取页面
            current.DocumentComplete -= Browser_DocumentComplete;
            // The handler stays unhooked even when nobody listens to OnWebProcessFinished.
            WebProcessFinishedHandle handle = OnWebProcessFinished;
            if (handle != null)
            {
                handle(this, new WebProcessEventArgs { Tag = tag });
            }
        }
    }
}
