/*
 * Login blocks the calling thread on a ManualResetEvent until LoginCnAliBaBaProcess raises
 * OnLoginAliBaBa. In safe mode or the international edition, it then replaces that result with one
 * from LoginBrowser. LoginBrowser picks a SignIn overload by the runtime type of MainBrowser().
 * Each overload waits up to PageTimeout for the sign-in page, then fills loginId and password and
 * clicks signinBtn on the browser's thread via Invoke. It waits up to PageTimeout again for the
 * page that follows. The page source it returns is matched against LoginAliBaBaLite.ResultRegex to
 * decide success.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Ali.Common.Net.MsBrowser;
using Ali.Common.Net.WebBrowser;
using csExWB;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.LoginProcess;
using X.AliFaFa.Funcs.WebBrowser;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent;

namespace X.AliFaFa.UI.WebBrowser
{
    /// <summary>
    ///     登录阿里巴巴：经 LoginCnAliBaBaProcess 登录（成功时它保存重发用的 CookieString），等到结果再返回。
    ///     有浏览器时（安全模式或国际版，MSBrowserForm.StartBrowser 之后），浏览器有自己的会话，
    ///     重发经它进行，所以再在 MainBrowser() 里如用户一样登录一次。在登录窗口的工作线程上调用。
    /// </summary>
    public static class LoginHelpForm
    {
        /// <summary>
        ///     等待一个页面载入的时间
        /// </summary>
        private static readonly TimeSpan PageTimeout = TimeSpan.FromSeconds(30);

        public static LoginAliBaBaEventArgs Login(string name, string pass)
        {
            // The handler assigns result before setting the event, so once WaitOne returns, result
            // holds the event args; WaitOne has no timeout here.
            LoginAliBaBaEventArgs result = null;
            using (var done = new ManualResetEvent(false))
            {
                var process = new LoginCnAliBaBaProcess();
                process.OnLoginAliBaBa += delegate(object sender, LoginAliBaBaEventArgs e)
                    {
                        result = e;
                        done.Set();
                    };
                process.BeginLogin(name, pass);
                done.WaitOne();
            }
            // Runs only after the first login succeeded, and the browser result then replaces it
            // entirely, so a failed browser sign-in makes the whole Login report failure.
            if (result.Success && (AliFaFaManager.SafeMode || AliFaFaManager.InternationalEdition))
            {
                result = LoginBrowser(name, pass);
            }
            return result;
        }

        /// <summary>
        ///     在浏览器里登录：打开登录页，按表单的 id 填入账号和密码，点击登录，等结果页载入后看登录结果
        /// </summary>
        private static LoginAliBaBaEventArgs LoginBrowser(string name, string pass)
        {
            object browser = AliFaFaManager.Manager.BrowserManager.MainBrowser();
            // MSBrowserForm creates cEXWB when not in the international edition and WebBrowser
            // otherwise; the cast selects the matching SignIn overload at compile time.
            string page = browser is cEXWB
                              ? SignIn((cEXWB) browser, name, pass)
                              : SignIn((System.Windows.Forms.WebBrowser) browser, name, pass);
            bool success = LoginAliBaBaLite.IsSuccess(LoginAliBaBaLite.ResultRegex.Match(page));
            return new LoginAliBaBaEventArgs {Success = success, Message = success ? "浏览器登录成功" : "浏览器登录失败"};
        }

        /// <summary>
        ///     安全模式的 cEXWB：返回登录后的页面
        /// </summary>
        private static string SignIn(cEXWB browser, string name, string pass)
        {
            // An AutoResetEvent resets after each successful wait, so the second WaitOne needs a
            // fresh Set from the page loaded after the click.
            using (var loaded = new AutoResetEvent(false))
            {
                var process = new WebBrowserProcess();
                process.OnWebProcessFinished += delegate { loaded.Set(); };
                process.AttachBrowser(browser);
                process.BeginProcess(LoginAliBaBaLite.SignInUrl, null, null);
                // If the sign-in page does not finish within 30 seconds, the form is not filled,
                // but the current document source is still returned and judged by the regex.
                if (loaded.WaitOne(PageTimeout))
                {
                    // 完成一次后不再监听，重新绑定以等待提交后的页面
                    process.AttachBrowser(browser);
                    // Invoke runs the DOM access on the thread that created the browser's handle
                    // in StartBrowser, and the worker waits for it.
                    browser.Invoke(new MethodInvoker(delegate
                        {
                            ((mshtml.HTMLInputElement) browser.GetElementByID(false, "loginId")).value = name;
                            ((mshtml.HTMLInputElement) browser.GetElementByID(false, "password")).value = pass;
                            browser.GetElementByID(false, "signinBtn").click();
                        }));
                    // The result of this wait is not checked; after a timeout, whatever the
                    // browser holds is read.
                    loaded.WaitOne(PageTimeout);
                }
                // Detaching before returning stops the process from reacting to later loads of
                // this shared browser.
                process.DeteachBrowser();
                return browser.DocumentSource;
            }
        }

        /// <summary>
        ///     国际版的 WebBrowser：返回登录后的页面
        /// </summary>
        private static string SignIn(System.Windows.Forms.WebBrowser browser, string name, string pass)
        {
            using (var loaded = new AutoResetEvent(false))
            {
                var process = new MSBrowserProcess();
                process.OnWebProcessFinished += delegate { loaded.Set(); };
                process.Attach(browser);
                // Navigates the WebBrowser to the sign-in page; the first finished event sets
                // loaded.
                process.BeginProcess(LoginAliBaBaLite.SignInUrl);
                if (loaded.WaitOne(PageTimeout))
                {
                    // 不导航，等待点击登录后载入的页面
                    process.BeginProcess(null);
                    browser.Invoke(new MethodInvoker(delegate
                        {
                            HtmlDocument doc = browser.Document;
                            doc.GetElementById("loginId").SetAttribute("value", name);
                            doc.GetElementById("password").SetAttribute("value", pass);
                            // InvokeMember("click") fires the button's click inside the page,
                            // which submits the form as a user would.
                            doc.GetElementById("signinBtn").InvokeMember("click");
                        }));
                    loaded.WaitOne(PageTimeout);
                }
                process.DeteachBrowser();
                // Reads the page text through the process helper rather than the control directly.
                return MSBrowserProcess.GetDocumentText(browser);
            }
        }
    }
}
