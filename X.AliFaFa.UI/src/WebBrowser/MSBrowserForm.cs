/*
 * Hosts one hidden browser control, chosen once in the constructor: WebBrowser for the
 * international edition, cEXWB otherwise. StartBrowser builds the form, forces its handles, and
 * registers it as AliFaFaManager.Manager.BrowserManager. Worker threads can then Invoke onto the
 * creating thread, which has to keep pumping messages for those calls to complete. HideWindow and
 * CloseManager re-invoke themselves on that thread when called from elsewhere.
 */
using System;
using System.Windows.Forms;
using csExWB;
using log4net;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.WebBrowser;

namespace X.AliFaFa.UI.WebBrowser
{
    /// <summary>
    ///     真实浏览器的宿主窗口（国际版或安全模式）。国际版的发布器驱动 Windows Forms 的 WebBrowser，
    ///     安全模式的重发驱动 csExWB 的 cEXWB，MainBrowser() 按版本返回其一。窗口保持隐藏，
    ///     句柄在启动线程上创建，工作线程经 Invoke 回到这里操作浏览器。
    /// </summary>
    public partial class MSBrowserForm : Form, IWebBrowserManager
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(MSBrowserForm));
        private readonly Control _browser;

        public MSBrowserForm()
        {
            InitializeComponent();
            if (AliFaFaManager.InternationalEdition)
            {
                // Suppressing script errors keeps error dialogs from popping up for a window the
                // user never sees.
                _browser = new System.Windows.Forms.WebBrowser {ScriptErrorsSuppressed = true};
            }
            else
            {
                _browser = new cEXWB();
            }
            _browser.Dock = DockStyle.Fill;
            Controls.Add(_browser);
        }

        /// <summary>
        ///     创建浏览器窗口并设为 AliFaFaManager.Manager.BrowserManager
        /// </summary>
        public static void StartBrowser()
        {
            var form = new MSBrowserForm();
            // 隐藏的窗口不会自己创建句柄：先创建，工作线程的 Invoke 才能回到这个线程
            GC.KeepAlive(form.Handle);
            // The browser's handle is needed too, since callers Invoke on the browser control
            // itself.
            GC.KeepAlive(form._browser.Handle);
            AliFaFaManager.Manager.BrowserManager = form;
            Log.Info("浏览器启动：" + form._browser.GetType().Name);
        }

        public int BrowserCount
        {
            // Exactly one browser exists, matching GetBrowser, where only index 0 returns it.
            get { return 1; }
        }

        public object MainBrowser()
        {
            return _browser;
        }

        public void HideWindow()
        {
            if (InvokeRequired)
            {
                // Invoke re-enters this method on the UI thread, where InvokeRequired is false and
                // Hide runs.
                Invoke(new MethodInvoker(HideWindow));
                return;
            }
            Hide();
        }

        public object GetBrowser(int idx)
        {
            return idx == 0 ? _browser : null;
        }

        public void CloseManager()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CloseManager));
                return;
            }
            Close();
            Dispose();
        }
    }
}
