/*
 * Sets up global exception handlers, logs startup details and raises the thread pool limits. It
 * then records the run path, reads a SafeMode command-line switch and shows a modal login. On
 * success it may offer first-run settings, then runs an update check and makes the monitor window
 * the message loop. Whatever the login result, the manager is closed and the process exits with
 * code 0. Unhandled non-UI exceptions are logged and start a minimized new instance for the
 * logged-in user, while UI-thread exceptions are logged and thrown again.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using log4net;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.RegPath;
using X.AliFaFa.UI;
using X.AliFaFa.UI.Login;
using X.AliFaFa.UI.Miscellaneous;
using X.AliFaFa.UI.ProductInfo;
using X.AliFaFa.UI.Settings;
using X.AliFaFa.UI.WebBrowser;

namespace AliFaFa
{
    internal static class Program
    {
        /// <summary>
        ///     应用程序的主入口点。
        /// </summary>
        [STAThread]
        private static void Main()
        {
            //线程异常处理
            Application.ThreadException += Application_ThreadException;
            //非Form线程异常处理
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // WinForms requires these two calls before any window is created, so they stay ahead
            // of FirstUI and the login form.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ILog logger = LogManager.GetLogger(typeof (Program));
            logger.Info("---------------------");
            logger.Info("程序启动，版本：" + Application.ProductVersion);

            int maximumThreads, maxIo;
            ThreadPool.GetMaxThreads(out maximumThreads, out maxIo);
            logger.Info("线程池最大可用线程数：" + maximumThreads + "; 最大异步IO线程数：" + maxIo);

            //调整线程池值
            int newMaxThreads = maximumThreads < 500 ? 500 : maximumThreads;
            // The worker limit is raised to at least 500 and the IO limit doubled: 250 and 1000
            // become 500 and 2000, while 800 workers stay 800. If the call returns false the old
            // limits remain and only the success log is skipped.
            if (ThreadPool.SetMaxThreads(newMaxThreads, maxIo * 2))
            {
                logger.Info("更新线程池最大可用线程数成功");
            }

            PathManager.SaveRunPathToReg();
            //显示启动阿里发发的第一个界面
            FirstUI.InitUI();

            // The first element is the executable path. Matching is ordinal, so after trimming
            // only the exact, case-sensitive text "SafeMode" turns the mode on.
            var args = Environment.GetCommandLineArgs();
            foreach (string str in args)
            {
                var arg = str.Trim();
                if (String.CompareOrdinal(arg, "SafeMode") == 0)
                {
                    AliFaFaManager.SafeMode = true;
                }
            }

            // The browser is started before login in both of these modes.
            if (AliFaFaManager.InternationalEdition || AliFaFaManager.SafeMode)
            {
                //初始化参数启动IE
                MSBrowserForm.StartBrowser();
            }

            using (var login = new LoginForm())
            {
                // Only an OK result continues; any other result goes straight to the cleanup
                // below.
                if (login.ShowDialog() == DialogResult.OK)
                {
                    //设置运行路径到注册表
                    PathManager.SaveRunPathToReg(AliFaFaManager.Manager.LoginedUser.AliName);

                    //首次设置程序
                    if (!AliFaFaManager.Manager.Settings.HasSetting &&
                        MessageBox.Show("这是您第一次登录阿里发发，是否现在打开设置界面设置阿里发发？\r\n点击\"是\"进行设置", "是否进行设置",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        using (var settings = new SettingsForm())
                        {
                            settings.ShowDialog();
                        }
                    }

                    //进行统一的版本检查和更新
                    EnumProductForm.CheckAndUpdataAliProduct();
                    AliFaFaManager.FlushMemory();
                    //启动监控界面
                    Application.Run(new WorkMonitorForm());
                }
                // This is reached both after a cancelled login and after the monitor form's
                // message loop ends.
                AliFaFaManager.Manager.CloseManager();
                Environment.Exit(0);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ILog logger = LogManager.GetLogger("GlobalException");

            // ExceptionObject need not be an Exception, so a non-Exception object is logged
            // through its string form.
            if (e.ExceptionObject != null)
            {
                var ex = e.ExceptionObject as Exception;
                if (ex != null)
                    logger.Error("发生了无法控制的未捕获异常，" + ex, ex);
                else
                    logger.Error("发生了无法控制的未捕获异常," + e.ExceptionObject);
            }
            else
                logger.Error("发生了无法控制的未捕获异常。");

            //重启程序
            try
            {
                // For user "abc" this gives "-u:abc -autoStart". If building or launching the
                // command fails, for example because no user is logged in, the catch below only
                // logs the failure.
                var arg = string.Format("-u:{0} -autoStart", AliFaFaManager.Manager.LoginedUser.AliName);
                var info = new ProcessStartInfo(AliFaFaPath.AppPath, arg)
                {
                    WindowStyle = ProcessWindowStyle.Minimized,
                    WorkingDirectory = AliFaFaPath.BasePath
                };
                Process.Start(info);
                logger.Info("重启阿里发发");
            }
            catch (Exception ex)
            {
                logger.Error("重启阿里发发失败", ex);
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ILog logger = LogManager.GetLogger("GlobalException");
            var desc = string.Format("发生了无法控制的异常, sender:{0}。", sender);

            // When an exception is present it is logged with its message and stack trace.
            // Otherwise only the sender description is logged and raised as an
            // ApplicationException.
            if (e.Exception != null)
            {
                logger.Error(desc + e.Exception.Message, e.Exception);
                throw e.Exception;
            }
            logger.Error(desc);
            throw new ApplicationException(desc);
        }
    }
}
