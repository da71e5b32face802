/*
 * Logs an account into the marketplace on a thread-pool thread and reports the outcome through
 * OnLoginAliBaBa. On success, the cookie string returned by LoginAliBaBaLite.LoginAlibaba is kept
 * in the static CookieString, which all instances share. On failure, the exception travels in the
 * event arguments and CookieString keeps its previous value.
 */
using System;
using System.Threading;
using log4net;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent;
using X.CommLib.AliBaBa.Commons.UserCodes;
using X.AliFaFa.Funcs.WebBrowser;
using LoginAliBaBaHandle = X.AliFaFa.Funcs.WebBrowser.LoginProcess.LoginAliBaBaHandle;

namespace X.AliFaFa.Funcs.LoginProcess
{
    public class LoginCnAliBaBaProcess
    {
        private readonly ILog _log = LogManager.GetLogger(typeof(LoginCnAliBaBaProcess));

        #region 事件定义

        LoginAliBaBaHandle loginAliBaBa;

        /// <summary>
        /// 登录阿里巴巴时候产生的事件
        /// </summary>
        public event LoginAliBaBaHandle OnLoginAliBaBa
        {
            // Uses the same compare-and-swap retry loop as the remove accessor, so concurrent
            // subscriptions are not lost.
            add
            {
                LoginAliBaBaHandle expected, current = loginAliBaBa;
                do
                {
                    expected = current;
                    LoginAliBaBaHandle updated = (LoginAliBaBaHandle)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<LoginAliBaBaHandle>(ref loginAliBaBa, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                LoginAliBaBaHandle expected, current = loginAliBaBa;
                do
                {
                    expected = current;
                    LoginAliBaBaHandle updated = (LoginAliBaBaHandle)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<LoginAliBaBaHandle>(ref loginAliBaBa, updated, expected);
                }
                while (current != expected);
            }
        }
        #endregion

        /// <summary>
        /// Static, so the most recent successful login from any instance wins; only this class and
        /// its subclasses can set it.
        /// </summary>
        public static string CookieString
        {
            get;
            protected set;
        }

        /// <summary>
        /// 开始进行阿里巴巴登录
        /// </summary>
        public void BeginLogin(string name, string pass)
        {
            // The call returns at once and the event fires later on a pool thread, so Windows
            // Forms handlers must marshal to the UI thread themselves.
            ThreadPool.QueueUserWorkItem(param =>
            {
                LoginAliBaBaEventArgs args;
                try
                {
                    CookieString = LoginAliBaBaLite.LoginAlibaba(name, pass, new UserInputCodeParser((System.Windows.Forms.Form)null));
                    args = new LoginAliBaBaEventArgs
                                      {
                                          Success = true,
                                          Message = "阿里巴巴登录成功"
                                      };
                }
                catch (Exception e)
                {
                    args = new LoginAliBaBaEventArgs
                                      {
                                          Success = false,
                                          Message = "阿里巴巴登录失败",
                                          Error = e
                                      };
                }

                // Copying the delegate to a local first means a handler removed between the check
                // and the call cannot leave a null being invoked.
                LoginAliBaBaHandle handler = loginAliBaBa;
                if (handler != null) handler(this, args);
            });
        }
    }
}
