/*
 * 替身：代替 csExWB 的 cEXWB 控件（基于 IE 的浏览器控件）。
 * 这里没有 IE：Navigate 在后台线程用 HttpWebRequest 取页面（走默认代理，Mono 认 http_proxy），
 * 有 postData 时以表单方式 POST，Cookie 保存在控件自己的 CookieContainer 中，手工跟随跳转，
 * 取到页面后设置 DocumentSource、LocationUrl，并在控件的界面线程上引发 DocumentComplete
 * （句柄已创建时 BeginInvoke，否则直接在后台线程引发）。
 * 元素按 id 在页面源码中查找（见 HtmlElementStub）；没有脚本引擎，InvokeScript 只认
 * "function 名(){ return 变量; }" 这一种函数。只提供调用方用到的成员。
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using IfacesEnumsStructsClasses;

namespace csExWB
{
    /// <summary>
    /// 浏览器控件
    /// </summary>
    public class cEXWB : Control
    {
        private readonly CookieContainer cookies = new CookieContainer();

        /// <summary>
        /// 导航序号，Stop 或新的导航使旧导航的结果作废
        /// </summary>
        private int navigation;

        private HttpWebRequest currentRequest;

        private string html = string.Empty;

        private string location = string.Empty;

        /// <summary>
        /// 当前页面的编码，提交表单时用
        /// </summary>
        internal Encoding PageEncoding = Encoding.Default;

        /// <summary>
        /// In this stub a plain object stands in for IE's top-level browser object. It can be
        /// compared by reference with the browser in DocumentCompleteEventArgs, but unlike IE's
        /// object it has nothing to call.
        /// </summary>
        private readonly object webbrowserObject = new object();

        /// <summary>
        /// 页面载入完成
        /// </summary>
        public event DocumentCompleteEventHandler DocumentComplete;

        /// <summary>
        /// 页面脚本出错
        /// </summary>
        public event ScriptErrorEventHandler ScriptError;

        /// <summary>
        /// 顶层浏览器对象，DocumentCompleteEventArgs.browser 与之相同
        /// </summary>
        public object WebbrowserObject
        {
            get { return webbrowserObject; }
        }

        /// <summary>
        /// 当前页面源码（包括插入的内容）
        /// </summary>
        public string DocumentSource
        {
            get { return html; }
        }

        /// <summary>
        /// 当前页面地址
        /// </summary>
        public string LocationUrl
        {
            get { return location; }
        }

        /// <summary>
        /// 源码被插入内容时更新
        /// </summary>
        internal void SetSource(string source)
        {
            html = source;
        }

        public IHTMLDocument2 GetActiveDocument()
        {
            return new Document(this);
        }

        private class Document : IHTMLDocument2
        {
            private readonly cEXWB owner;

            public Document(cEXWB owner)
            {
                this.owner = owner;
            }

            public string cookie
            {
                get
                {
                    if (string.IsNullOrEmpty(owner.location))
                    {
                        return string.Empty;
                    }
                    return owner.cookies.GetCookieHeader(new Uri(owner.location));
                }
            }
        }

        /// <summary>
        /// 按 id 查找元素，找不到返回 null
        /// </summary>
        public IHTMLElement GetElementByID(bool allFrames, string id)
        {
            return HtmlElementStub.Find(this, id);
        }

        /// <summary>
        /// 停止当前导航，其结果不再引发 DocumentComplete
        /// </summary>
        public void Stop()
        {
            Interlocked.Increment(ref navigation);
            HttpWebRequest request = currentRequest;
            if (request != null)
            {
                request.Abort();
            }
        }

        /// <summary>
        /// flags is ignored in this stub, and every request sends Cache-Control: no-cache instead.
        /// In IE, navNoReadFromCache makes only the navigation it is passed to skip the local
        /// cache.
        /// </summary>
        public void Navigate(string url, BrowserNavConstants flags)
        {
            Navigate(url, flags, null);
        }

        /// <summary>
        /// 开始导航，postData 不为 null 时以表单方式 POST
        /// </summary>
        public void Navigate(string url, BrowserNavConstants flags, string postData)
        {
            int id = Interlocked.Increment(ref navigation);
            string referer = location;
            ThreadPool.QueueUserWorkItem(delegate { Load(id, url, postData, referer); });
        }

        private void Load(int id, string url, string postData, string referer)
        {
            Uri uri = new Uri(url);
            Encoding encoding = Encoding.Default;
            string source;
            try
            {
                byte[] data = postData == null ? null : Encoding.Default.GetBytes(postData);
                byte[] body;
                for (int hop = 0; ; hop++)
                {
                    string next;
                    string contentType;
                    int code = Request(uri, data, referer, out next, out contentType, out body);
                    if (code >= 300 && code < 400 && !string.IsNullOrEmpty(next) && hop < 20)
                    {
                        referer = uri.AbsoluteUri;
                        uri = new Uri(uri, next);
                        if (code != 307)
                        {
                            data = null;
                        }
                        continue;
                    }
                    encoding = GetEncoding(contentType, body);
                    break;
                }
                source = encoding.GetString(body);
            }
            catch (Exception err)
            {
                source = "<html><body>无法显示网页：" + WebUtility.HtmlEncode(err.Message) + "</body></html>";
            }
            if (id != navigation)
            {
                return;
            }
            html = source;
            location = uri.AbsoluteUri;
            PageEncoding = encoding;
            WinApis.AddVisited(location);
            RaiseDocumentComplete(id);
        }

        /// <summary>
        /// 发出一次请求，返回状态码；HTTP 错误页也作为页面返回
        /// </summary>
        private int Request(Uri uri, byte[] data, string referer, out string next, out string contentType, out byte[] body)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Proxy = WebRequest.DefaultWebProxy;
            request.AllowAutoRedirect = false;
            request.CookieContainer = cookies;
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1)";
            request.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
            if (!string.IsNullOrEmpty(referer))
            {
                request.Referer = referer;
            }
            currentRequest = request;
            if (data != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException err)
            {
                response = err.Response as HttpWebResponse;
                if (response == null)
                {
                    throw;
                }
            }
            using (response)
            using (Stream stream = response.GetResponseStream())
            using (var buffer = new MemoryStream())
            {
                next = response.Headers["Location"];
                contentType = response.ContentType;
                stream.CopyTo(buffer);
                body = buffer.ToArray();
                return (int)response.StatusCode;
            }
        }

        /// <summary>
        /// 页面编码：先看响应头的 charset，再看页面 meta 中的 charset，都没有用系统默认编码
        /// </summary>
        private static Encoding GetEncoding(string contentType, byte[] body)
        {
            Match m = Regex.Match(contentType ?? string.Empty, @"charset\s*=\s*[""']?([\w-]+)", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                string head = Encoding.ASCII.GetString(body, 0, Math.Min(body.Length, 2048));
                m = Regex.Match(head, @"<meta[^>]*charset\s*=\s*[""']?([\w-]+)", RegexOptions.IgnoreCase);
            }
            if (m.Success)
            {
                try
                {
                    return Encoding.GetEncoding(m.Groups[1].Value);
                }
                catch (ArgumentException)
                {
                }
            }
            return Encoding.Default;
        }

        private void RaiseDocumentComplete(int id)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(new Action<int>(RaiseDocumentComplete), id);
                return;
            }
            if (id != navigation)
            {
                return;
            }
            DocumentCompleteEventHandler handler = DocumentComplete;
            if (handler != null)
            {
                // This stub raises the event once per navigation, for the top page only. IE also
                // raises DocumentComplete for each frame, and only the top page's event carries
                // the top-level browser object.
                handler(this, new DocumentCompleteEventArgs(webbrowserObject));
            }
        }

        /// <summary>
        /// 调用页面中定义的函数。这里只认得 "function 名(){ return 变量; }"：
        /// 页面给该变量赋过值时返回所赋的值（文本），否则引发 ScriptError 并返回 null；
        /// 页面中没有该函数时返回 null。
        /// </summary>
        public object InvokeScript(string name, object[] args)
        {
            string source = html;
            Match func = Regex.Match(source,
                @"function\s+" + Regex.Escape(name) + @"\s*\(\s*\)\s*\{\s*return\s+(?<v>[\w.$]+)\s*;?\s*\}");
            if (!func.Success)
            {
                return null;
            }
            string variable = func.Groups["v"].Value;
            Match value = Regex.Match(source,
                @"(?<![\w.$])" + Regex.Escape(variable) + @"\s*=(?!=)\s*(?<val>[^;\r\n]*)");
            if (value.Success)
            {
                return value.Groups["val"].Value.Trim().Trim('"', '\'');
            }
            ScriptErrorEventHandler handler = ScriptError;
            if (handler != null)
            {
                handler(this, new ScriptErrorEventArgs(5009, "“" + variable + "”未定义"));
            }
            return null;
        }
    }
}
