/*
 * "固定时间点": gives every product passed in through Products the same plan time. The time
 * picker starts at the saved begin time; the millisecond input is shown in workshop mode only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.Plans;
using X.AliFaFa.Funcs;

namespace X.AliFaFa.UI.Reporst
{
    /// <summary>
    /// 固定时间点发布
    /// </summary>
    public partial class ReporstPointForm : Form
    {
        public ReporstPointForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 选中的商品
        /// </summary>
        public List<AliProductInfo> Products { get; set; }

        private void ReporstPointForm_Load(object sender, EventArgs e)
        {
            productCountLab.Text = string.Format("你正在设置{0}条商品信息的发布时间", Products.Count);
            millisecondIntegerInput.Visible = AliFaFaManager.IsWorkshop;
            pointTimeIpt.Value = AliFaFaManager.Manager.Settings.ResportBeginTime;
            millisecondIntegerInput.Value = pointTimeIpt.Value.Millisecond;
        }

        private void okButX_Click(object sender, EventArgs e)
        {
            var time = ReporstGuideForm.SetupDateTime(pointTimeIpt.Value, millisecondIntegerInput.Value);
            var timePoint = time - time.Date;
            var plans = new List<Plan>(Products.Count);
            foreach (var product in Products)
            {
                plans.Add(new Plan {ID = product.ID, TimePoint = timePoint});
            }
            AliFaFaManager.Manager.ProductManager.SetProductsPlans(plans);
            DialogResult = DialogResult.OK;
        }
    }
}
