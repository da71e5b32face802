/*
 * Today's repost summary: the counts of reposts, successes and failures from today's repost
 * history, and one row per repost with its product, result and cost.
 */
using System;
using System.Windows.Forms;
using X.AliFaFa.Funcs;

namespace X.AliFaFa.UI.Reporst
{
    /// <summary>
    /// 今日重发统计
    /// </summary>
    public partial class SmallReportForm : Form
    {
        public SmallReportForm()
        {
            InitializeComponent();
        }

        private void SmallReportForm_Load(object sender, EventArgs e)
        {
            var historys = AliFaFaManager.Manager.RepostManager.GetLastPorstHistorys();
            var success = 0;
            foreach (var history in historys)
            {
                if (history.Success) success++;
                var product = AliFaFaManager.Manager.ProductManager.GetAliProductInfo(history.ID);
                historyListView.Items.Add(new ListViewItem(new[]
                {
                    history.BeginTime.ToString("HH:mm:ss"), product == null ? history.ID.ToString() : product.Title,
                    history.Success ? "成功" : "失败", history.CostTimeString, history.Message
                }));
            }
            summaryLabelX.Text = string.Format("今日（{0:yyyy-MM-dd}）共重发{1}次，成功{2}次，失败{3}次",
                DateTime.Now, historys.Count, success, historys.Count - success);
        }
    }
}
