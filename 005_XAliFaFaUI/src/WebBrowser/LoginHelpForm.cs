using System.Threading;
using X.AliFaFa.Funcs.LoginProcess;
using X.AliFaFa.Funcs.WebBrowser;

namespace X.AliFaFa.UI.WebBrowser
{
    /// <summary>
    ///     登录阿里巴巴：经 LoginCnAliBaBaProcess 登录（成功时它保存重发用的 CookieString），等到结果再返回。
    ///     在登录窗口的工作线程上调用。
    /// </summary>
    public static class LoginHelpForm
    {
        public static LoginAliBaBaEventArgs Login(string name, string pass)
        {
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
            return result;
        }
    }
}
