/*
 * "立即重发": reposts the given products at once through RepostManager.BeginRepostProducts and
 * lists each one with its state, which the manager's begin and finish events fill in as they
 * arrive (from any thread). The products are submitted from a pool thread, since a safe-mode repost
 * waits for the browser, which reports on the UI thread. Products must be set before the form is
 * shown; MainForm shows it modeless.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Reporst;

namespace X.AliFaFa.UI.Reporst
{
    /// <summary>
    /// 立即重发
    /// </summary>
    public partial class ReporstForm : Form
    {
        private int finishedCount;
        private int successCount;

        public ReporstForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 需要重发的商品
        /// </summary>
        public List<AliProductInfo> Products { get; set; }

        private static RepostManager Reposter
        {
            get { return AliFaFaManager.Manager.RepostManager; }
        }

        private void ReporstForm_Load(object sender, EventArgs e)
        {
            foreach (var product in Products)
            {
                var item = new ListViewItem(new[] {product.Title, "等待", "", ""}) {Tag = product.ID};
                productsListView.Items.Add(item);
            }
            ShowCount();
        }

        /// <summary>
        /// Subscribes before submitting, so no event of these reposts is missed.
        /// </summary>
        private void ReporstForm_Shown(object sender, EventArgs e)
        {
            Reposter.OnRepostBegin += Reposter_OnRepostBegin;
            Reposter.OnRepostFinished += Reposter_OnRepostFinished;
            var ids = new List<int>(Products.Count);
            foreach (var product in Products) ids.Add(product.ID);
            ThreadPool.QueueUserWorkItem(delegate { Reposter.BeginRepostProducts(ids); });
        }

        private void ReporstForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Reposter.OnRepostBegin -= Reposter_OnRepostBegin;
            Reposter.OnRepostFinished -= Reposter_OnRepostFinished;
        }

        private void Reposter_OnRepostBegin(object sender, RepostProcessEventArgs e)
        {
            if (e != null) ShowState(e, false);
        }

        private void Reposter_OnRepostFinished(object sender, RepostProcessEventArgs e)
        {
            if (e != null) ShowState(e, true);
        }

        /// <summary>
        /// Updates the row of e.ID on the UI thread; events of other products are ignored.
        /// </summary>
        private void ShowState(RepostProcessEventArgs e, bool finished)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated) BeginInvoke((MethodInvoker) (() => ShowState(e, finished)));
                return;
            }
            foreach (ListViewItem item in productsListView.Items)
            {
                if (!(item.Tag is int id) || id != e.ID) continue;
                if (!finished)
                {
                    item.SubItems[1].Text = "正在重发";
                    continue;
                }
                if (item.SubItems[2].Text.Length > 0) continue;
                item.SubItems[1].Text = e.Success ? "成功" : "失败";
                item.SubItems[2].Text = e.CostTimeString;
                item.SubItems[3].Text = e.Success ? e.Message : e.Error.Message;
                finishedCount++;
                if (e.Success) successCount++;
            }
            ShowCount();
        }

        private void ShowCount()
        {
            stateLabelX.Text = string.Format("共{0}条，已完成{1}条，成功{2}条", productsListView.Items.Count, finishedCount, successCount);
        }

        private void closeButX_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
