/*
 * Load sets the title and labels, subscribes handlers to the manager and repost events and the
 * optional version checker, then starts the repost thread. FormClosed removes the same set of
 * handlers. Every handler routes through RunOnUI, which uses BeginInvoke so worker threads never
 * wait on the UI and drops updates once the window is gone. Repost results appear as one row per
 * product ID in the list view, newest at the top, and state messages are kept newest-first up to
 * MaxMessages. The plan editor is created once and hidden rather than closed when the user closes
 * it.
 */
using System;
using System.Windows.Forms;
using log4net;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Reporst;
using X.AliFaFa.Funcs.Updater;

namespace X.AliFaFa.UI
{
    /// <summary>
    ///     主窗口：启动重发线程，显示今天的重发次数、线程状态、运行与状态消息和每次重发的结果，打开计划编辑器（MainForm）。
    ///     重发管理器的事件来自工作线程，先回到界面线程再显示。打开期间发现新版本时提示，用户同意则启动升级程序。
    /// </summary>
    public partial class WorkMonitorForm : Form
    {
        /// <summary>
        /// AddMessage inserts at index 0; when the count reaches 201, it removes index 200, the
        /// oldest entry, keeping 200.
        /// </summary>
        private const int MaxMessages = 200;
        private readonly ILog _log = LogManager.GetLogger(typeof(WorkMonitorForm));
        private MainForm _mainForm;

        public WorkMonitorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads through to the manager on every use rather than caching the instance.
        /// </summary>
        private static RepostManager RepostManager
        {
            get { return AliFaFaManager.Manager.RepostManager; }
        }

        private void WorkMonitorForm_Load(object sender, EventArgs e)
        {
            // Title reads the name, the edition tag, the product version and the logged-in user's
            // AliName, separated by spaces and a dash.
            Text = string.Format("阿里发发 {0} {1} - {2}", AliFaFaManager.InternationalEdition ? "[ 国际版 ]" : "[ 国内版 ]",
                                 Application.ProductVersion, AliFaFaManager.Manager.LoginedUser.AliName);
            userLab.Text = "当前用户：" + AliFaFaManager.Manager.LoginedUser.AliName;
            AliFaFaManager.Manager.OnStateMessage += Manager_OnStateMessage;
            RepostManager.OnRepostBegin += RepostManager_OnRepostBegin;
            RepostManager.OnRepostFinished += RepostManager_OnRepostFinished;
            RepostManager.OnRepostManagerRuningMessage += RepostManager_OnRepostManagerRuningMessage;
            RepostManager.OnRepostManagerThreadStateChang += RepostManager_OnRepostManagerThreadStateChang;
            RepostManager.TodayPostedCountInitEvent += RepostManager_TodayPostedCountInitEvent;
            // The version checker may be absent; FormClosed repeats the same null check before
            // unsubscribing.
            if (AliFaFaManager.Manager.AliFaFaVersionChecker != null)
            {
                AliFaFaManager.Manager.AliFaFaVersionChecker.OnHasNewAliFaFaVersion += VersionChecker_OnHasNewAliFaFaVersion;
            }
            // Shows the stopped state first; later changes arrive through the thread-state event.
            ShowThreadState(false);
            ShowTodayCount();
            // The repost thread is started automatically each time this window loads.
            RepostManager.StartRepostThread();
        }

        private void WorkMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            AliFaFaManager.Manager.OnStateMessage -= Manager_OnStateMessage;
            RepostManager.OnRepostBegin -= RepostManager_OnRepostBegin;
            RepostManager.OnRepostFinished -= RepostManager_OnRepostFinished;
            RepostManager.OnRepostManagerRuningMessage -= RepostManager_OnRepostManagerRuningMessage;
            RepostManager.OnRepostManagerThreadStateChang -= RepostManager_OnRepostManagerThreadStateChang;
            RepostManager.TodayPostedCountInitEvent -= RepostManager_TodayPostedCountInitEvent;
            if (AliFaFaManager.Manager.AliFaFaVersionChecker != null)
            {
                AliFaFaManager.Manager.AliFaFaVersionChecker.OnHasNewAliFaFaVersion -= VersionChecker_OnHasNewAliFaFaVersion;
            }
        }

