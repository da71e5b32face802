/*
 * Base for fetching one list page: a subclass supplies the page URL, the page-total parser and the
 * item parser, and this class runs them in a fixed order once the page text arrives. BeginGet
 * records AliName and starts the request inherited from WebRequestHelper. The OnParseHtmlPage hook
 * reads the totals from the whole page, narrows the text with GetProductListContext, parses the
 * items and raises OnParseProductListPage once. Failures reach subscribers through OnError, except
 * a FileNotFoundException, which is retried on the same object after a short random pause.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Threading;
using X.AliFaFa.Data.AliProduct;

namespace X.AliFaFa.Funcs.AliProduct
{
    /// <summary>
    /// 抽象用于获取阿里商品信息的 WebRequest，使用 AliProductWebRequest 获取商品信息,
    /// </summary>
    public abstract class AliProductWebRequest : WebRequestHelper
    {
        /// <summary>
        /// 用于通知解析商品列表的事件定义
        /// </summary>
        public delegate void ParseProductListPageHandle(object sender, ParseProductListPageEventArgs e);

        #region 数据成员
        /// <summary>
        /// 文件没有找到错误计数,很古怪的错误
        /// </summary>
        protected int FileNotFoundErrCount = 0;
        /// <summary>
        /// Backing delegate for OnParseProductListPage. OnError and OnParseHtmlPage read it
        /// directly and skip building event arguments when it is null, so a page parsed with no
        /// subscriber is discarded.
        /// </summary>
        AliProductWebRequest.ParseProductListPageHandle m_OnParseProductListPage;
        #endregion

        #region 抽象方法
        /// <summary>
        /// 返回供货商的指定页，供货商产品列表
        /// </summary>
        /// <param name="aliName">供货商名</param>
        /// <param name="page">所请求的页</param>
        public abstract string GetProductListUrl(string aliName, int page);

        /// <summary>
        /// 解析商品列表页的总页数
        /// </summary>
        /// <param name="webContext">解析商品页html文档</param>
        /// <param name="pageCount">页数输出</param>
        /// <param name="productCount">商品总数</param>
        protected abstract void ParseProductPageCount(string webContext, out int pageCount, out int productCount);

        /// <summary>
        /// 解析商品列表页，通过堆栈返回值
        /// </summary>
        /// <param name="state">当前解析时状态</param>
        /// <param name="context">解析商品页context</param>
        /// <returns>解析出的商品信息</returns>
        protected abstract List<AliProductInfo> ParseProductInfo(WebRequestState state, string context);
        #endregion

        #region 实影属生
        /// <summary>
        /// 获当前取阿里国际站帐号
        /// </summary>
        public string AliName { get; protected set; }
        #endregion

        #region 工具函类
        /// <summary>
        /// 拼合基准url,与相关url
        /// </summary>
        /// <param name="baseUrl">基本url</param>
        /// <param name="relativelyUrl">相关 url</param>
        /// <returns>完整的url</returns>
        protected static string CombinUrl(string baseUrl, string relativelyUrl)
        {
            // Builds an absolute URL from a list-page address and a link found on it. Example:
            // host h, base path /productlist-2.html and link /product/1/x.html give h/ + \ + / +
            // /product/1/x.html; after normalising and collapsing slashes this becomes
            // h/product/1/x.html, and then the base scheme is prefixed.
            System.Uri baseUri = new Uri(baseUrl);
            if (relativelyUrl.StartsWith("http://", true, null) || relativelyUrl.StartsWith("https://", true, null))
                return relativelyUrl;
            string localPath = baseUri.Host + "/" + Path.GetDirectoryName(baseUri.LocalPath) + "/" + relativelyUrl;
            localPath = localPath.Replace('\\', '/');
            // Repeated slashes are collapsed before the scheme is added, because this loop would
            // also collapse the double slash after the scheme.
            while (localPath.IndexOf("//") != -1)
                localPath = localPath.Replace("//", "/");
            System.Uri completUri = new Uri(baseUri.Scheme + "://" + localPath);
            return completUri.AbsoluteUri;
        }
        #endregion

        #region 触发事件
        /// <summary>
        /// 解析出商品列表后,通知该事件.
        /// <para>e.ProductInfos得到商品信息.</para> 
        /// <para>输出e.PageCount 总页数e.ProductCount 商品总数</para> 
        /// </summary>
        public event AliProductWebRequest.ParseProductListPageHandle OnParseProductListPage
        {
            // Lock-free subscribe. The code reads the current delegate, builds the combined one
            // and stores it only if the field still holds what was read. If another thread changed
            // the field in between, the loop retries with the new value.
            add
            {
                AliProductWebRequest.ParseProductListPageHandle current, updated;
                do
                {
                    current = this.m_OnParseProductListPage;
                    updated = (AliProductWebRequest.ParseProductListPageHandle)System.Delegate.Combine(current, value);
                } while (current != System.Threading.Interlocked.CompareExchange<AliProductWebRequest.ParseProductListPageHandle>(ref this.m_OnParseProductListPage, updated, current));
            }
            remove
            {
                AliProductWebRequest.ParseProductListPageHandle current, updated;
                do
                {
                    current = this.m_OnParseProductListPage;
                    updated = (AliProductWebRequest.ParseProductListPageHandle)System.Delegate.Remove(current, value);
                } while (current != System.Threading.Interlocked.CompareExchange<AliProductWebRequest.ParseProductListPageHandle>(ref this.m_OnParseProductListPage, updated, current));
            }
        }
        #endregion

        #region 公有函数
        /// <summary>
        /// 用于指定帐号url，开始异步请求
        /// </summary>
        /// <param name="aliName">帐号</param>
        /// <param name="url">所请求的网址</param>
        /// <param name="tag">用户附件数据</param>
        public void BeginGet(string aliName, string url, object tag)
        {
            // AliName is stored even when the check below then throws. The retry in
            // OnParseHtmlPage passes it back in.
            AliName = aliName;
            if (String.IsNullOrEmpty(AliName))
                throw new ApplicationException("url中没有解析出帐号名");
            WebRequestState state = new WebRequestState();
            state.Url = url;
            state.Tag = tag;
            BeginRequest(state);
        }
        #endregion
        #region 其它需重载的函数
        /// <summary>
        /// 发生了错误
        /// </summary>
        /// <param name="state">当前发生错误时,State</param>
        /// <param name="error">错误</param>
        protected override void OnError(WebRequestState state, Exception error)
        {
            // Errors are dropped when nobody is subscribed. The state's Tag is copied onto the
            // failure args so a caller can match the failure to its request.
            var handler = this.m_OnParseProductListPage;
            if (handler == null)
                return;
            ParseProductListPageEventArgs e = new ParseProductListPageEventArgs();
            e.Success = false;
            e.Error = error;
            e.Message = "发生了错误:" + error.Message;
            e.Tag = state == null ? null : state.Tag;
            handler(this, e);
        }
        /// <summary>
        /// 请求完成，当前负责解析页内容
        /// </summary>
        /// <param name="state">请求状态</param>
        /// <param name="webContext">当前解析出的网页内容</param>
        protected override void OnParseHtmlPage(WebRequestState state, string webContext)
        {
            try
            {
                int pageCount, productCount;
                // The totals are parsed from the whole page before GetProductListContext narrows
                // the text, so a pager outside the narrowed part is still found.
                ParseProductPageCount(webContext, out pageCount, out productCount);
                string productListContext = GetProductListContext(webContext);
                List<AliProductInfo> aliProductInfoList = ParseProductInfo(state, productListContext);
                if (this.m_OnParseProductListPage != null)
                {
                    ParseProductListPageEventArgs eProdList = new ParseProductListPageEventArgs();
                    eProdList.Success = true;
                    eProdList.Message = "解析完成";
                    eProdList.PageCount = pageCount;
                    eProdList.ProductCount = productCount;
                    eProdList.ProductInfos = aliProductInfoList;
                    this.m_OnParseProductListPage(this, eProdList);
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                // Each FileNotFoundException retries the same URL after a pause of 1 to 4 seconds,
                // because Next(1, 5) excludes 5. The counter only grows on this object. After five
                // retries, the sixth such error is rethrown out of this hook instead of being
                // reported as an event.
                if (FileNotFoundErrCount >= 5)
                    throw; 
                // Seeding from a new Guid's hash gives unrelated seeds even when several instances
                // are created within the same clock tick.
                Random r = new Random(Guid.NewGuid().GetHashCode());
                int pauseSeconds = r.Next(1, 5);
                Thread.Sleep(pauseSeconds * 1000);
                FileNotFoundErrCount++;
                // The retry starts a fresh request on this same object, so the handlers already
                // subscribed receive the retried page's result.
                BeginGet(AliName, state.Url, state.Tag); 
            }
            catch (Exception e)
            {
                // Any other failure in parsing, or in a subscriber's handler called above, becomes
                // a failure event through OnError.
                OnError(state, e);
            }
        }
        /// <summary>
        /// 重载以从 webContext 中抽取出们需要的部分上下文，默认直接返回上下文
        /// </summary>
        /// <param name="webContext">解析商品页html文档</param>
        protected virtual string GetProductListContext(string webContext)
        {
            return webContext;
        }
        #endregion
    }
}
