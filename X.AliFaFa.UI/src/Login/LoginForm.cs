/*
 * Runs the login dialog: it reads an account name, an account password and a product registration
 * code, checks them on a BackgroundWorker, and closes with DialogResult.OK once the session is set
 * up. Login reads the trimmed inputs, starts the worker and locks the inputs. DoWork validates the
 * fields, gets a product record from the local store or, failing that, remotely, then signs in
 * through LoginHelpForm. RunWorkerCompleted either shows the error or saves the account and
 * initializes AliFaFaManager. On load, saved accounts fill the combo box, and selecting one fills
 * the fields and may start a login at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;
using X.AliFaFa.UI.Miscellaneous;
using X.AliFaFa.UI.WebBrowser;
using X.CommLib;
using X.AliFaFa.Data;
using X.AliFaFa.Data.AliFaFaProduct;
using X.AliFaFa.Data.User;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Account;
using X.AliFaFa.Funcs.AliFaFaProduct;
using X.AliFaFa.Funcs.Miscellaneous;
using X.AliFaFa.Funcs.Settings;
using X.AliFaFa.Funcs.WebBrowser;
using X.CommLib.Miscellaneous;

namespace X.AliFaFa.UI.Login
{
    public partial class LoginForm : Form
    {
        /// <summary>
        /// Used only when a failure happens after sign-in succeeds.
        /// </summary>
        private readonly ILog _log = null;

        public LoginForm()
        {
            _log = LogManager.GetLogger(GetType());

            InitializeComponent();
        }

        /// <summary>
        /// The control texts are read here, before the worker starts, so DoWork gets a
        /// LoginUserInfo and never touches the controls.
        /// </summary>
        protected void Login()
        {
            SetMessage(false, "");

            loadingCircle.Active = true;
            loadingCircle.Visible = true;
            var args = new LoginUserInfo
                {
                    AliName = aliNameBoxEx.Text.Trim(),
                    AliPass = aliPassTextX.Text.Trim(),
                    AliFaFaPass = aliFaFaPassTextX.Text.Trim()
                };
            
            // RunWorkerAsync throws InvalidOperationException if the worker is still busy, so this
            // relies on the inputs and the login button being locked until the previous run
            // completes.
            LoginWorker.RunWorkerAsync(args);

            // Only the inputs and the login button are disabled. Cancel and the links stay active
            // while the worker runs.
            LockCtrls(true);
        }

        private void loginButX_Click(object sender, EventArgs e)
        {
            Login();
        }
        private delegate void LockCtrlsHandle(bool locked);
        /// <summary>
        /// Off the UI thread this posts itself through BeginInvoke and returns at once, so the
        /// change is applied later, not by the time the call returns.
        /// </summary>
        private void LockCtrls(bool locked)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new LockCtrlsHandle(LockCtrls), locked);
                return;
            }

            aliNameBoxEx.Enabled = !locked;
            aliPassTextX.Enabled = !locked;
            aliFaFaPassTextX.Enabled = !locked;
            loginButX.Enabled = !locked;
        }

        /// <summary>
        /// Runs on the worker thread. Any exception thrown here ends the work and arrives as
        /// e.Error in RunWorkerCompleted, whose Message is shown in red, so these exception texts
        /// are what the user reads.
        /// </summary>
        private void LoginWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var info = e.Argument as LoginUserInfo;
            SetMessage(false, "正在启动");
            if (info == null)
            {
                throw new ApplicationException("错误的登陆信息");
            }

            if (string.IsNullOrEmpty(info.AliName))
            {
                throw new ApplicationException("诚信通帐号不能为空");
            }

            if (string.IsNullOrEmpty(info.AliPass))
            {
                throw new ApplicationException("诚信通密码不能为空");
            }

            if (string.IsNullOrEmpty(info.AliFaFaPass))
            {
                throw new ApplicationException("阿里发发注册号不能为空");
            }

            // Refuses a second session for an account the manager already reports as logged in.
            if (AliFaFaManager.IsLogin(info.AliName))
            {
                throw new ApplicationException("你已经使用" + info.AliName + "登录阿里发发");
            }

            SetMessage(false, "检测产品注册号");
            AliFaFaBuyerMsg aliFaFaBuyerMsg = null;
            //先从本地获取，少走网络，少给服务器带来压力
            LoginUserInfo localuserInfo = LocalAccountManager.GetAccount(info.AliName);
            // A cached record is kept only if it is unexpired and its stored code equals the
            // entered code by ordinal comparison. For example, a code that differs only in letter
            // case fails the match, and the record is fetched again.
            if (localuserInfo != null && localuserInfo.AliFaFaBuyerMsg != null)
            {
                aliFaFaBuyerMsg = localuserInfo.AliFaFaBuyerMsg;
                if (aliFaFaBuyerMsg.IsExpire)
                {
                    aliFaFaBuyerMsg = null;
                }
                if (string.CompareOrdinal(localuserInfo.AliFaFaBuyerMsg.AliFaFaPass, info.AliFaFaPass) != 0)
                {
                    aliFaFaBuyerMsg = null;
                }
            }

            //如果本地获取的信息无效，从网站获取。
            if (aliFaFaBuyerMsg == null)
            {
                // The edition flag is passed to the lookup. Whether cached or fetched, the record
                // goes through the expiry check below.
                aliFaFaBuyerMsg = AliFaFaBuyerFuncs.GetAliFaFaBuyerInfo(info.AliName, info.AliFaFaPass, AliFaFaManager.InternationalEdition);
            }
            
            if (aliFaFaBuyerMsg.IsExpire)
            {
                throw new ApplicationException("产品已经过期");
            }

            SetMessage(false, "开始登录阿里巴巴");
            // The site sign-in runs only after the product check passes, so an expired product
            // never reaches it.
            var result = LoginHelpForm.Login(info.AliName, info.AliPass);
            if (!result.Success)
            {
                throw new ApplicationException("登录阿里巴巴失败");
            }

            SetMessage(false, "登录完成");
            // The same LoginUserInfo that came in as the argument is returned as e.Result, now
            // carrying the product record.
            info.AliFaFaBuyerMsg = aliFaFaBuyerMsg;
            e.Result = info;
        }

        private delegate void SetMessageHandle(bool isError, string msg);
        /// <summary>
        /// isError chooses between red and the default control text colour. The method marshals its
        /// call the same way LockCtrls does, so the worker can call it.
        /// </summary>
        private void SetMessage(bool isError, string msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetMessageHandle(SetMessage), isError, msg);
                return;
            }

            messageLab.Text = msg;
            messageLab.ForeColor = isError ? Color.Red : Color.FromKnownColor(KnownColor.ControlText);
        }

        /// <summary>
        /// The spinner is hidden and the controls are unlocked before any outcome is checked. This
        /// way an error, an invalid result or a failed initialization all leave the form ready to
        /// retry.
        /// </summary>
        private void LoginWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            loadingCircle.Visible = false;
            loadingCircle.Active = false;
            LockCtrls(false);
            if (e.Error != null)
            {
                SetMessage(true, e.Error.Message);
                return;
            }

            var info = e.Result as LoginUserInfo;
            if (info == null || info.AliFaFaBuyerMsg == null)
            {
                SetMessage(true, "无效的注册信息");
                return;
            }
            // The account is stored only when the save-account box is checked. SavePass is copied
            // from the other checkbox at that moment.
            if (saveAccountCheckX.Checked)
            {
                info.SavePass = savePassCheckX.Checked;
                LocalAccountManager.SaveAccount(info);
            }
            
            try
            {
                // If initialization throws, the dialog stays open and the error is logged and
                // shown. The account may already have been saved above.
                AliFaFaManager.Manager.InitManager(info);
                EndLoginDialog();
            }
            catch (Exception ex)
            {
                _log.Error("登录结束后发生一些错误", ex);
                SetMessage(true, "登录过程发生了一些错误，" + ex.Message + "，请重试");
            }
            
        }

        /// <summary>
        /// Setting DialogResult on a form shown modally closes it and returns OK to the caller.
        /// </summary>
        protected void EndLoginDialog()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(EndLoginDialog));
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Needs a non-empty name and a Yes confirmation. It then clears the saved data and all
        /// three fields. The loop breaks right after Remove, so enumeration does not continue over
        /// the changed collection, and only the first case-insensitive match is removed.
        /// </summary>
        private void cleanAccountLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string name = aliNameBoxEx.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            if (MessageBox.Show(string.Format("您确认清除账号{0}的信息吗？", name), "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            LocalAccountManager.CleanAccount(name);
            aliNameBoxEx.Text = "";
            aliPassTextX.Text = "";
            aliFaFaPassTextX.Text = "";

            foreach (var item in aliNameBoxEx.Items)
            {
                var account = item as LoginUserInfo;
                if (account != null && string.Compare(account.AliName, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    aliNameBoxEx.Items.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// The configured auto-login user is preselected by a case-insensitive name match;
        /// otherwise the first item is selected. Setting SelectedItem raises SelectedIndexChanged,
        /// which can start a login while the form is still loading.
        /// </summary>
        private void LoginForm_Load(object sender, EventArgs e)
        {
            Text = BuildTitle(Text);
            aliNameBoxEx.Items.Clear();
            List<LoginUserInfo> accounts = LocalAccountManager.GetAccounts();
            foreach (var account in accounts)
            {
                aliNameBoxEx.Items.Add(account);
            }
            string aliName = SettingsManager.SystemAutoLoginUser();
            bool found = false;
            if (!string.IsNullOrEmpty(aliName))
            {
                foreach (var item in accounts)
                {
                    if (string.Compare(item.AliName, aliName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        aliNameBoxEx.SelectedItem = item;
                        found = true;
                        break;
                    }
                }
            }
            if (!found && aliNameBoxEx.Items.Count > 0)
            {
                aliNameBoxEx.SelectedItem = aliNameBoxEx.Items[0];
            }

            SingleInstance.SetWindowTop(Handle);
        }

        /// <summary>
        /// Example: the domestic edition with SafeMode on gives the original title, then "[ 国内版 ]",
        /// then "安全模式", then Application.ProductVersion, joined by single spaces. The safe-mode
        /// marker is never added for the international edition.
        /// </summary>
        private string BuildTitle(string title)
        {
            List<string> titles = new List<string>();
            titles.Add(title);

            titles.Add(AliFaFaManager.InternationalEdition ? "[ 国际版 ]" : "[ 国内版 ]");

            if (!AliFaFaManager.InternationalEdition 
                && AliFaFaManager.SafeMode)
            {
                titles.Add("安全模式");
            }

            titles.Add(Application.ProductVersion);

            return string.Join(" ", titles.ToArray());
        }

        /// <summary>
        /// Both passwords are cleared before refilling. The registration code is always restored,
        /// but the account password only when it was saved or the system auto-start setting is on.
        /// If the user's AutoLogin or system auto-start is set, the password is filled and Login
        /// runs immediately.
        /// </summary>
        private void aliNameBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            aliPassTextX.Text = "";
            aliFaFaPassTextX.Text = "";
            var loginUserInfo = aliNameBoxEx.SelectedItem as LoginUserInfo;
            if (loginUserInfo == null)
            {
                return;
            }
            aliFaFaPassTextX.Text = loginUserInfo.AliFaFaPass;
            if (loginUserInfo.SavePass || SettingsManager.SystemAutoStart())
            {
                aliPassTextX.Text = loginUserInfo.AliPass;
            }
            savePassCheckX.Checked = loginUserInfo.SavePass;
            saveAccountCheckX.Checked = true;
            if (!string.IsNullOrEmpty(aliNameBoxEx.Text))
            {
                aliPassTextX.Focus();
            }
            var settings = SettingsManager.LoadUserSettings(loginUserInfo.AliName);
            if (!settings.AutoLogin && !SettingsManager.SystemAutoStart())
            {
                return;
            }
            aliPassTextX.Text = loginUserInfo.AliPass;
            Login();
        }

        /// <summary>
        /// Typing in the name box clears both other fields, so credentials loaded for a selected
        /// account are not sent along with a different typed name.
        /// </summary>
        private void aliNameBoxEx_KeyPress(object sender, KeyPressEventArgs e)
        {
            aliPassTextX.Text = "";
            aliFaFaPassTextX.Text = "";
        }


        private void aliFaFaintroductiveLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrlFuncs.OpenUrl("http://www.product-home.example/new/index.html");
        }




        private void regAliFaFaLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrlFuncs.OpenUrl("http://www.product-home.example/new/pay.asp.html");
        }

        /// <summary>
        /// A missing upgrader file and a failure to start it both end in the same message box,
        /// which shows the exception message.
        /// </summary>
        private void updateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var upgraderFile = Path.Combine(AppPathBase.RunPath, "AliFaFaUpgrader.exe");
            try
            {
                if (!File.Exists(upgraderFile))
                {
                    throw new FileNotFoundException("更新程序不存在", upgraderFile);
                }
                Process.Start(upgraderFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("启动更新程序失败。{0}{1}", Environment.NewLine, ex.Message),
                                "更新失败", MessageBoxButtons.OK);
            }
        }
    }
}
