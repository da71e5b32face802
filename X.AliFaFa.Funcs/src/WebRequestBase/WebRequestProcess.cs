/*
 * Sends HTTP GET and POST requests with a fixed set of browser-like headers, the account cookie
 * string and a referer. Requests run either synchronously through GetResponse or asynchronously
 * through BeginProcess, which reports completion with the OnWebRequestProcessFinished event.
 * GetWebRequest builds every request and records its URI in CurrentUri, so each request becomes
 * the default referer of the next one made on the same instance. Static helpers read a response as
 * text or bytes, using the system's default ANSI code page unless told otherwise. Other helpers
 * strip scripts, tags and common entities from HTML to leave plain text.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using System.Text.RegularExpressions;
using System.Net.Cache;
using log4net;

namespace X.AliFaFa.Funcs.WebRequestBase
{
    public class WebRequestProcess
    {
        private readonly ILog log;

        /// <summary>
        ///     生成类的对象
        /// </summary>
        public WebRequestProcess()
        {
            // The logger is named after the runtime type, so subclasses log under their own name.
            log = LogManager.GetLogger(GetType());
            AllowAutoRedirect = true;
        }

        /// <summary>
        ///     请求超时时间
        /// </summary>
        public Int32 Timeout { get; set; }

        /// <summary>
        ///     请求使用的帐户的缓存，cookie，head中将使用此属性和阿里巴巴的站点进行交互。
        /// </summary>
        public String CookieHeader { get; set; }

        /// <summary>
        ///     对请求浏览器进行伪装的参数,可以通过访问ip.qq.com这个站点确认请求服务器所处的环境
        /// </summary>
        public String UserAgent { get; set; }

        /// <summary>
        /// 默认配置UserAgent
        /// </summary>
        protected static String DefUserAgent
        {
            get
            {
                return
                    "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; Mozilla/4.0(Compatible Mozilla/4.0(Compatible-EmbeddedWB 14.59 http://bsalsa.com/ EmbeddedWB- 14.59  from: http://bsalsa.com/ ; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.0; CIBA )";
            }
        }

        /// <summary>
        /// 接受的数据类型
        /// </summary>
        protected static String DefAccept
        {
            get
            {
                return
                    "Accept: image/gif, image/jpeg, image/pjpeg, application/x-ms-application, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-ms-xbap, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*";
            }
        }

        /// <summary>
        ///     请求所用的引用参数
        /// </summary>
        public String Referer { get; set; }

        /// <summary>
        /// 当前Uri
        /// </summary>
        public Uri CurrentUri { get; private set; }

        /// <summary>
        /// 是否允许自动重定向
        /// </summary>
        public bool AllowAutoRedirect { get; set; }

        #region 事件

        /// <summary>
        ///     网页请求完成
        /// </summary>
        public event WebRequestProcessFinishedHandle OnWebRequestProcessFinished;

        #endregion 事件

        /// <summary>
        /// 获取UserAgent
        /// </summary>
        /// <returns></returns>
        protected String GetWebUserAgent()
        {
            // An empty UserAgent counts as unset, so the built-in string is used.
            if (!String.IsNullOrEmpty(UserAgent))
            {
                return UserAgent;
            }
            return DefUserAgent;
        }

        /// <summary>
        /// 获取Web响应包
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="postData">提交数据</param>
        /// <returns>响应包</returns>
        public virtual WebResponse GetResponse(String url, Byte[] postData)
        {
            // The Uri constructor throws on a malformed URL before any request is made. For POST
            // data the body is already sent inside GetWebRequest, and HttpWebRequest.GetResponse
            // throws a WebException for error statuses. The caller owns the returned response and
            // must close it.
            var uri = new Uri(url);
            HttpWebRequest httpRequest = GetWebRequest(uri, postData);
            return httpRequest.GetResponse();
        }

        /// <summary>
        /// 获取请求的文本
        /// </summary>
        /// <param name="response">Web请求响应包</param>
        /// <returns>请求文本信息</returns>
        protected static String GetPageContext(WebResponse response)
        {
            // Reads line by line and appends each line with AppendLine, so line breaks become
            // Environment.NewLine and the result always ends with one, e.g. "a\nb" gives
            // "a\r\nb\r\n".
            var sb = new StringBuilder(256);
            using (Stream stream = response.GetResponseStream())
            {
                using (var sr = new StreamReader(stream, Encoding.GetEncoding(0)))
                {
                    while (true)
                    {
                        String line = sr.ReadLine();
                        if (line == null)
                        {
                            break;
                        }
                        sb.AppendLine(line);
                    }
                    sr.Close();
                }
                stream.Close();
            }
            return sb.ToString();
        }

        /// <summary>
        ///     设置请求信息
        /// </summary>
        /// <param name="uri">请求URI</param>
        /// <param name="postData">请求数据,如果此数据为null那么,说明是发送Get请求</param>
        /// <returns>返回请求体</returns>
        protected HttpWebRequest GetWebRequest(Uri uri, Byte[] postData)
        {
            // WebRequest.Create returns a non-HTTP request for schemes such as file or ftp; those
            // are rejected here rather than configured.
            WebRequest request = WebRequest.Create(uri);
            var httpRequest = request as HttpWebRequest;
            if (httpRequest == null)
            {
                String msg = "无法生成网页分析器类型，生成类型为" + request.GetType();
                log.Error(msg);
                throw new ApplicationException(msg);
            }

            httpRequest.AllowAutoRedirect = AllowAutoRedirect;
            // Timeout 0, the default, keeps the request's own timeout.
            if (Timeout > 0)
            {
                httpRequest.Timeout = Timeout;
            }
            // Keep-alive is off, so every request opens its own connection.
            httpRequest.KeepAlive = false;
            httpRequest.UserAgent = GetWebUserAgent();
            httpRequest.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
            httpRequest.Headers.Add(HttpRequestHeader.AcceptLanguage, ("zh-cn"));
            httpRequest.Headers.Add("UA_CPU", ("x86"));
            // An explicit Referer wins; otherwise the URI of the previous request on this instance
            // is used; on the very first request with no Referer, none is sent.
            if (!String.IsNullOrEmpty(Referer))
            {
                httpRequest.Referer = Referer;
            }
            else
            {
                if (CurrentUri != null)
                {
                    httpRequest.Referer = CurrentUri.ToString();
                }
            }
            if (!String.IsNullOrEmpty(CookieHeader))
            {
                httpRequest.Headers.Add("Cookie", CookieHeader);
            }
            // A null body means GET; an empty array still produces a POST with Content-Length 0.
            if (postData == null)
            {
                httpRequest.Method = "GET";
            }
            else
            {
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = postData.Length;
                // Getting the request stream opens the connection, so for POST the request is
                // already on the wire when this method returns and its headers can no longer be
                // changed.
                using (Stream requestStream = httpRequest.GetRequestStream())
                {
                    requestStream.Write(postData, 0, postData.Length);
                    requestStream.Close();
                }
            }

            // CurrentUri is set only after the request is built and any body is sent, so a failure
            // above leaves the previous referer in place.
            CurrentUri = uri;
            return httpRequest;
        }

        /// <summary>
        ///     生成PostData
        /// </summary>
        /// <param name="data">前端页面获取到的数据,应该是由字符串经过URL转换之后的字符串</param>
        /// <param name="encoding">encoding</param>
        /// <returns></returns>
        public static Byte[] BuildePostData(String data, Encoding encoding)
        {
            return encoding.GetBytes(data);
        }

        /// <summary>
        ///     生成PostData
        /// </summary>
        /// <param name="data">前端页面获取到的数据,应该是由字符串经过URL转换之后的字符串</param>
        /// <returns></returns>
        public static Byte[] BuildeDefaultPostData(String data)
        {
            // Uses the system default ANSI code page, the same one GetPageContext and
            // GetResponseString decode with.
            return BuildePostData(data, Encoding.GetEncoding(0));
        }

        /// <summary>
        ///     开始进行处理
        /// </summary>
        /// <param name="url">请求URL</param>
        /// <param name="postData">post的数据体,如果此参数不为空,那么方法为POST否则将使用GET方法</param>
        /// <param name="tag">请求数据的TAG</param>
        public void BeginProcess(String url, Byte[] postData, Object tag)
        {
            // Unlike GetResponse, failures while receiving arrive through the event rather than as
            // exceptions, but a malformed URL or an error while sending POST data is thrown here,
            // synchronously.
            var uri = new Uri(url);
            HttpWebRequest webRequest = GetWebRequest(uri, postData);
            var item = new WebrequestProcessState
                {
                    WebRequest = webRequest,
                    Tag = tag,
                    Uri = uri,
                };
            // The callback may run on a thread-pool thread, so handlers that touch Windows Forms
            // controls must marshal back to the UI thread.
            webRequest.BeginGetResponse(RespCallback, item);
        }

        /// <summary>
        /// Reads the whole body as bytes, decodes it with the given encoding, then trims leading
        /// and trailing whitespace.
        /// </summary>
        public static String GetResponseString(WebResponse respones, Encoding encoding)
        {
            Byte[] body = GetResponseData(respones);
            String html = encoding.GetString(body);
            return html.Trim();
        }

        public static String GetResponseString(WebResponse respones)
        {
            return GetResponseString(respones, Encoding.GetEncoding(0));
        }

        /// <summary>
        /// Copies the body into memory in 512-byte chunks; MemoryStream.ToArray still works after
        /// the stream is closed. Only the response stream is closed here, not the response.
        /// </summary>
        public static Byte[] GetResponseData(WebResponse respones)
        {
            using (var stream = new MemoryStream())
            {
                using (Stream responseStream = respones.GetResponseStream())
                {
                    var buffer = new Byte[512];
                    while (true)
                    {
                        Int32 size = responseStream.Read(buffer, 0, 512);
                        if (size <= 0)
                        {
                            break;
                        }
                        stream.Write(buffer, 0, size);
                    }
                    responseStream.Close();
                }
                stream.Close();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 对HTTP响应包进行处理
        /// </summary>
        /// <param name="respones">HTTP响应包</param>
        protected virtual void ProcessResponse(WebResponse respones)
        {
        }

        /// <summary>
        /// 获取HTTP响应包的状态和信息
        /// </summary>
        /// <param name="response">HTTP响应包</param>
        /// <param name="code"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public static Boolean HttpWebResponseStatueCode(WebResponse response, out HttpStatusCode code, out String description)
        {
            // A non-HTTP response returns false with code OK and an empty description, so callers
            // that ignore the return value treat it as successful.
            var httpWebResponse = response as HttpWebResponse;
            if (httpWebResponse != null)
            {
                code = httpWebResponse.StatusCode;
                description = httpWebResponse.StatusDescription;
                return true;
            }
            code = HttpStatusCode.OK;
            description = String.Empty;
            return false;
        }

        /// <summary>
        /// 异步请求响应回调
        /// </summary>
        /// <param name="asynchronousResult"></param>
        private void RespCallback(IAsyncResult asynchronousResult)
        {
            // One args object serves both outcomes: it is filled step by step and raised either
            // after a response arrives or from the outer catch.
            var args = new WebrequestProcessEventArgs();
            try
            {
                var item = asynchronousResult.AsyncState as WebrequestProcessState;
                if (item == null)
                {
                    throw new ApplicationException("无法转换跟踪参数");
                }

                args.Uri = item.Uri;
                args.Tag = item.Tag;
                // The response is disposed when this block ends, so handlers must read
                // args.Response before returning and must not keep it.
                using (WebResponse respones = item.WebRequest.EndGetResponse(asynchronousResult))
                {
                    args.Response = respones;
                    try
                    {
                        HttpStatusCode code;
                        String description;
                        // EndGetResponse already throws for error statuses such as 404 or 500, so
                        // this branch sees other non-200 codes, e.g. 302 when AllowAutoRedirect is
                        // false; the response is still passed on with Error set.
                        if (HttpWebResponseStatueCode(respones, out code, out description)
                            && code != HttpStatusCode.OK)
                        {
                            args.Error = new Exception(code + ":" + description);
                        }

                        if (OnWebRequestProcessFinished != null)
                        {
                            OnWebRequestProcessFinished(this, args);
                        }
                    }
                    catch (Exception e)
                    {
                        // A handler exception is logged and swallowed here so that ProcessResponse
                        // still runs.
                        log.Error("分析服务器信息时发生了错误；" + e.Message, e);
                    }
                    // Runs after the handlers. An exception here reaches the outer catch, which only
                    // logs it, since the event was already raised for this request.
                    ProcessResponse(respones);
                    respones.Close();
                }
            }
            catch (Exception e)
            {
                // Transport failures, error statuses and a state object of the wrong type all end
                // here. Uri and Tag are filled only if the state cast succeeded. A set Response
                // means the handlers already ran, so the event is not raised twice.
                log.Debug("与服务器通讯时发生了错误；" + e.Message, e);
                args.Error = e;
                if (OnWebRequestProcessFinished != null && args.Response == null)
                {
                    OnWebRequestProcessFinished(this, args);
                }
            }
        }

        /// <summary>
        ///委托WebRequestProcessFinished事件Handle
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        public delegate void WebRequestProcessFinishedHandle(Object sender, WebrequestProcessEventArgs e);

        /// <summary>
        /// The pattern is lazy and single-line, so it removes each script block on its own and
        /// keeps the markup between two of them; e.g.
        /// "&lt;script&gt;a&lt;/script&gt;&lt;p&gt;x&lt;/p&gt;&lt;script&gt;b&lt;/script&gt;"
        /// becomes "&lt;p&gt;x&lt;/p&gt;".
        /// </summary>
        private static readonly Regex scriptRegex = new Regex("<script[\\s\\S]+?</script *>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public static String TrimJavaScript(String strHtml)
        {
            return scriptRegex.Replace(strHtml, "");
        }

        /// <summary>
        /// Removes scripts with the lazy pattern first, then strips the rest through StripHTML.
        /// </summary>
        public static String FormatHtmlCode(String strHtml)
        {
            String withoutScripts = TrimJavaScript(strHtml);
            return StripHTML(withoutScripts);
        }

        /// <summary>
        /// 剥离HtMl代码,获取文本
        /// </summary>
        /// <param name="strHtml">html代码</param>
        /// <returns>文本信息</returns>
        public static String StripHTML(String strHtml)
        {
            return Ali.Common.Net.WebProcess.StripHTML(strHtml);
        }
    }
}
