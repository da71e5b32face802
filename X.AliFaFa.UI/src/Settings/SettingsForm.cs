/*
 * Loads the current user's settings from the shared AliFaFaManager.Manager.Settings into the
 * dialog's inputs on Load, and writes them back when OK is clicked. The OK handler copies every
 * input into that same SettingsManager object before calling SaveSettings. If saving throws, the
 * in-memory settings already hold the new values, and the dialog stays open with an error message.
 * DialogResult is set to OK only after a successful save.
 */
using System;
using System.Windows.Forms;
using log4net;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Settings;

namespace X.AliFaFa.UI.Settings
{
    /// <summary>
    ///     显示并保存当前用户的设置（AliFaFaManager.Manager.Settings）
    /// </summary>
    public partial class SettingsForm : Form
    {
        private readonly ILog _log = LogManager.GetLogger(typeof(SettingsForm));

        public SettingsForm()
        {
            InitializeComponent();
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            SettingsManager settings = AliFaFaManager.Manager.Settings;
            // The timeout is a TimeSpan shown in whole minutes, and the cast truncates, so 90.5
            // minutes shows as 90.
            timeOutInput.Value = (int)settings.ReporstTimeOut.TotalMinutes;
            // 只用时刻：日期部分可能是 DateTime.MinValue，超出输入框的范围
            beginTimeInput.Value = DateTime.Today + settings.ResportBeginTime.TimeOfDay;
            endTimeInput.Value = DateTime.Today + settings.ResportEndTime.TimeOfDay;
            spanTimeInput.Value = DateTime.Today + settings.ResportTimeSpan.TimeOfDay;
            disableAutoUpdatePlansCheckX.Checked = settings.DisableAutoUpdatePlans;
            autoLoginCheckX.Checked = settings.AutoLogin;
            autoStartCheckX.Checked = settings.AutoStart;
        }

        private void okButX_Click(object sender, EventArgs e)
        {
            SettingsManager settings = AliFaFaManager.Manager.Settings;
            // Whole minutes from the input round-trip exactly with the cast done on Load.
            settings.ReporstTimeOut = TimeSpan.FromMinutes(timeOutInput.Value);
            // The full DateTime from the input, including today's date, is stored; Load reads back
            // only TimeOfDay, so the stored date part is ignored.
            settings.ResportBeginTime = beginTimeInput.Value;
            settings.ResportEndTime = endTimeInput.Value;
            settings.ResportTimeSpan = spanTimeInput.Value;
            settings.DisableAutoUpdatePlans = disableAutoUpdatePlansCheckX.Checked;
            settings.AutoLogin = autoLoginCheckX.Checked;
            settings.AutoStart = autoStartCheckX.Checked;
            try
            {
                settings.SaveSettings();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                _log.Error("保存设置失败", ex);
                MessageBox.Show("保存设置失败，" + ex.Message, "设置", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