        /// <summary>
        ///     在界面线程上执行；窗口已关闭时放弃
        /// </summary>
        private void RunOnUI(MethodInvoker action)
        {
            // Without a handle, BeginInvoke would throw, and after disposal the controls are gone,
            // so the update is silently dropped.
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }
            if (!InvokeRequired)
            {
                action();
                return;
            }
            try
            {
                // BeginInvoke queues the action and returns at once, so the worker raising the
                // event does not wait for the UI.
                BeginInvoke(action);
            }
            catch (InvalidOperationException)
            {
                // 窗口正在关闭
            }
        }

        private void Manager_OnStateMessage(object sender, string message)
        {
            RunOnUI(delegate { AddMessage(message); });
        }

        private void RepostManager_OnRepostManagerRuningMessage(object sender, string message)
        {
            RunOnUI(delegate { runningMessageLab.Text = message; });
        }

        private void RepostManager_OnRepostManagerThreadStateChang(object sender, bool start)
        {
            RunOnUI(delegate { ShowThreadState(start); });
        }

        private void RepostManager_TodayPostedCountInitEvent(object sender)
        {
            RunOnUI(ShowTodayCount);
        }

        private void RepostManager_OnRepostBegin(object sender, RepostProcessEventArgs e)
        {
            // Events without arguments carry nothing to show, so they are ignored.
            if (e == null)
            {
                return;
            }
            RunOnUI(delegate { ShowRepost(e, "正在重发"); });
        }

        private void RepostManager_OnRepostFinished(object sender, RepostProcessEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            RunOnUI(delegate
                {
                    ShowRepost(e, e.Success ? "成功" : "失败");
                    // A finished repost can change TodayPostCount, so the count label is refreshed
                    // along with the row.
                    ShowTodayCount();
                });
        }

        private void VersionChecker_OnHasNewAliFaFaVersion(object sender, ShareAliFaFaVer ver)
        {
            RunOnUI(delegate
                {
                    // The prompt is owned by this window; only Yes starts the upgrader, and No
                    // leaves everything as it was.
                    if (MessageBox.Show(this, string.Format("发现阿里发发新版本 {0}：\r\n{1}\r\n\r\n现在启动升级程序更新吗？", ver.Ver, ver.Discrption),
                                        "发现新版本", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        MainForm.RunAliFaFaUpgrader();
                    }
                });
        }

        private void ShowThreadState(bool running)
        {
            threadStateLab.Text = running ? "重发线程：运行中" : "重发线程：已停止";
            startStopButX.Text = running ? "停止重发(&S)" : "启动重发(&S)";
        }

        private void ShowTodayCount()
        {
            // With 12 reposts today and a MaxPosterCount of 50, this shows "今日已重发：12 次（每日上限 50
            // 次）".
            todayCountLab.Text = string.Format("今日已重发：{0} 次（每日上限 {1} 次）", RepostManager.TodayPostCount,
                                               AliFaFaManager.Manager.LoginedUser.AliFaFaBuyerMsg.MaxPosterCount);
        }

        /// <summary>
        ///     每个商品的最后一次重发占一行：开始时加入，结束时更新
        /// </summary>
        private void ShowRepost(RepostProcessEventArgs e, string state)
        {
            string key = e.ID.ToString();
            // Items[key] looks up the row by Name, which is set to the product ID below, so a
            // later event for the same product finds and updates that row.
            ListViewItem item = repostListView.Items[key];
            if (item == null)
            {
                AliProductInfo product = AliFaFaManager.Manager.ProductManager.GetAliProductInfo(e.ID);
                item = new ListViewItem(key) {Name = key};
                // The ID is column 0 and these six entries fill the other six columns; the title
                // stays blank when the product is unknown.
                item.SubItems.AddRange(new[] {product == null ? "" : product.Title, "", "", "", "", ""});
                repostListView.Items.Insert(0, item);
            }
            item.SubItems[2].Text = e.BeginTime.ToString("HH:mm:ss");
            // EndTime is MinValue while a repost is still running, as at the begin event, so end
            // time and cost stay blank until the finish event fills them.
            item.SubItems[3].Text = e.EndTime == DateTime.MinValue ? "" : e.EndTime.ToString("HH:mm:ss");
            item.SubItems[4].Text = e.EndTime == DateTime.MinValue ? "" : e.CostTimeString;
            item.SubItems[5].Text = state;
            item.SubItems[6].Text = e.Message;
        }

        private void AddMessage(string message)
        {
            messageListBox.Items.Insert(0, DateTime.Now.ToString("HH:mm:ss ") + message);
            if (messageListBox.Items.Count > MaxMessages)
            {
                messageListBox.Items.RemoveAt(MaxMessages);
            }
        }

        private void openMainFormButX_Click(object sender, EventArgs e)
        {
            if (_mainForm == null)
            {
                _mainForm = new MainForm();
                // Hooked only once, because the editor is created only on the first click.
                _mainForm.FormClosing += mainForm_FormClosing;
            }
            _mainForm.Show();
            _mainForm.Activate();
        }

        /// <summary>
        ///     计划编辑器只建一次：用户关闭时隐藏（它订阅的管理器事件仍指向它），程序退出时随之关闭
        /// </summary>
        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes for other reasons, such as application exit or Windows shutdown, go through,
            // so the editor closes with the program.
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }
            e.Cancel = true;
            _mainForm.Hide();
        }

        private void startStopButX_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles based on the thread's current state; the button text then follows the
                // thread-state event rather than being set here.
                if (RepostManager.RepostThreadIsRunning)
                {
                    RepostManager.StopRepostThread();
                }
                else
                {
                    RepostManager.StartRepostThread();
                }
            }
            catch (Exception ex)
            {
                _log.Error("启动或停止重发线程失败", ex);
                MessageBox.Show("启动或停止重发线程失败，" + ex.Message, "重发", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void exitButX_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosed, which unsubscribes every handler added in Load.
            Close();
        }
    }
}
