/*
 * Runs a wizard with three maintenance flows for the application in its own base directory:
 * download and install the newest version, create a restore point, or restore one. The welcome
 * page's Next handler trims the wizard to welcome, the chosen page and the finished page. Each
 * long task runs on its own BackgroundWorker. DoWork code updates controls only through helpers
 * that post to the UI thread with BeginInvoke, and the RunWorkerCompleted handlers set the page
 * buttons and the finished-page text. After a successful update or restore, an external update
 * program is started and the form closes. Three pieces of state are shared: aliFaFaUpInfo, written
 * by the version check and read by the download; the cached restore-point list, refilled each time
 * the restore page is shown; and closeAfterWorker, set while closing and read when a worker
 * finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using X.AliFaFa.Funcs.BackUp;
using X.AliFaFa.Funcs.Updater;
using X.AliFaFa.Funcs.Zip;
using X.CommLib.Ctrl.Forms;
using X.CommLib.IO;
using X.CommLib.Net.WebRequestHelper;

namespace AliFaFaUpgrader
{
    public partial class UpgraderForm : Form
    {
        /// <summary>
        /// Text-markup template for the WarningBox controls, where {0} receives the message. The
        /// welcome, update and restore-point pages format their errors through it.
        /// </summary>
        private const string ErrMessageFormat = @"<b><font color=""#BA1419""> 错误 </font></b> <font color=""#F59D56""> {0} </font>";
  
        /// <summary>
        /// 当前的阿里发发信息
        /// </summary>
        private AliFaFaUpInfo aliFaFaUpInfo;

        /// <summary>
        /// 当前的压缩文件列表
        /// </summary>
        private readonly List<ZipAliFaFaFileInfo> _currZipAliFaFaFileInfos = new List<ZipAliFaFaFileInfo>(13);

        /// <summary>
        /// 用户已确认退出，等后台线程结束后关闭窗体
        /// </summary>
        private bool closeAfterWorker;

        public UpgraderForm()
        {
            // Must run first: it creates monthCalendar and sets the form Font, and the next line
            // reads both.
            InitializeComponent();
            // Mono 的月历每行高为字体高度；9 磅(缺微软雅黑时的替代字体)的文字比行高，整行日期不画，9.5 磅正好放下
            monthCalendar.Font = new System.Drawing.Font(Font.FontFamily, 9.5F);
        }

        /// <summary>
        /// 欢迎页点击下一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void welcomPage_NextButtonClick(object sender, CancelEventArgs e)
        {
            // Hides the warning from an earlier Next click that had no option chosen, so an old
            // error does not stay on screen after a valid choice.
            welcomWarningBox.Visible = false;

            //下载最新阿里发发
            if (upAliFaFaCheckBoxX.Checked)
            {
                // The designer loads all five pages in the order welcome, update, finished,
                // create, restore. Rebuilding the list as welcome, chosen page, finished makes
                // Next on the chosen page lead straight to the finished page. The checks run in
                // order, so if more than one box were checked, the first checked one wins.
                wizard1.WizardPages.Clear();
                wizard1.WizardPages.AddRange(new[] { welcomPage, upAliFaFaPage, finishedPage });
                return;
            }

            //创建阿里发发还原点
            if (zipAliFaFaCheckBoxX.Checked)
            {
                wizard1.WizardPages.Clear();
                wizard1.WizardPages.AddRange(new[] { welcomPage, zipAliFaFaPage, finishedPage });
                return;
            }

            //还原阿里发发还原点
            if (unZipAliFaFaCheckBoxX.Checked)
            {
                wizard1.WizardPages.Clear();
                wizard1.WizardPages.AddRange(new[] { welcomPage, unZipAliFaFaPage, finishedPage });
                return;
            }

            // Reached only when no option is checked. Setting e.Cancel keeps the wizard on the
            // welcome page and shows the reason.
            welcomWarningBox.Text = string.Format(ErrMessageFormat, "请选择一项您想进行的操作");
            welcomWarningBox.Visible = true;
            e.Cancel = true;
        }

        /// <summary>
        ///  欢迎页消息栏关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void welcomWarningBox_CloseClick(object sender, EventArgs e)
        {
            welcomWarningBox.Visible = false;
        }

        /// <summary>
        /// 欢迎页单击取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void welcomPage_CancelButtonClick(object sender, CancelEventArgs e)
        {
            // Close goes through UpgraderForm_FormClosing, so CanCloseForm can still stop it.
            Close();
        }

        /// <summary>
        /// 阿里发发更新页面上一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void upAliFaFaPage_BackButtonClick(object sender, CancelEventArgs e)
        {
            // When no download is running, Back proceeds as normal.
            if (!downAliFaFaWorker.IsBusy)
            {
                return;
            }

            // On Yes, cancellation is only requested and the page is allowed to go back. The
            // download worker checks CancellationPending only after the download and after the
            // restore point, so the step in progress runs to its end.
            if (MessageBox.Show("当前正在更新阿里发发，您想要中止阿里发发的更新吗？\r\n中止请按是，取消请按否", 
                "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                == System.Windows.Forms.DialogResult.Yes)
            {
                downAliFaFaWorker.CancelAsync();
                return;
            }

            // On No, the page stays where it is and the update continues.
            e.Cancel = true;
        }

        /// <summary>
        /// 获取当前的阿里发发版本
        /// </summary>
        private static Version GetCurrentAliFaFaVersion()
        {
            // Called from worker threads: the version check, the download and the restore-point
            // worker.
            return AliFaFaVersionChecker.GetCurrentAliFaFaVersion();
        }


        /// <summary>
        /// 获取最新版本阿里发发信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getVerInfoWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread. The UI reset is only posted here, so it runs on the
            // UI thread later, alongside the messages below.
            BeginGetAliFaFaInfoUI();
            var info = new AliFaFaUpInfo();

            SetUpAliFaFaMessage("开始获取当前阿里发发版本");
            // Any exception from this call or from the version lookup ends DoWork. e.Result is
            // then never set, and the exception reaches the completed handler as e.Error.
            info.CurVer = GetCurrentAliFaFaVersion();

            SetUpAliFaFaMessage("当前阿里发发版本：" + info.CurVer);
            SetUpAliFaFaMessage("开始检测当前最新版本");
            var shareAliFaFaVer = AliFaFaVersionChecker.GetShareAliFaFaVerInfo();
            // FileName holds the download URL. downAliFaFaWorker_DoWork passes it to
            // client.Download.
            info.FileName = shareAliFaFaVer.Url;
            info.Memo = shareAliFaFaVer.Discrption;
            info.Ver = shareAliFaFaVer.Ver;
            // Becomes e.Result in getVerInfoWorker_RunWorkerCompleted. It is only reached when
            // every call above succeeded.
            e.Result = info;

            SetUpAliFaFaMessage("最新版本信息分析完成");
        }

        /// <summary>
        /// Delegate used to post the string-taking message helpers back to the UI thread.
        /// </summary>
        private delegate void SetMessageHandle(string message);

        /// <summary>
        /// 设置更新阿里发发时的提示消息
        /// </summary>
        /// <param name="msg"></param>
        private void SetUpAliFaFaMessage(string msg)
        {
            // From a worker thread, the call is posted and returns at once. Messages are applied
            // in posting order, but only after this method has returned.
            if (InvokeRequired)
            {
                BeginInvoke(new SetMessageHandle(SetUpAliFaFaMessage), msg);
                return;
            }
            upAliFaFaMsgLab.Text = msg;
        }

        /// <summary>
        /// 显示阿里发发错误消息
        /// </summary>
        /// <param name="msg"></param>
        private void ShowUpAliFaFaErrorMessage(string msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetMessageHandle(ShowUpAliFaFaErrorMessage), msg);
                return;
            }

            // A null or empty message hides the warning box instead of showing an empty error.
            if (string.IsNullOrEmpty(msg))
            {
                upAliFaFaWarningBox.Visible = false;
                return;
            }

            upAliFaFaWarningBox.Text = string.Format(ErrMessageFormat, msg);
            upAliFaFaWarningBox.Visible = true;
        }

        /// <summary>
        /// 获取阿里发发信息完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getVerInfoWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs first on both outcomes: it stops the spinner and re-enables Back before the
            // result is judged.
            GetAliFaFaInfoFinished();

            if (e.Error != null)
            {
                // On failure, only Refresh is offered. The Update button is hidden so a download
                // cannot start from this failed check.
                SetUpAliFaFaMessage("更新信息时发生了一些错误，请点击刷新按钮重试");

                ShowUpAliFaFaErrorMessage(e.Error.Message);
                
                ShowControl(getAliFaFaInfoBut, true);
                ShowControl(downloadFileBut, false);

                return;
            }
            // On success, e.Result is the AliFaFaUpInfo that DoWork built.
            ShowVerInfo(e.Result as AliFaFaUpInfo);
        }

        /// <summary>
        /// 绑定阿里发发信息
        /// </summary>
        /// <param name="info"></param>
        private void ShowVerInfo(AliFaFaUpInfo info)
        {
            // Stored for downAliFaFaWorker_DoWork, which throws when this field is still null.
            aliFaFaUpInfo = info;

            ShowControl(getAliFaFaInfoBut, false);

            // Resets the label, because BeginUpAliFaFa changes this same button into the abort
            // button.
            SetControlText(downloadFileBut, "更新");
            ShowControl(downloadFileBut, true);


            SetUpAliFaFaMessage("获取信息完成");
            curVerLab.Text = "当前运行阿里发发版本： " + info.CurVer;
            newVerLab.Text = "目前阿里发发最新版本： " + info.Ver;
            newVerMemoTxtBox.Text = info.Memo;
            if (info.CurVer < info.Ver)
            {
                SetUpAliFaFaMessage("发现更新版本，您可以点击更新按钮进行更新");
            }
            else
            {
                SetUpAliFaFaMessage("您目前使用的是最新版本，无需更新");
            }
        }

        /// <summary>
        /// 初始化更新阿里发发页面
        /// </summary>
        private void InitUpAliFaFaPageUI()
        {
            // Runs on each display of the update page. Both buttons are hidden and Next and Back
            // are disabled until the version check finishes, so the page cannot be left and
            // re-entered while the check is running.
            ShowControl(getAliFaFaInfoBut, false);
            ShowControl(downloadFileBut, false);
            newAliFaFaloadingCircle.Visible = false;
            newAliFaFaloadingCircle.Active = false;

            downAliFaFaProgressBarX.Visible = false;

            upAliFaFaWarningBox.Visible = false;
            upAliFaFaMsgLab.Visible = false;
            upAliFaFaPage.NextButtonEnabled = eWizardButtonState.False;
            upAliFaFaPage.BackButtonEnabled = eWizardButtonState.False;

            downloadFileBut.Visible = false;

            downloadFileBut.Visible = false;
        }

        /// <summary>
        /// 获取阿里发发信息前更改UI
        /// </summary>
        private void BeginGetAliFaFaInfoUI()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(BeginGetAliFaFaInfoUI));
                return;
            }

            // While the version is being checked, the spinner is shown instead of the progress
            // bar.
            downAliFaFaProgressBarX.Value = 0;
            downAliFaFaProgressBarX.Visible = false;
            newAliFaFaloadingCircle.Visible = true;
            newAliFaFaloadingCircle.Active = true;


            upAliFaFaMsgLab.Text = "";
            upAliFaFaMsgLab.Visible = true;
            // Next stays disabled. Only a successful update in
            // downAliFaFaWorker_RunWorkerCompleted enables it.
            upAliFaFaPage.NextButtonEnabled = eWizardButtonState.False;
        }

        /// <summary>
        /// 获取阿里发发信息后更改UI
        /// </summary>
        private void GetAliFaFaInfoFinished()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(GetAliFaFaInfoFinished));
                return;
            }
            // Default hands control of Back to the wizard again after it was disabled during the
            // check.
            upAliFaFaPage.BackButtonEnabled = eWizardButtonState.Default;
            downAliFaFaProgressBarX.Value = 0;
            downAliFaFaProgressBarX.Visible = false;
            newAliFaFaloadingCircle.Visible = false;
            newAliFaFaloadingCircle.Active = false;
        }

        /// <summary>
        /// 进行下载阿里发发更新前操作UI
        /// </summary>
        private void BeginUpAliFaFa()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(BeginUpAliFaFa));
                return;
            }
            // During the update both Next and Back are disabled. Leaving is possible only through
            // Cancel, which passes through CanCloseForm.
            upAliFaFaPage.BackButtonEnabled = eWizardButtonState.False;
            upAliFaFaPage.NextButtonEnabled = eWizardButtonState.False;

            downAliFaFaProgressBarX.Value = 0;
            downAliFaFaProgressBarX.Visible = true;
            newAliFaFaloadingCircle.Visible = true;
            newAliFaFaloadingCircle.Active = true;

            // The same button is relabelled as abort. While the worker is busy,
            // downloadFileBut_Click turns a click into CancelAsync.
            ShowControl(getAliFaFaInfoBut, false);
            SetControlText(downloadFileBut, "中止");
            ShowControl(downloadFileBut, true);

            upAliFaFaMsgLab.Text = "";
            upAliFaFaMsgLab.Visible = true;
        }

        /// <summary>
        /// 更新阿里发发完成UI
        /// </summary>
        private void UpAliFaFaFinished()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpAliFaFaFinished));
                return;
            }
            // Back stays disabled after any update attempt. Both buttons are hidden here, and the
            // completed handler shows Update again only on error.
            upAliFaFaPage.BackButtonEnabled = eWizardButtonState.False;
            downAliFaFaProgressBarX.Value = 0;
            downAliFaFaProgressBarX.Visible = false;
            newAliFaFaloadingCircle.Visible = false;
            newAliFaFaloadingCircle.Active = false;

            ShowControl(getAliFaFaInfoBut, false);
            ShowControl(downloadFileBut, false);
        }

        /// <summary>
        /// 阿里发发更新页面显示后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void upAliFaFaPage_AfterPageDisplayed(object sender, WizardPageChangeEventArgs e)
        {
            // Every time the page is shown, its UI is reset and a fresh version check starts.
            InitUpAliFaFaPageUI();
            BeginGetNewAliFaFaInfo();
        }

        /// <summary>
        /// 单击阿里发发下载按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void downloadFileBut_Click(object sender, EventArgs e)
        {
            // One button serves as both Update and Abort. While a download runs, a click only
            // requests cancellation.
            if (downAliFaFaWorker.IsBusy)
            {
                downAliFaFaWorker.CancelAsync();
                return;
            }
          
            downAliFaFaWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 阿里发发后台升级线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void downAliFaFaWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // This UI change is posted from the worker thread, so it lands on the UI thread
            // shortly after the work has begun.
            BeginUpAliFaFa();
            if (aliFaFaUpInfo == null)
            {
                // A missing version check result surfaces as e.Error, and its message is shown in
                // the update warning box.
                throw new ApplicationException("非法的更新信息");     
            }

            #region 下载新版本阿里发发

            SetUpAliFaFaMessage("准备下载更新程序");

            string fileUrl = aliFaFaUpInfo.FileName;
            
            // A random folder name under the temp path gives each run an empty working folder. The
            // finally block deletes the folder.
            string tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            try
            {
                // Each progress event overwrites this with the reported total. A server that sends
                // no length reports -1, which skips the size check below.
                long checkSize = 0;
                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }
                string downLoadFile = Path.Combine(tempDir, "upFile.zip");
                var client = new SynchronousWebClient();
                client.DownloadProgressChanged += (o, args) =>
                {
                    checkSize = args.TotalBytesToReceive;
                    var alreadySize = FileSize.GetFormatSize(args.BytesReceived);
                    var totalSize = FileSize.GetFormatSize(args.TotalBytesToReceive);                    
                    var msg = string.Format("正在下载{0}/{1}", alreadySize, totalSize);
                    // SetUpAliFaFaMessage marshals by itself, so the handler may run on any
                    // thread.
                    SetUpAliFaFaMessage(msg);

                    //服务器没有给出长度时(-1)不报告进度
                    if (args.TotalBytesToReceive > 0)
                    {
                        // Computed in double, so large byte counts cannot overflow int. For
                        // example, 786,432 of 1,048,576 bytes gives 75.0, which is reported as 75.
                        int currProgress = Convert.ToInt32(100.0D * args.BytesReceived / args.TotalBytesToReceive);
                        downAliFaFaWorker.ReportProgress(currProgress);
                    }
                };
                // The button is disabled for the whole download and re-enabled in the finally
                // block.
                downloadFileBut.SetControlEnable(false, true);
                // Blocks the worker thread until the file has been written to the temp folder.
                client.Download(fileUrl, downLoadFile);
                //检查文件大小(服务器给出长度时)
                var file = new FileInfo(downLoadFile);
                // Compares the file on disk with the last reported total. A value of -1 from the
                // server skips the comparison.
                if (checkSize >= 0 && file.Length != checkSize)
                {
                    throw  new ApplicationException("下载文件大小不正确");
                }

                SetUpAliFaFaMessage("更新程序下载完成");

                // First cancellation checkpoint, after the download and before the restore point.
                // Cancellation is reported as an exception, so the completed handler takes its
                // error path and can close the form when closeAfterWorker is set.
                if (downAliFaFaWorker.CancellationPending)
                {
                    throw new ApplicationException("用户中止更新");
                }
                SetUpAliFaFaMessage("正在创建还原点");

                // The memo records the time, the current version and the target version. It is
                // stored with the restore point, so the restore page can show it later.
                string backUpMemo = string.Format("备份向导创建于{0}\r\n还原点阿里发发版本：{1}\r\n准备升级阿里发发至版本{2}",
                                                  DateTime.Now, 
                                                  GetCurrentAliFaFaVersion(),
                                                  aliFaFaUpInfo.Ver);


                // A restore point of the base directory is made before any file is overwritten, so
                // the restore flow can undo the update.
                BackUpProcess.ZipAliFaFa(AppDomain.CurrentDomain.BaseDirectory, backUpMemo);

                // Last checkpoint. After it, extraction into the base directory runs to its end.
                if (downAliFaFaWorker.CancellationPending)
                {
                    throw new ApplicationException("用户中止更新");
                }


                SetUpAliFaFaMessage("开始更新");

                // Extracts the downloaded zip over the base directory with the same call the
                // restore flow uses for backups.
                BackUpProcess.UnZipAliFaFa(AppDomain.CurrentDomain.BaseDirectory, downLoadFile);

                SetUpAliFaFaMessage("更新完成");
            }
            finally
            {
                // Runs on success, on failure and on abort. It re-enables the button and removes
                // the temp folder, together with the downloaded zip, recursively.
                downloadFileBut.SetControlEnable(true, true);
                if (Directory.Exists(tempDir))
                {
                    Directory.Delete(tempDir, true);
                }
            }
            #endregion
        }

        /// <summary>
        /// 单击阿里发发更新页面警告栏关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void upAliFaFaWarningBox_CloseClick(object sender, EventArgs e)
        {
            upAliFaFaWarningBox.Visible = false;
        }

        /// <summary>
        /// 更新阿里发发进度改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void downAliFaFaWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar becomes visible on the first report. A server that sends no length never
            // reports progress, so the bar stays hidden.
            downAliFaFaProgressBarX.Visible = true;
            downAliFaFaProgressBarX.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// 阿里发发更新完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void downAliFaFaWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Resets the spinner and buttons first, for both outcomes.
            UpAliFaFaFinished();

            // Errors include a user abort and a failed size check. The button is relabelled Update
            // so the user can try again.
            if (e.Error != null)
            {
                SetUpAliFaFaMessage("更新中止");

                ShowUpAliFaFaErrorMessage(e.Error.Message);
              

                SetControlText(downloadFileBut, "更新");
                ShowControl(downloadFileBut, true);
                // closeAfterWorker is set when the user chose to quit during a download. By the
                // time this handler runs the worker is no longer busy, so this Close passes
                // CanCloseForm.
                if (closeAfterWorker)
                {
                    Close();
                }
                return;
            }
            // Success enables Next to the finished page and disables Cancel.
            upAliFaFaPage.NextButtonEnabled = eWizardButtonState.Default;
            upAliFaFaPage.CancelButtonEnabled = eWizardButtonState.False;
            SetUpAliFaFaMessage("更新完成，请点击下一步结束。");

            var msg = "程序更新完成，您可以使用设置向导还原阿里发发至更新前版本";
            SetFinishedMessage(msg, msg);

            MessageBox.Show("阿里发发维护向导将被关闭以完成最后的更新");
            // The form closes only when the updater started. On failure, RunUpAliFaFaProcess has
            // already shown manual copy instructions, and the form stays open.
            if (RunUpAliFaFaProcess())
            {
                Close();
            }

        }

        /// <summary>
        /// 开始获取最新版本信息
        /// </summary>
        private void BeginGetNewAliFaFaInfo()
        {
            // RunWorkerAsync throws if the worker is still busy. It is called from page display,
            // with Back disabled during the check, and from Refresh, which is visible only after a
            // check has failed.
            getVerInfoWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 单击刷新按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getAliFaFaInfoBut_Click(object sender, EventArgs e)
        {
            BeginGetNewAliFaFaInfo();
        }

        /// <summary>
        /// 单击取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void upAliFaFaPage_CancelButtonClick(object sender, CancelEventArgs e)
        {
            Close();
        }
        delegate void SetControlTextHandle(Control ctrl,string text);

        private void SetControlText(Control ctrl,string text)
        {
            // A null control is ignored. Otherwise the call is posted to the UI thread when made
            // from a worker thread.
            if (ctrl == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new SetControlTextHandle(SetControlText), ctrl, text);
                return;
            }
            ctrl.Text = text;
        }

        private delegate void ShowControlHandle(Control ctrl ,bool show);

        private void ShowControl(Control ctrl, bool show)
        {
            if (ctrl == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                // The post is asynchronous, so the control's visibility changes after the caller
                // has moved on.
                BeginInvoke(new ShowControlHandle(ShowControl), ctrl, show);
                return;
            }
            ctrl.Visible = show;
        }

        private void SetControlEnable(Control ctrl, bool enable)
        {
            if (ctrl == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                // Reuses ShowControlHandle because the signature (Control, bool) matches.
                BeginInvoke(new ShowControlHandle(SetControlEnable), ctrl, enable);
                return;
            }
            ctrl.Enabled = enable;
        }

        /// <summary>
        /// 窗体关闭前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpgraderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every Close call and the window's close box pass through here. A false from
            // CanCloseForm keeps the form open.
            e.Cancel = !CanCloseForm();
        }

        /// <summary>
        /// 判断程序是否可以关闭
        /// </summary>
        /// <returns></returns>
        private bool CanCloseForm()
        {
            #region 判断是否可以关闭窗体
            // A version check or a download is running. The question defaults to No.
            if (getVerInfoWorker.IsBusy || downAliFaFaWorker.IsBusy)
            {
                if (MessageBox.Show("更新程序正在运行，您是否想退出程序？\r\n退出请按是，继续升级请按否",
                                    "警告",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes
                   )
                {

                    // The version check is only asked to cancel, and the form may close at once.
                    if (getVerInfoWorker.IsBusy)
                    {
                        getVerInfoWorker.CancelAsync();
                    }
                    if (downAliFaFaWorker.IsBusy)
                    {
                        //更新线程结束后再关闭，以免还原点或更新文件只写了一半
                        downAliFaFaWorker.CancelAsync();
                        // The form stays open for now. The download's completed handler closes it
                        // after the worker stops, either at a cancellation checkpoint or after a
                        // finished update.
                        closeAfterWorker = true;
                        return false;
                    }
                    return true;
                }

                return false;

            }
            // No cancellation is requested here. The answer is stored, and
            // zipAliFaFaWorker_RunWorkerCompleted closes the form when it is true. Answering No
            // resets an earlier Yes.
            if (zipAliFaFaWorker.IsBusy)
            {
                //还原点创建完成后再关闭，以免留下不完整的还原点
                closeAfterWorker = MessageBox.Show("程序当前正在创建还原点，您是否想退出程序？\r\n退出请按是，继续升级请按否",
                                     "警告",
                                     MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question,
                                     MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes;
                return false;
            }

            // A running restore cannot be interrupted. The form stays open until it ends.
            if (unZipAliFaFaWorker.IsBusy)
            {
                MessageBox.Show("当前正在还原阿里发发，你不能退出程序");
                return false;
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 显示压缩阿里发发时的错误信息
        /// </summary>
        /// <param name="msg"></param>
        private void ZipAliFaFaErrorMessage(string msg)
        {
            // Goes through the marshalling helpers, so it works from either thread. A null or
            // empty message hides the box.
            if (string.IsNullOrEmpty(msg))
            {
                ShowControl(zipAliFaFaWarningBox, false);
                return;
            }


            var formatMsg = string.Format(ErrMessageFormat, msg);
            SetControlText(zipAliFaFaWarningBox, formatMsg);
            ShowControl(zipAliFaFaWarningBox, true);
        }

        /// <summary>
        /// 单击备份阿里发发按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zipAliFaFaBut_Click(object sender, EventArgs e)
        {
            // Prevents a second start. The memo text is read here on the UI thread and passed as
            // the worker argument, so DoWork does not touch the text box.
            if (!zipAliFaFaWorker.IsBusy)
            {
                zipAliFaFaWorker.RunWorkerAsync(zipAliFaFaMemoTxt.Text);
            }
        }


        /// <summary>
        /// 阿里发发备份完成UI更改
        /// </summary>
        private void EndZipAliFaFaUI()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(EndZipAliFaFaUI));
                return;
            }
            // Next and Back stay disabled here. The success path of
            // zipAliFaFaWorker_RunWorkerCompleted enables Next afterwards.
            zipAliFaFaloadingCircle.Visible = false;
            zipAliFaFaloadingCircle.Active = false;

            zipAliFaFaPage.NextButtonEnabled = eWizardButtonState.False;
            zipAliFaFaPage.BackButtonEnabled = eWizardButtonState.False;
        }

        /// <summary>
        /// 开始阿里发发备份UI更改
        /// </summary>
        private void BeginZipAliFaFaUI()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(BeginZipAliFaFaUI));
                return;
            }
            // The create button is disabled and re-enabled only on error. After a success, one
            // visit to the page makes at most one restore point.
            SetControlEnable(zipAliFaFaBut, false);
            // Clears any error left from an earlier failed attempt.
            ZipAliFaFaErrorMessage(null);
            zipAliFaFaloadingCircle.Active = true;
            zipAliFaFaloadingCircle.Visible = true;

            zipAliFaFaPage.NextButtonEnabled = eWizardButtonState.False;
            zipAliFaFaPage.BackButtonEnabled = eWizardButtonState.False;
        }

        /// <summary>
        /// 阿里发发备份
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zipAliFaFaWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BeginZipAliFaFaUI();
            SetControlText(zipAliFaFaMessageLab, "开始创建还原点");
            // e.Argument is the memo text captured when the button was clicked.
            string memo = string.Format("备份向导创建于{0}\r\n还原点阿里发发版本：{1}\r\n备注：\r\n{2}",
                                    System.DateTime.Now,
                                    GetCurrentAliFaFaVersion(),
                                    e.Argument
                                    );
            //备份阿里发发
            BackUpProcess.ZipAliFaFa(AppDomain.CurrentDomain.BaseDirectory, memo);
        }

        /// <summary>
        /// 阿里发发备份完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zipAliFaFaWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If the user chose to quit while this was running, the form closes before the result
            // is shown. The flag is checked ahead of e.Error, so the result is not shown in that
            // case.
            EndZipAliFaFaUI();
            if (closeAfterWorker)
            {
                Close();
                return;
            }
            if (e.Error != null)
            {
                SetControlText(zipAliFaFaMessageLab, "创建还原点中止");
                ZipAliFaFaErrorMessage(e.Error.Message);
                //可以重试
                SetControlEnable(zipAliFaFaBut, true);
                return;
            }
            // Success enables Next to the finished page and disables Cancel, so the flow can only
            // end through the finished page.
            SetControlText(zipAliFaFaMessageLab, "创建还原点成功，请点击下一步完成操作");
            zipAliFaFaPage.NextButtonEnabled = eWizardButtonState.Default;
            zipAliFaFaPage.CancelButtonEnabled = eWizardButtonState.False;

            var msg = "创建还原点成功，您可以使用设置向导将阿里发发还原至创建还原点时的状态";
            SetFinishedMessage(msg, msg);
        }

        /// <summary>
        /// 阿里发发备份页面显示后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zipAliFaFaPage_AfterPageDisplayed(object sender, WizardPageChangeEventArgs e)
        {
            // Next is disabled until a restore point has been created on this visit.
            zipAliFaFaPage.NextButtonEnabled = eWizardButtonState.False;
        }

        /// <summary>
        /// 阿里发发备份页面取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zipAliFaFaPage_CancelButtonClick(object sender, CancelEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 结束页面单击完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void finishedPage_FinishButtonClick(object sender, CancelEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 设置结束时的提示信息
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        private void SetFinishedMessage(string title, string message)
        {
            // Title goes to the finished page's header description and message to its body label.
            // Every caller passes the same text for both.
            finishedPage.PageDescription = title;
            FinishedMessageLab.Text = message;
        }

        /// <summary>
        /// 还原阿里发发页面显示后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void unZipAliFaFaPage_AfterPageDisplayed(object sender, WizardPageChangeEventArgs e)
        {

            // Next stays disabled until a restore succeeds. The backup list is rebuilt on each
            // display, so restore points created earlier in the session appear.
            unZipAliFaFaPage.NextButtonEnabled = eWizardButtonState.False;
            var current = GetAllZipAliFaFaFileInfo();
            // ShowSelectDateInfo filters this cached list. It is not read from disk again.
            _currZipAliFaFaFileInfos.Clear();
            _currZipAliFaFaFileInfos.AddRange(current);
            //设置日历中高亮显示的日期
            var dates = new DateTime[current.Count];
            for (int i = 0; i < current.Count; i++)
            {
                dates[i] = current[i].CreateDate;
            }
            monthCalendar.BoldedDates = dates;
            // Finds the latest day that has a backup. Comparison is by day only, so for two
            // backups on the same latest day the first one found is kept; SetDate uses only its
            // day.
            DateTime maxdate=DateTime.MinValue;
            foreach (var dateTime in dates)
            {
                if (dateTime.Date > maxdate.Date)
                {
                    maxdate = dateTime;
                }
            }
            // With no backups, the calendar opens on today and the list stays empty.
            if (maxdate == DateTime.MinValue)
            {
                maxdate = DateTime.Now;
            }
            // SetDate moves the calendar without a user selection, so the list is filled by the
            // explicit call below.
            monthCalendar.SetDate(maxdate);
            ShowSelectDateInfo(maxdate);
        }

        /// <summary>
        /// 获取所有的压缩文件信息
        /// </summary>
        /// <returns></returns>
        private static List<ZipAliFaFaFileInfo> GetAllZipAliFaFaFileInfo()
        {
            var zipAliFaFaFileInfos = new List<ZipAliFaFaFileInfo>(13);
            var backFiles = BackUpProcess.GetBackUpFiles(AppDomain.CurrentDomain.BaseDirectory);
            foreach (var file in backFiles)
            {
                // The file name without extension must match the exact year-month-day
                // hour-minute-second pattern below. Files that do not match are skipped silently
                // and never appear in the calendar.
                var timeName =  Path.GetFileNameWithoutExtension(file);
                DateTime datetime;
                if (!DateTime.TryParseExact(timeName,
                    "yyyy年MM月dd日 HH时mm分ss秒",
                    null,
                    DateTimeStyles.None,
                    out datetime))
                {
                    continue;   
                }
                // The memo is read from the zip file's comment, which is where the text written
                // when the restore point was made appears.
                var info = new ZipAliFaFaFileInfo
                               {
                                   CreateDate = datetime,
                                   FilePath = file,
                                   //获取备忘录
                                   Memo = FileUnZiper.GetZipFileComment(file)
                               };
                zipAliFaFaFileInfos.Add(info);
            }

            return zipAliFaFaFileInfos;
        }


        /// <summary>
        /// 单击日历时，显示当前单击的日期创建的阿里发发备份
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monthCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            // With MaxSelectionCount 1, e.Start is the single day the user clicked.
            ShowSelectDateInfo(e.Start);
        }

        /// <summary>
        /// 显示当前时间创建的还原信息
        /// </summary>
        /// <param name="date"></param>
        private void ShowSelectDateInfo(DateTime date)
        {
            // The column header shows the chosen day.
            zipDateCol.Text = date.ToString("yyyy年MM月dd日");
            zipListViewEx.Items.Clear();

            foreach (var info in _currZipAliFaFaFileInfos)
            {
                // Only backups whose date part equals the chosen day are listed, whatever their
                // time.
                if (info.CreateDate.Date != date.Date)
                {
                    continue;
                }
                // Each item's text is the file name and its Tag is the full info object. Both the
                // selection handler and GetSelectZipAliFaFaInfo read the Tag.
                var item = zipListViewEx.Items.Add(Path.GetFileNameWithoutExtension(info.FilePath));

                item.Tag = info;
            }

            // Selects the last listed item, which follows the order GetBackUpFiles returned. The
            // selection change then fills the memo label.
            if (zipListViewEx.Items.Count > 0)
            {
                zipListViewEx.SelectedIndices.Clear();

                zipListViewEx.SelectedIndices.Add(zipListViewEx.Items.Count - 1);
            }
        }

        /// <summary>
        /// 当前选择项改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zipListViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection also raises this event, and with no item selected the memo
            // label keeps its current text.
            if (zipListViewEx.SelectedItems == null || zipListViewEx.SelectedItems.Count <= 0)
            {
                return;
            }
            var info = zipListViewEx.SelectedItems[0].Tag as ZipAliFaFaFileInfo;
            if (info != null)
            {
                zipAliFaFaMemoLab.Text = info.Memo;
            }
        }

        /// <summary>
        /// 列表大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zipListViewEx_SizeChanged(object sender, EventArgs e)
        {
            // Fits the single column to the client width less one pixel; for example, 246 gives
            // 245. Returning on an equal width avoids redundant resizes and repaints.
            var width = zipListViewEx.ClientSize.Width - 1;
            if (zipDateCol.Width == width)
            {
                return;
            }
            zipDateCol.Width = width;
            zipListViewEx.Invalidate();
        }

        /// <summary>
        /// 单击还原页面取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void unZipAliFaFaPage_CancelButtonClick(object sender, CancelEventArgs e)
        {
            Close();
        }

        private delegate ZipAliFaFaFileInfo GetSelectZipAliFaFaInfoHandle();

        /// <summary>
        /// 获取当前选择的记录
        /// </summary>
        /// <returns></returns>
        private ZipAliFaFaFileInfo GetSelectZipAliFaFaInfo()
        {
            if (InvokeRequired)
            {
                // Called from the restore worker thread. Invoke blocks until the UI thread
                // answers, which lets the value come back. Exceptions thrown on the UI side return
                // to the worker and become e.Error.
                return Invoke(new GetSelectZipAliFaFaInfoHandle(GetSelectZipAliFaFaInfo)) as ZipAliFaFaFileInfo;
            }

            if (zipListViewEx.SelectedItems == null || zipListViewEx.SelectedItems.Count == 0)
            {
                // Restoring without a selection ends the worker with this message, which is shown
                // in the restore warning box.
                throw new ApplicationException("请选择一个还原点");
            }
            var info = zipListViewEx.SelectedItems[0].Tag as ZipAliFaFaFileInfo;
            if (info == null)
            {
                throw new ApplicationException("无效的还原点信息");
            }
            return info;
        }
        /// <summary>
        /// 还原阿里发发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void unZipAliFaFaWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BeginUnZipUI();

            // The selection is fixed before extraction begins, so later clicks in the list do not
            // affect this run.
            var info = GetSelectZipAliFaFaInfo();

            SetControlText(unzipMessage, "开始还原阿里发发至" + info.CreateDate);

            // Extracts the chosen backup over the base directory.
            BackUpProcess.UnZipAliFaFa(AppDomain.CurrentDomain.BaseDirectory, info.FilePath);
            
        }

        /// <summary>
        /// 进行阿里发发还原
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void unZipBut_Click(object sender, EventArgs e)
        {           
            // Prevents a second restore while one is running.
            if (!unZipAliFaFaWorker.IsBusy)
            {
                unZipAliFaFaWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 开始阿里发发还原前UI
        /// </summary>
        private void BeginUnZipUI()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(BeginUnZipUI));
                return;
            }
 
            // Only the spinner is changed. The restore button and the list stay enabled while the
            // restore runs.
            unZipLoadingCircle.Active = true;
            unZipLoadingCircle.Visible = true;

        
        }

        /// <summary>
        /// 结束阿里发发UI
        /// </summary>
        private void EndUnZipUI()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(EndUnZipUI));
                return;
            }

            unZipLoadingCircle.Active = false;
            unZipLoadingCircle.Visible = false;
        }

        /// <summary>
        ///显示阿里发发还原出错
        /// </summary>
        /// <param name="msg"></param>
        private void SetUnZipErrorMessage(string msg)
        {
            // A null or empty message hides the box. Otherwise the message text is shown as it is,
            // without ErrMessageFormat.
            if (string.IsNullOrEmpty(msg))
            {
                ShowControl(unZipWarningBox, false);
                return;
            }
            SetControlText(unZipWarningBox, msg);
            ShowControl(unZipWarningBox, true);
        }

        /// <summary>
        /// 阿里发发还原完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void unZipAliFaFaWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on both outcomes: it stops the spinner and marks the restore as ended.
            EndUnZipUI();
            SetControlText(unzipMessage, "阿里发发还原结束");
            if (e.Error != null)
            {
                SetUnZipErrorMessage(e.Error.Message);
                return;
            }
            // Success enables Next to the finished page.
            unZipAliFaFaPage.NextButtonEnabled = eWizardButtonState.Default;
            var msg = "阿里发发还原成功";
            SetFinishedMessage(msg, msg);

            MessageBox.Show("阿里发发维护向导将被关闭以完成最后的更新");
            // Same ending as the update flow: the form closes only when the updater process
            // starts.
            if (RunUpAliFaFaProcess())
            {
                Close();
            }
            
        }

        /// <summary>
        /// 进行更新阿里发发程序
        /// </summary>
        /// <returns></returns>
        private static bool RunUpAliFaFaProcess()
        {
            // Starts UpAliFaFaProcess.exe from the AliFaFaUpFiles subfolder of the base directory,
            // with that folder as the working directory. It does not wait for the process. It
            // returns true once the process has started, and false after showing manual copy
            // instructions when Process.Start throws.
            string currDir = AppDomain.CurrentDomain.BaseDirectory;
            string upDir = Path.Combine(currDir, "AliFaFaUpFiles");

            string upProgram = Path.Combine(upDir, "UpAliFaFaProcess.exe");
            try
            {
                // The base directory is passed, wrapped in double quotes, as the only command-line
                // argument.
                var info = new ProcessStartInfo(upProgram, '\"'+currDir+'\"') { WorkingDirectory = upDir };
                Process.Start(info);
                return true;
            }
            catch (Exception exception)
            {
                MessageBox.Show("升级时发生了一些错误，" + exception.Message + "\r\n请手工复制\r\n" + upDir + "中的文件到\r\n" + currDir + "中以完成升级");
                return false;
            }
        }

        /// <summary>
        /// 单击阿里发发还原页面提示信息条上的关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void unZipWarningBox_CloseClick(object sender, EventArgs e)
        {
            // Hides the restore warning. It is shown again on the next failed restore.
            unZipWarningBox.Visible = false;
        }
    }
}
