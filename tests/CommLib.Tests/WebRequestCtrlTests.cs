/*
 * Tests WebRequestCtrl's fetching, redirect, charset, cookie and retry handling against an
 * HttpListener on a local port. The constructor finds a free port by briefly binding a TcpListener
 * to port 0. It then starts a background thread that answers each path with a fixed response.
 * Dispose closes the listener, which makes GetContext throw and ends that thread. The hit counters
 * are raised with Interlocked on the server thread and read by the tests to see how many requests
 * actually arrived.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using X.CommLib.Net.WebRequestHelper;
using Xunit;

namespace CommLib.Tests
{
    public class WebRequestCtrlTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _base;
        private int _loopHits, _failHits;

        public WebRequestCtrlTests()
        {
            // WebRequestCtrl takes the "IE proxy" from http_proxy (stubs/winhttp): connect directly.
            Environment.SetEnvironmentVariable("http_proxy", null);
            Environment.SetEnvironmentVariable("HTTP_PROXY", null);
            // Port 0 lets the operating system pick a free port; the probe is stopped again so
            // HttpListener can take that port for its prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _base = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            _listener.Prefixes.Add(_base);
            _listener.Start();
            // The thread is a background thread, so a server loop still blocked in GetContext
            // cannot keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() { _listener.Close(); }

        /// <summary>
        /// /login sets a cookie and redirects to /page, which declares gb2312 and echoes the Cookie
        /// header; /quoted declares it in quotes; /post redirects to /method, which echoes the
        /// method; /loop redirects to itself; /fail is 500; others redirect without a Location.
        /// </summary>
        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                var response = ctx.Response;
                var body = new byte[0];
                switch (ctx.Request.Url.AbsolutePath)
                {
                    case "/login":
                        response.StatusCode = 302;
                        response.AddHeader("Location", "page");
                        // The cookie's expiry lies in the future, so the client keeps it and sends
                        // it with the redirected request.
                        response.AddHeader("Set-Cookie", "sid=abc; expires=Wed, 21 Oct 2037 07:28:00 GMT; path=/");
                        break;
                    case "/page":
                        response.ContentType = "text/html; charset=gb2312";
                        response.AddHeader("Set-Cookie", "lang=zh; path=/");
                        // The test expects the body back without its leading spaces and trailing
                        // CRLF, so the client trims the page text. The echoed Cookie header shows
                        // which cookies the redirected request carried.
                        body = Encoding.GetEncoding("gb2312").GetBytes("  <html>欢迎光临 [" + ctx.Request.Headers["Cookie"] + "]</html>\r\n");
                        break;
                    case "/quoted":
                        response.AddHeader("Content-Type", "text/html; charset=\"gb2312\"");
                        body = Encoding.GetEncoding("gb2312").GetBytes("<html>欢迎光临</html>");
                        break;
                    case "/post":
                        response.StatusCode = 302;
                        response.AddHeader("Location", "method");
                        break;
                    case "/method":
                        body = Encoding.ASCII.GetBytes(ctx.Request.HttpMethod);
                        break;
                    case "/loop":
                        Interlocked.Increment(ref _loopHits);
                        response.StatusCode = 302;
                        response.AddHeader("Location", "/loop");
                        break;
                    case "/fail":
                        Interlocked.Increment(ref _failHits);
                        response.StatusCode = 500;
                        break;
                    default: // no Location
                        response.StatusCode = 302;
                        break;
                }
                // Every path writes a body, which stays empty unless a case set one, and closes
                // the response so the client receives it complete.
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }
        }

        private static string[] Sorted(string cookies)
        {
            // Cookie order in a header is not fixed, so both sides are split on "; " and sorted
            // before they are compared.
            return cookies.Split(new[] { "; " }, StringSplitOptions.None).OrderBy(c => c).ToArray();
        }

        [Theory]
        [InlineData(true, "")]  // HttpWebRequest follows the redirect
        [InlineData(false, "")] // WebRequestCtrl follows it by hand
        [InlineData(true, "uid=7")] // the caller's cookies and the redirect's go on together
        public void FetchesAPageThroughARedirectWithCookiesAndTheDeclaredCharset(bool autoRedirect, string cookies)
        {
            // The expected Cookie header holds sid=abc from the login redirect plus any cookie the
            // caller passed in.
            var sent = cookies == "" ? new[] { "sid=abc" } : new[] { "sid=abc", cookies };
            var html = WebRequestCtrl.GetWebContent(_base + "login", null, ref cookies,
                param: new WebRequestCtrl.GetWebContentParam { AutoRedirect = autoRedirect });

            Assert.StartsWith("<html>欢迎光临 [", html);
            Assert.EndsWith("]</html>", html);
            // Substring(12, Length - 20) cuts off the 12-character "<html>欢迎光临 [" prefix and the
            // 8-character "]</html>" suffix, leaving only the echoed cookies.
            Assert.Equal(sent, Sorted(html.Substring(12, html.Length - 20)));
            // After the call, the ref string holds every cookie seen: the caller's, sid from the
            // redirect and lang from the page.
            Assert.Equal(sent.Concat(new[] { "lang=zh" }).OrderBy(c => c), Sorted(cookies));
        }

        [Fact]
        public void ReadsAPageWhoseCharsetIsDeclaredInQuotes()
        {
            var cookies = "";
            // The quoted charset still has to select gb2312; otherwise the Chinese text would
            // decode to the wrong characters.
            Assert.Equal("<html>欢迎光临</html>", WebRequestCtrl.GetWebContent(_base + "quoted", null, ref cookies));
        }

        [Fact]
        public void AFormPostedIntoARedirectByHandFetchesTheTargetWithGet()
        {
            var cookies = "";
            // Following the redirect by hand turns the POST into a GET, so /method echoes "GET".
            Assert.Equal("GET", WebRequestCtrl.GetWebContent(_base + "post", WebRequestCtrl.BuildPostDatas("a=1"), ref cookies,
                param: new WebRequestCtrl.GetWebContentParam { AutoRedirect = false }));
        }

        [Fact]
        public void RedirectsByHandEndWithoutALocationOrAfterFiveHops()
        {
            // A 302 without a Location header makes the hand-followed redirect throw
            // FormatException.
            Assert.Throws<FormatException>(() => WebRequestCtrl.GetResponse(_base + "nolocation", null, autoRedirect: false));

            // On a thread: a hop that gets no connection waits out the 100 s request timeout.
            Exception error = null;
            var done = new ManualResetEventSlim();
            new Thread(() =>
            {
                // /loop always redirects to itself, so only the client's hop limit ends the chain.
                try { WebRequestCtrl.GetResponse(_base + "loop", null, autoRedirect: false).Dispose(); }
                catch (Exception e) { error = e; }
                done.Set();
            }) { IsBackground = true }.Start();
            Assert.True(done.Wait(10000), "hop " + (_loopHits + 1) + " got no connection: the earlier 302 responses are still open");
            Assert.IsType<ApplicationException>(error);
            // Six hits are the first request plus five followed redirects, after which
            // ApplicationException ends the chain.
            Assert.Equal(6, _loopHits);
        }

        [Fact]
        public void RetriesAFailedFetchMaxErrTimesAndKeepsTheCookies()
        {
            var cookies = "sid=abc";
            // With maxErr 2 the 500 response is fetched twice, as _failHits shows, and the last
            // WebException is thrown with the response still attached.
            var error = Assert.Throws<WebException>(() => WebRequestCtrl.GetWebContent(_base + "fail", null, ref cookies, maxErr: 2));
            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
            Assert.Equal(2, _failHits);
            // The failed attempts leave the caller's cookie string unchanged.
            Assert.Equal("sid=abc", cookies);
        }
    }
}
