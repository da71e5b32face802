/*
 * Wraps HttpWebRequest in helpers that fetch a page as text or bytes, carry cookies between calls
 * as a plain "name=value; name=value" string, and retry failed fetches. WebRequestCtrlSetting
 * holds the options, and GetWebRequest turns them into a configured request and sends any POST
 * body at once. GetResponse(setting) then runs the request and packs the outcome, errors included,
 * into a WebRequestCtrlEventArgs that owns the response. The URL-based GetResponse adds manual
 * following of 301 and 302 answers, and GetWebContent and GetWebContentBuffer wrap that in a retry
 * loop, decoding the body with a charset taken from the header, guessed from the bytes, or the
 * system default. An instance serves asynchronous requests reported through
 * OnWebRequestCtrlFinishedEvent, and static helpers send HEAD requests to test whether a remote
 * file exists.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using X.CommLib.Net.Miscellaneous;

//对WebRequest类进行二次封装，方便使用
namespace X.CommLib.Net.WebRequestHelper
{
    /// <summary>
    /// Only BeginGetResponse and its callback need an instance; every other member is static and
    /// keeps no state between calls, so cookies live solely in the strings that callers pass in and
    /// get back.
    /// </summary>
    public class WebRequestCtrl
    {
        /// <summary>
        /// 测试函数
        /// </summary>
        private static void Test()
        {
            // GetWebContent takes cookies by ref, so the variable must exist beforehand, and
            // afterwards it holds the cookies merged from the response.
            string cookies = string.Empty;
            var html = WebRequestCtrl.GetWebContent("http://www.sample-site.example/user/login.php", null, ref cookies);
        }
        /// <summary>
        /// 包含WebRequest设置选项的类
        /// </summary>
        public class WebRequestCtrlSetting
        {
            // 保存设置的WebAgent的变量
            private readonly string _webAgent;
            /// <summary>
            /// 请求地址
            /// </summary>
            /// <param name="uri">请求的URI</param>
            /// <param name="postData">Post数据，如果为null，则发送GET请求</param>
            /// <param name="autoCombinCookie">是否自动合并返回cookie</param>
            /// <param name="cookieHeader">Cookie头</param>
            /// <param name="timeOut">请求超时毫秒数，默认为100秒</param>
            /// <param name="keepAlive">是否保持连接</param>
            /// <param name="autoRedirect">是否自动跳转</param>
            /// <param name="webAgent">请求的WebAgent</param>
            /// <param name="acceptGZip">请求是否接收GZip压缩</param>
            /// <param name="refere">访问Refere</param>
            public WebRequestCtrlSetting(Uri uri, byte[] postData = null, bool autoCombinCookie = true,
                string cookieHeader = "", string refere = "", int timeOut = 100000, bool keepAlive = false,
                bool autoRedirect = false, string webAgent = null, bool acceptGZip = false)
            {
                // The raw agent is kept as given, null or empty included; WebAgent substitutes the
                // built-in IE string only when it is read.
                _webAgent = webAgent;
                Uri = uri;
                PostData = postData;
                AutoCombinCookie = autoCombinCookie;
                Cookies = cookieHeader;
                TimeOut = timeOut;
                KeepAlive = keepAlive;
                AutoRedirect = autoRedirect;
                AcceptGZip = acceptGZip;
                Refere = refere;
            }

            /// <summary>
            /// WebRequect头文件默认情况下的Accept内容
            /// 可以根据实际情况设置
            /// </summary>
            public string Accept
            {
                get
                {
                    var mediaTypes = new[] { "text/html", "application/xhtml+xml", "*/*" };
                    return string.Format(" {0}", string.Join(", ", mediaTypes));
                }
            }

            /// <summary>
            /// 发送请求的URI
            /// </summary>
            public Uri Uri { get; private set; }

            /// <summary>
            /// POST数据
            /// </summary>
            public byte[] PostData { get; private set; }

            /// <summary>
            /// 是否需要自动合并response中携带的cookie
            /// </summary>
            public bool AutoCombinCookie { get; private set; }

            /// <summary>
            /// Cookie头
            /// </summary>
            public string Cookies { get; private set; }

            /// <summary>
            /// 超时时间，单位毫秒
            /// </summary>
            public int TimeOut { get; private set; }

            /// <summary>
            /// 是否保持连接
            /// </summary>
            public bool KeepAlive { get; private set; }

            /// <summary>
            /// 自动跳转
            /// </summary>
            public bool AutoRedirect { get; set; }

            /// <summary>
            /// webAgent头
            /// </summary>
            public string WebAgent
            {
                get
                {
                    // Null and empty both fall back to the fixed IE 8 agent below, so an empty
                    // string cannot be used to send no agent.
                    if (!string.IsNullOrEmpty(_webAgent))
                    {
                        return _webAgent;
                    }
                    return " Mozilla/5.0 (compatible; MSIE 8.0; Windows NT 6.1)";
                }
            }

            /// <summary>
            /// 是否接受GZip压缩后的网页
            /// </summary>
            public bool AcceptGZip { get; private set; }
            
            /// <summary>
            /// 请求Refere
            /// </summary>
            public string Refere { get; private set; }
        }

        /// <summary>
        /// 一次请求经过HttpResponse处理之后的结果事件参数
        /// </summary>
        public class WebRequestCtrlEventArgs : EventArgs, IDisposable
        {
            /// <summary>
            /// 初始化事件参数
            /// </summary>
            /// <param name="success">请求是否成功</param>
            /// <param name="message">请求出错的信息，true则无信息</param>
            /// <param name="webRequest">所使用的 WebRequest</param>
            /// <param name="webResponse">请求返回的WebResponse</param>
            /// <param name="statusCode">HTTP请求返回状态</param>
            /// <param name="cookies">请求返回的Cookies</param>
            /// <param name="err">请求发生的异常信息</param>
            public WebRequestCtrlEventArgs(bool success, string message, WebRequest webRequest,
                WebResponse webResponse, HttpStatusCode statusCode, string cookies = "", Exception err = null)
            {
                Success = success;
                Message = message;
                WebRequest = webRequest;
                WebResponse = webResponse;
                StatusCode = statusCode;
                Cookies = cookies;
                Error = err;
            }
            /// <summary>
            /// 请求是否成功
            /// </summary>
            public bool Success { get; private set; }

            /// <summary>
            /// 请求出错的信息
            /// </summary>
            public string Message { get; private set; }

            /// <summary>
            /// 回到请求对象
            /// </summary>
            public WebRequest WebRequest { get; private set; }

            /// <summary>
            /// 对服务器返回信息的响应
            /// </summary>
            public WebResponse WebResponse { get; private set; }

            /// <summary>
            /// Http返回状态
            /// </summary>
            public HttpStatusCode StatusCode { get; private set; }

            /// <summary>
            /// 整个链接过程中的新增cookie
            /// </summary>
            public string Cookies { get; private set; }

            /// <summary>
            /// 请求发生的错误
            /// </summary>
            public Exception Error { get; private set; }

            /// <summary>
            /// Closes the wrapped response and its connection, so a caller must finish reading
            /// WebResponse before disposing; the args take ownership of the response they were
            /// given.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            public void Close()
            {
                Dispose();
            }

            /// <summary>
            /// isDisposing is not checked, so the finalizer also closes the response when Dispose
            /// was never called.
            /// </summary>
            private void Dispose(bool isDisposing)
            {
                if (WebResponse != null)
                {
                    WebResponse.Close();
                }
            }

            ~WebRequestCtrlEventArgs()
            {
                Dispose(false);
            }
            /// <summary>
            /// Replaces Cookies with the result of CookiesHelper.CombinCookies over the current
            /// value and newCookies; the redirect handling in GetResponse uses it to add the
            /// request container's cookies.
            /// </summary>
            public void UpdateCookies(string newCookies)
            {
                Cookies = CookiesHelper.CombinCookies(Cookies, newCookies);
            }
        }


        /// <summary>
        /// 异步请求状态保存类
        /// </summary>
        private class AsyncStateParam
        {
            /// <param name="requestCtrlSetting">原始的请求控制类参数</param>
            /// <param name="webRequest">请求控制类产生的WebRequest对象</param>
            public AsyncStateParam(WebRequestCtrlSetting requestCtrlSetting, WebRequest webRequest)
            {
                RequestCtrlSetting = requestCtrlSetting;
                WebRequest = webRequest;
            }

            /// <summary>
            /// An AsyncStateParam travels as the async state of BeginGetResponse, so RespCallback
            /// can end the same request and read its cookie options.
            /// </summary>
            public WebRequestCtrlSetting RequestCtrlSetting { get; private set; }

            public WebRequest WebRequest { get; private set; }
        }

        /// <summary>
        /// 获取网页内容时的可选参数信息
        /// </summary>
        public class GetWebContentParam
        {
            /// <summary>
            /// 默认的远程获取网页程序的请求参数信息
            /// </summary>
            public static GetWebContentParam Default
            {
                // Returns a new instance on each read, so a caller may change it without affecting
                // others; AutoRedirect is true and Refere is null, which GetWebRequest skips.
                get { return new GetWebContentParam { AutoRedirect = true }; }
            }

            /// <summary>
            /// 访问Refere
            /// </summary>
            public string Refere { get; set; }

            /// <summary>
            /// 是否自动跳转
            /// </summary>
            public bool AutoRedirect { get; set; }
        }

        #region 公共静态变量

        /// <summary>
        /// cookies is passed by ref so the retry loop hands the same variable to every attempt, and
        /// a successful attempt can write the merged cookies back through it.
        /// </summary>
        private delegate T GetWebContentHandler<out T>(string url, byte[] postData, ref string cookies, GetWebContentParam param);

        #endregion

        #region IE代理实现

        /// <summary>
        /// Fills the struct with the current user's Internet Explorer proxy settings; SetLastError
        /// keeps the failure code for Marshal.GetLastWin32Error in GetProxyDetails.
        /// </summary>
        [DllImport("winhttp.dll", SetLastError = true)]
        private static extern bool WinHttpGetIEProxyConfigForCurrentUser(ref WinhttpCurrentUserIeProxyConfig pProxyConfig);

        /// <summary>
        /// 保存Ie设置的结构体
        /// </summary>
        public struct WinhttpCurrentUserIeProxyConfig
        {
            /// <summary>
            /// The native call fills this struct by reference, so the field order and marshaling
            /// must stay as a BOOL followed by three wide-string pointers.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool AutoDetect;
#pragma warning disable 649
            [MarshalAs(UnmanagedType.LPWStr)]
            public string AutoConfigUrl;
#pragma warning restore 649
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Proxy;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ProxyBypass;
        }

        /// <summary>
        /// Runs for every request that GetWebRequest builds, so proxy changes apply to the next
        /// call; a failed read throws Win32Exception, which GetResponse(setting) reports in its
        /// result instead of throwing.
        /// </summary>
        private static WinhttpCurrentUserIeProxyConfig GetProxyDetails()
        {
            var proxyConfig = new WinhttpCurrentUserIeProxyConfig();
            bool retVal = WinHttpGetIEProxyConfigForCurrentUser(ref proxyConfig);
            if (!retVal)
            {
                // 获取失败，抛出异常
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            return proxyConfig;
        }

        /// <summary>
        /// Only a manual proxy string in the IE settings counts: when one is set, the system proxy
        /// is used, while auto-detect or a configuration script URL alone returns null, which makes
        /// the request connect directly.
        /// </summary>
        static IWebProxy GetIeWebProxy()
        {
            var proxyConfig = GetProxyDetails();
            // 如果IE设置了Proxy，则用IE的Proxy，否则就不用代理直接访问。
            if (!string.IsNullOrEmpty(proxyConfig.Proxy))
            {
                return WebRequest.GetSystemWebProxy();
            }
            else
            {
                return null;
            }
        }
        #endregion
        #region 处理网页请求工作的函数

        /// <summary>
        /// 从传入的，含有WebRequestCtrlSetting类型的参数中，创建HttpWebRequest对象
        /// </summary>
        /// <param name="setting">前述结构体</param>
        /// <returns>已经初始化好的HttpWebRequest对象</returns>
        public static HttpWebRequest GetWebRequest(WebRequestCtrlSetting setting)
        {
            // WebRequest.Create chooses the request type from the URI scheme; only http and https
            // give an HttpWebRequest, so any other scheme ends in the exception below.
            var request = WebRequest.Create(setting.Uri);
            var httpRequest = request as HttpWebRequest;
            if (httpRequest == null)
            {
                throw new ApplicationException("无法生成网页分析器类型，生成类型为" + request.GetType());
            }
            //对访问HttpWebRequest的进行初始化
            // 按静态方法传入的参数，进行设置

            // 使用IE的代理设置;
            httpRequest.Proxy = GetIeWebProxy();
            // An empty NetworkCredential is set on every request; no user name or password comes
            // from the settings.
            httpRequest.Credentials = new NetworkCredential();

            // 访问超时
            httpRequest.Timeout = setting.TimeOut;

            // 设置是否保持会话
            httpRequest.KeepAlive = setting.KeepAlive;

            // 设置模拟IE的浏览器类型，隐藏程序特征
            httpRequest.UserAgent = setting.WebAgent;

            // 设置内容类型
            httpRequest.Accept = setting.Accept;

            // 保留Cache-Control，防止和服务器数据不能同步
            httpRequest.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
            // 支持中文语言(GB2312)
            httpRequest.Headers.Add(HttpRequestHeader.AcceptLanguage, "zh-cn");

            // 请求referer）
            if (!string.IsNullOrEmpty(setting.Refere))
            {
                httpRequest.Referer = setting.Refere;
            }

            // 支持cookies：调用方的cookie也放进容器(本站点、路径"/")，自动跳转途中设置的cookie才会保留并带到下一跳
            httpRequest.CookieContainer = new CookieContainer();
            // Example: "a=1; b=x=y; flag" splits into "a=1", " b=x=y" and " flag". The first two
            // become cookies a=1 and b=x=y, split at the first '=' and trimmed. " flag", lacking
            // '=', is skipped, as is any part that starts with '=' (idx 0).
            if (!string.IsNullOrEmpty(setting.Cookies))
            {
                foreach (var part in setting.Cookies.Split(';'))
                {
                    var idx = part.IndexOf('=');
                    if (idx > 0)
                    {
                        // The Cookie constructor or CookieContainer.Add throws CookieException for
                        // a name or value they reject, such as a name containing a space, and that
                        // exception leaves GetWebRequest.
                        httpRequest.CookieContainer.Add(setting.Uri, new Cookie(part.Substring(0, idx).Trim(), part.Substring(idx + 1).Trim(), "/"));
                    }
                }
            }

            // 是否使用GZip压缩提高速度
            if (setting.AcceptGZip)
            {
                httpRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip, deflate");
            }

            // 设置请求允许最大跳转
            httpRequest.MaximumAutomaticRedirections = 5;

            // 是否允许自动跳转
            httpRequest.AllowAutoRedirect = setting.AutoRedirect;

            // A null PostData selects GET; an empty array still makes a POST, with a
            // Content-Length of 0.
            if (setting.PostData == null)
            {
                // 发送GET请求
                httpRequest.Method = "GET";
            }
            else
            {
                // 发送POST请求
                httpRequest.Method = "POST";

                // 发送POST数据
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength must be set before GetRequestStream is opened. Because the body is
                // written here, GetWebRequest already talks to the server for a POST and can throw
                // on network errors.
                httpRequest.ContentLength = setting.PostData.Length;
                using (Stream newStream = httpRequest.GetRequestStream())
                {
                    newStream.Write(setting.PostData, 0, setting.PostData.Length);
                    newStream.Close();
                }
            }
            return httpRequest;
        }

        /// <summary>
        /// 从处理结果中，获取HttpStatusCode和Description
        /// </summary>
        private static bool GetHttpWebResponseStatueCode(WebResponse response, out HttpStatusCode statusCode, out string description)
        {
            // For a non-HTTP response the status becomes Unused and the description empty; callers
            // ignore the bool and rely on these defaults.
            var httpResponse = response as HttpWebResponse;
            if (httpResponse != null)
            {
                statusCode = httpResponse.StatusCode;
                description = httpResponse.StatusDescription;
                return true;
            }
            statusCode = HttpStatusCode.Unused;
            description = string.Empty;
            return false;
        }

        /// <summary>
        /// 获取resphones的编码格式
        /// </summary>
        private static Encoding GetResphonesCharset(WebResponse respones)
        {
            if (respones != null)
            {
                //Get content type
                var parts = respones.ContentType.Split(';');
                // Example: "text/html; charset="utf-8"" splits into "text/html" and "
                // charset="utf-8"". The second part holds both '=' and "charset" in any case, so
                // the text after '=' is trimmed of spaces and quotes, giving utf-8.
                foreach (var part in parts)
                {
                    var equalsPos = part.IndexOf('=');
                    var charsetPos = part.IndexOf("charset", StringComparison.InvariantCultureIgnoreCase);
                    if (equalsPos != -1 && charsetPos != -1)
                    {
                        // The value may be quoted, as in charset="utf-8".
                        string charset = part.Substring(equalsPos + 1).Trim().Trim('"');
                        // Encoding.GetEncoding throws ArgumentException for a name it does not
                        // know, and that exception leaves GetResponseString.
                        return Encoding.GetEncoding(charset);
                    }
                }
            }
            // Null means there was no response or no charset parameter, which sends
            // GetResponseString on to guessing from the bytes.
            return null;
        }
        /// <summary>
        /// 将字符窜转换为指定编码格式的字节数组
        /// </summary>
        public static byte[] BuildPostDatas(string postData, Encoding encoding = null)
        {
            // Encoding.Default is the machine's ANSI code page on .NET Framework, so the same
            // string can give different bytes on differently configured systems; pass an encoding
            // to fix it.
            if (encoding == null)
            {
                encoding = Encoding.Default; //"gb2312"
            }
            return encoding.GetBytes(postData);
        }
        /// <summary>
        /// 从response中获取
        /// 返回的String
        /// 如果可能，使用文档指示的字符集进行编码。未指定文档指示的字符集的情况下，使用程序进行猜测
        /// </summary>
        public static string GetResponseString(WebResponse respones, Encoding encoding = null)
        {
            // The encoding is chosen in this order: the caller's argument, the header charset, a
            // guess from the body bytes, then Encoding.Default. Each later step runs only when the
            // earlier ones gave null.
            if (encoding == null)
            {
                //优先使用文档指示的字符集，因为文档字符集有可能不是以猜测模式进行的
                encoding = GetResphonesCharset(respones);
            }
            // The body is read even when the header already fixed the encoding, since decoding
            // needs it; a null response throws ArgumentNullException here.
            var resultBytes = GetResponseData(respones);
            if (encoding == null)
            {
                //通过猜测获取的字符集，结果可能会和预期不符
                encoding = GetBytesCharset(resultBytes);
            }
            if (encoding == null)
            {
                encoding = Encoding.Default; //"gb2312"
            }
            // Leading and trailing whitespace is removed from the decoded text.
            return encoding.GetString(resultBytes).Trim();
        }
        /// <summary>
        /// 猜测一段byte数组的字符集
        /// </summary>
        private static Encoding GetBytesCharset(byte[] bytes)
        {
            // Ude's detector reads the whole buffer. Charset stays null when it reaches no
            // verdict, and a name that .NET cannot map makes GetEncoding throw.
            using (var buffer = new MemoryStream(bytes, false))
            {
                var charsetDetector = new Ude.CharsetDetector();
                charsetDetector.Feed(buffer);
                charsetDetector.DataEnd();
                if (charsetDetector.Charset == null)
                {
                    return null;
                }
                return Encoding.GetEncoding(charsetDetector.Charset);
            }
        }
        /// <summary>
        /// 获取返回的byte[]
        /// 使用分次读取流的方式，解决读取结果时，由于连接中断而出错的问题。
        /// </summary>
        public static byte[] GetResponseData(WebResponse response)
        {
            //无效的response
            if (response == null)
            {
                throw new ArgumentNullException("response", "无效的的WebResponse返回值");
            }
            //使用分次读取信息流的方式，解决因连接失败而读取失败
            using (var dest = new MemoryStream())
            {
                using (var stream = response.GetResponseStream())
                {
                    // Reads in 1024-byte chunks until Read returns 0, so a body sent without
                    // Content-Length is still read to its end.
                    var buffer = new byte[1024];
                    for (;;)
                    {
                        var readCount = stream.Read(buffer, 0, 1024);
                        if (readCount <= 0)
                        {
                            break;
                        }
                        dest.Write(buffer, 0, readCount);
                    }
                    stream.Close();
                }
                var tempResult = dest.ToArray();
                dest.Close();
                //如果服务器提供了报文长度，按报文长度，截取可读流，可能出现服务器结束数据时，最后进行一个"\0"的附加工作
                //遵照报文长度进行截取
                var contentLength = response.ContentLength;
                // Example: a ContentLength of 100 with 101 bytes read returns the first 100 bytes.
                // A ContentLength of -1 (not sent), 0, or not less than the bytes read returns all
                // the bytes unchanged.
                if (contentLength > 0 && contentLength < tempResult.LongLength)
                {
                    var result = new byte[contentLength];
                    Array.Copy(tempResult, 0, result, 0, contentLength);
                    return result;
                }
                return tempResult;
            }
        }

        #endregion

        #region BeginGetResponse

        // 获取网页工作的状态
        public EventHandler<WebRequestCtrlEventArgs> OnWebRequestCtrlFinishedEvent;

        private void OnWebRequestCtrlFinished(WebRequestCtrlEventArgs e)
        {
            // Copying the delegate first means that a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            var onWebRequestCtrlFinishedEvent = OnWebRequestCtrlFinishedEvent;
            if (onWebRequestCtrlFinishedEvent == null)
            {
                return;
            }
            try
            {
                //使用invoke方式触发事件
                onWebRequestCtrlFinishedEvent(this, e);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Never throws: any exception while building, sending or reading the status is caught,
        /// leaving Success false, StatusCode Unused, a null WebResponse and the exception in Error.
        /// The caller must dispose the result to close a successful response.
        /// </summary>
        public static WebRequestCtrlEventArgs GetResponse(WebRequestCtrlSetting setting)
        {
            HttpWebRequest httpRequest = null;
            WebResponse webResponse = null;
            var statusCode = HttpStatusCode.Unused;
            Exception err = null;
            var description = "调用成功";
            var cookies = "";

            try
            {
                httpRequest = GetWebRequest(setting);
                // With AllowAutoRedirect off, a 301 or 302 comes back as a normal response, which
                // the URL overload follows by hand; 4xx and 5xx answers throw WebException into
                // the catch.
                webResponse = httpRequest.GetResponse();
                GetHttpWebResponseStatueCode(webResponse, out statusCode, out description);
                if (setting.AutoCombinCookie)
                {
                    // Cookies hold the caller's string combined by CookiesHelper with what this
                    // response set; with AutoCombinCookie off, they stay empty.
                    cookies = CookiesHelper.CombinCookies(webResponse, setting.Cookies);
                }
            }
            catch (Exception err0)
            {
                err = err0;
                // A 4xx or 5xx answer comes with its response, which is closed here to release the
                // connection; its status and headers stay readable.
                (err0 as WebException)?.Response?.Close();
            }
            return new WebRequestCtrlEventArgs(err == null, description, httpRequest, webResponse, statusCode, cookies, err);
        }

        /// <summary>
        /// 获取网页信息
        /// </summary>
        [Obsolete("请使用GetWebContent，因为本函数名中带有错别字")]
        public static string GetWebContexts(string url, byte[] postData, ref string cookies, int maxErr = 3)
        {
            return GetWebContent(url, postData, ref cookies, maxErr);
        }
        /// <summary>
        /// 获取网页流的二进制
        /// </summary>
        public static byte[] GetWebContentBuffer(string url, byte[] postData, ref string cookies, int maxErr = 3, GetWebContentParam param = null)
        {
            // Takes the same retry path as GetWebContent, but returns the raw body bytes without
            // any decoding.
            return GetWebContent(GetWebContentBufferCore, url, postData, ref cookies, param, maxErr);
        }
        /// <summary>
        /// 获取网页内容
        /// </summary>
        /// <param name="param"><see cref="GetWebContentParam"/></param>
        public static string GetWebContent(string url, byte[] postData, ref string cookies, int maxErr = 3, GetWebContentParam param = null)
        {
            return GetWebContent(GetWebContentCore, url, postData, ref cookies, param, maxErr);
        }

        private static byte[] GetWebContentBufferCore(string url, byte[] postData, ref string cookies,
            GetWebContentParam param)
        {
            // A null cookie string becomes empty, and a null param becomes the Default, which
            // follows redirects automatically.
            cookies = cookies ?? string.Empty;
            param = param ?? GetWebContentParam.Default;
            // GetResponse here does not throw for HTTP errors; failures come back in result, and they
            // are rethrown so the retry loop sees them.
            using (var result = GetResponse(url, postData, true, cookies, param.Refere, param.AutoRedirect))
            {
                if (!result.Success)
                {
                    // Rethrown so that the retry loop in GetWebContent counts this attempt as
                    // failed.
                    throw result.Error;
                }
                // cookies changes only on success, so a failed attempt leaves the caller's value
                // for the next retry. The body is read before the using block disposes result and
                // closes the response.
                cookies = result.Cookies;
                return GetResponseData(result.WebResponse);
            }
        }

        private static string GetWebContentCore(string url, byte[] postData, ref string cookies, GetWebContentParam param)
        {
            cookies = cookies ?? string.Empty;
            param = param ?? GetWebContentParam.Default;
            // Same steps as GetWebContentBufferCore, except that GetResponseString decodes the
            // body to a string.
            using (var result = GetResponse(url, postData, true, cookies, param.Refere, param.AutoRedirect))
            {
                if (!result.Success)
                {
                    throw result.Error;
                }
                cookies = result.Cookies;
                return GetResponseString(result.WebResponse);
            }
        }

        /// <summary>
        /// 提交一次HTTP请求
        /// </summary>
        /// <param name="url">URL地址</param>
        /// <param name="postData">POST数据，如果为null则为GET数据直接</param>
        /// <param name="autoCombinCookie">是否自动合并cookie</param>
        /// <param name="cookies">cookie信息</param>
        /// <param name="refere">设置Refere</param>
        /// <param name="autoRedirect">是否跳转</param>
        /// <returns>HTTP响应事件</returns>
        public static WebRequestCtrlEventArgs GetResponse(string url, byte[] postData, 
            bool autoCombinCookie = true, string cookies = "", string refere = "", bool autoRedirect = true)
        {
            return GetResponse(url, postData, autoCombinCookie, cookies, refere, autoRedirect, 0);
        }

        private static WebRequestCtrlEventArgs GetResponse(string url, byte[] postData,
            bool autoCombinCookie,  string cookies, string refere, bool autoRedirect, int hop)
        {
            // hop counts the requests already made along redirects: the first request is hop 0 and
            // each manual follow adds one. At most five redirects are followed, and a sixth throws
            // before any request is sent.
            if (hop >= 6)
            {
                throw new ApplicationException("尝试自动重定向的次数太多");
            }
            var uri = new Uri(url);
            var setting = new WebRequestCtrlSetting(uri, postData, autoCombinCookie, cookies, refere,
                autoRedirect: autoRedirect);
            var result = GetResponse(setting);
            //如果不是要求自动跳转，并且是跳转指定位置，则使用手工跳转
            if (autoRedirect || result.StatusCode != HttpStatusCode.Found &&
                result.StatusCode != HttpStatusCode.MovedPermanently)
            {
                // The request's container holds the caller's cookies and any set along automatic
                // redirects; combining them with result.Cookies keeps those in the returned cookie
                // string.
                var mergedCookies = CookiesHelper.CombinCookies(result.WebRequest, result.Cookies);
                result.UpdateCookies(mergedCookies);
                return result;
            }
            Uri redirectUri;
            string redirectCookies;
            // Disposing result closes the redirect response and frees its connection before the
            // next request starts.
            using (result)
            {
                //获取返回的URL
                var location = result.WebResponse.Headers["Location"];
                if (string.IsNullOrEmpty(location))
                {
                    throw new FormatException("服务器设置了跳转，但是没有设置跳转地址");
                }
                // Url.GetRedirectUri builds the target from the current URI and the Location
                // value. The cookies for the next hop combine the caller's string with those
                // returned now.
                redirectUri = Url.GetRedirectUri(uri, location);
                redirectCookies = CookiesHelper.CombinCookies(cookies, result.Cookies);
            }
            // The follow-up request is a GET, as a 301 or 302 after a POST asks, sends the previous
            // URL as referer, forces cookie merging and turns auto-redirect off, so every later
            // hop is also followed by hand here.
            return GetResponse(redirectUri.AbsoluteUri, null, true, redirectCookies, url, false, hop + 1);
        }

        // 异步请求
        public void BeginGetResponse(WebRequestCtrlSetting requestSetting)
        {
            // GetWebRequest runs synchronously on the calling thread, including the proxy lookup
            // and, for a POST, sending the body; only the wait for the response is asynchronous.
            var webRequest = GetWebRequest(requestSetting);
            // RespCallback runs when the response arrives, on a thread pool thread, so event
            // handlers must not assume they run on the caller's thread.
            webRequest.BeginGetResponse(RespCallback, new AsyncStateParam(requestSetting, webRequest));
        }
        /// <summary>
        /// 获取异步访问的网页内容
        /// </summary>
        public void BeginGetResponse(string url, byte[] postData, bool autoCombinCookie = false, string cookies = "")
        {
            // These settings take the constructor defaults, so automatic redirects are off here
            // and a 301 or 302 reaches the handler unfollowed; cookie merging is off unless
            // requested.
            var setting = new WebRequestCtrlSetting(new Uri(url), postData, autoCombinCookie, cookies);
            BeginGetResponse(setting);
        }
        private void RespCallback(IAsyncResult asynchronousResult)
        {
            var state = (AsyncStateParam)asynchronousResult.AsyncState;
            // Set before the success event, so that a subscriber's exception is not reported to it
            // again as a failed request, nor left to end the process on the pool thread.
            var succeeded = false;
            try
            {
                // EndGetResponse throws WebException for 4xx, 5xx and network failures, which the
                // catch below turns into a failure event.
                using (var response = state.WebRequest.EndGetResponse(asynchronousResult))
                {
                    HttpStatusCode code;
                    string descr;
                    GetHttpWebResponseStatueCode(response, out code, out descr);
                    var cookies = string.Empty;
                    if (state.RequestCtrlSetting.AutoCombinCookie)
                    {
                        cookies = CookiesHelper.CombinCookies(response, state.RequestCtrlSetting.Cookies);
                    }
                    succeeded = true;
                    // The response is closed right after the handlers return, so a handler must
                    // read WebResponse before returning and must not keep it for later.
                    OnWebRequestCtrlFinished(new WebRequestCtrlEventArgs(true, descr, state.WebRequest, response, code, cookies));
                    response.Close();
                }
            }
            catch (Exception exception)
            {
                // An exception at this point came from a success handler; it is dropped rather
                // than reported as a failed request.
                if (succeeded)
                {
                    return;
                }
                // The failure event carries a null response, status Unused, empty cookies and the
                // exception in Error.
                OnWebRequestCtrlFinished(new WebRequestCtrlEventArgs(false,
                        "处理从服务器返回信息发生错误", state.WebRequest, null, HttpStatusCode.Unused,
                        string.Empty, exception));
            }
        }

        #endregion

        #region 自动增加错误重试功能

        /// <summary>
        /// 带自动增加错误重试功能的网页内容获取函数
        /// </summary>
        /// <param name="postData">设置为null则发送GET</param>
        /// <param name="cookies">访问需要的cookie，不需要cookie则填入string.Empty</param>
        /// <param name="maxErr">最大失败接收数量</param>
        private static T GetWebContent<T>(GetWebContentHandler<T> func, string url, byte[] postData, 
            ref string cookies, GetWebContentParam param, int maxErr = 3)
        {
            // maxErr is clamped to 0..7 and counts attempts. With 3, the call is tried, fails,
            // waits 300 ms, is tried again, fails, waits, and is tried a third time; the third
            // failure is rethrown. Values 0 and 1 both mean a single attempt.
            if (maxErr < 0)
            {
                maxErr = 0;
            }
            if (maxErr > 7)
            {
                maxErr = 7;
            }
            int failures = 0;
            while (true)
            {
                try
                {
                    // Every exception counts as a failure, including the too-many-redirects error
                    // and the FormatException for a redirect without Location, so those are
                    // retried as well.
                    return func(url, postData, ref cookies, param);
                }
                catch
                {
                    failures++;
                    if (failures >= maxErr)
                    {
                        // throw; keeps the original exception and its stack trace for the caller.
                        throw;
                    }
                }
                // The pause happens only after a failure that still leaves attempts; a success
                // returns from inside the try.
                System.Threading.Thread.Sleep(300);
            }
        }
        #endregion

        #region 附加到URL时的参数函数

        /// <summary>
        /// 将querystring转为url可用的查询字符输
        /// </summary>
        public static string JoinQueryString(NameValueCollection collection, Encoding encoding = null)
        {
            // Both query-string helpers only forward to Url and add no behavior of their own.
            return Url.JoinQueryString(collection, encoding);
        }

        /// <summary>
        /// 从URl中，分析出QueryString
        /// </summary>
        public static NameValueCollection ParseQueryString(string url = "", Encoding encoding = null)
        {
            return Url.ParseQueryString(url, encoding);
        }
        #endregion

        #region 判断某个文件是否存在

        private static void TestFieIsExist()
        {
            // Four variants of one download path that differ in port and file name.
            // DetectFileExist throws for anything other than success or a 404, so one of these can
            // end the loop early.
            var urls = new[]
            {
                "http://203.0.113.10:280/Download/Client_4.4.78.14.zip1",
                "http://203.0.113.10:280/Download/Client_4.4.78.14.zip",
                "http://203.0.113.10/Download/Client_4.4.78.14.zip",
                "http://203.0.113.10/Download/Client_4.4.78.141.zip",
            };
            foreach (var url in urls)
            {
                DetectFileExist(url);
            }
        }
        #endregion

        #region 允许获取异常文件是否存在

        public static void DetectFile(string url, ICredentials credentials = null)
        {
            var request = WebRequest.Create(url);
            // HEAD asks for headers only, so no body is transferred; any failure, including a 404,
            // throws out of GetResponse.
            request.Method = "HEAD";// GET、HEAD
            //如果需要用户名密码
            if (credentials != null)
            {
                request.Credentials = credentials;
            }
            using (var response = request.GetResponse())
            {
                response.Close();
            }
        }

        /// <summary>
        /// Returns true on a successful HEAD and false only for an HTTP 404. Other WebExceptions
        /// are rethrown, and exceptions of other types, such as a malformed URL from
        /// WebRequest.Create, pass through.
        /// </summary>
        public static bool DetectFileExist(string url, ICredentials credentials = null)
        {
            try
            {
                DetectFile(url, credentials);
                return true;
            }
            catch (WebException ex)
            {
                if (IsFileNotFoundException(ex))
                {
                    return false;
                }
                throw;
            }
        }

        static bool IsFileNotFoundException(WebException error)
        {
            //如果不是协议错误
            if (error.Status != WebExceptionStatus.ProtocolError)
            {
                return false;
            }
            //如果响应是空
            var response = error.Response as HttpWebResponse;
            if (response == null)
            {
                return false;
            }
            // Example: a 403 or 500 answer returns false here, so DetectFileExist rethrows instead
            // of reporting the file as absent.
            return response.StatusCode == HttpStatusCode.NotFound;
        }

        #endregion
    }
}
