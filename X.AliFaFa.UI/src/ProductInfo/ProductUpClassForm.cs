/*
 * "更新商品类目": looks up the marketplace class of each product in UpAliProductInfos through
 * UpProductClassProcess, one after another on a BackgroundWorker that starts when the form is
 * shown, and stores each class found as the product's Memo. Each row shows the class or the
 * error; closing the form stops after the current lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.AliProduct;

namespace X.AliFaFa.UI.ProductInfo
{
    /// <summary>
    /// 更新商品类目
    /// </summary>
    public partial class ProductUpClassForm : Form
    {
        public ProductUpClassForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 需要更新类目的商品
        /// </summary>
        public List<AliProductInfo> UpAliProductInfos { get; } = new List<AliProductInfo>();

        private void ProductUpClassForm_Load(object sender, EventArgs e)
        {
            foreach (var info in UpAliProductInfos)
            {
                productsListView.Items.Add(new ListViewItem(new[] {info.Title, "等待"}));
            }
            // Math.Max keeps Maximum at 1 or more, so an empty list still gives a valid bar. With
            // three products, the bar reaches 3 after the last report.
            upProgressBarX.Maximum = Math.Max(1, UpAliProductInfos.Count);
        }

        private void ProductUpClassForm_Shown(object sender, EventArgs e)
        {
            // Starting in Shown lets the rows from Load appear first. The worker gets a copy, so
            // later changes to UpAliProductInfos do not affect the loop, and index i still matches
            // the row Load added for that item.
            upClassBackgroundWorker.RunWorkerAsync(new List<AliProductInfo>(UpAliProductInfos));
        }

        private void upClassBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var infos = (List<AliProductInfo>) e.Argument;
            for (var i = 0; i < infos.Count; i++)
            {
                // Cancellation is checked only between products, so a lookup already running
                // finishes, and its class is still stored.
                if (upClassBackgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                string classText;
                try
                {
                    var className = UpProductClassProcess.UpClass(infos[i].ID);
                    AliFaFaManager.Manager.ProductManager.SetProductClass(className, infos[i]);
                    classText = className;
                }
                catch (Exception ex)
                {
                    classText = "失败：" + ex.Message;
                }
                // The index i travels as ProgressPercentage and is not a percentage. For example,
                // the third product (i = 2) updates row 2 and sets the bar to 3.
                upClassBackgroundWorker.ReportProgress(i, classText);
            }
        }

        private void upClassBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports queued before the form was disposed can still arrive; they are dropped here.
            if (IsDisposed) return;
            productsListView.Items[e.ProgressPercentage].SubItems[1].Text = (string) e.UserState;
            upProgressBarX.Value = e.ProgressPercentage + 1;
        }

        private void upClassBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed) return;
            stateLabelX.Text = e.Cancelled ? "用户取消" : "更新完成";
        }

        private void ProductUpClassForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // CancelAsync only sets CancellationPending, so the form closes at once while the
            // worker finishes its current product.
            if (upClassBackgroundWorker.IsBusy) upClassBackgroundWorker.CancelAsync();
        }

        private void closeButX_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
