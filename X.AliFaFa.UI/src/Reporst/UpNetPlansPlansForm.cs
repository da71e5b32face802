/*
 * "从服务器更新计划": downloads the user's plan file from the plans host and imports it now,
 * through ProductPlanNetManager.UpdatePlans on a BackgroundWorker started when the form is shown.
 * Every message the manager sends is listed as it comes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.AliProducts.PlansUpdater;

namespace X.AliFaFa.UI.Reporst
{
    /// <summary>
    /// 从服务器更新计划
    /// </summary>
    public partial class UpNetPlansPlansForm : Form
    {
        public UpNetPlansPlansForm()
        {
            InitializeComponent();
        }

        private void UpNetPlansPlansForm_Shown(object sender, EventArgs e)
        {
            updateBackgroundWorker.RunWorkerAsync();
        }

        private void updateBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var manager = new ProductPlanNetManager(AliFaFaManager.Manager.LoginedUser.AliName);
            manager.OnProductPlanUpdateMessage += manager_OnProductPlanUpdateMessage;
            manager.UpdatePlans();
        }

        private void manager_OnProductPlanUpdateMessage(object sender, ProductPlanMessageEventArgs e)
        {
            AddMessage(e.Message);
        }

        private void AddMessage(string message)
        {
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker) (() => AddMessage(message)));
                return;
            }
            messageListBox.Items.Add(DateTime.Now.ToString("HH:mm:ss ") + message);
        }

        private void updateBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null) AddMessage("更新计划时发生错误：" + e.Error.Message);
            closeButX.Enabled = true;
        }

        private void closeButX_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
