/*
 * Workshop "调整计划": moves the plan time of every given product that has a plan by the same
 * offset (seconds and milliseconds, either sign), keeping its start date and day interval.
 * Products without a plan are left alone.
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
    /// 偏移计划时间
    /// </summary>
    public partial class ReporstOffsetTimeForm : Form
    {
        public ReporstOffsetTimeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 选中的商品
        /// </summary>
        public List<AliProductInfo> Products { get; set; }

        private void ReporstOffsetTimeForm_Load(object sender, EventArgs e)
        {
            var planned = Products.FindAll(p => CurrentPlan(p) != null).Count;
            productCountLab.Text = string.Format("选择了{0}条商品信息，其中{1}条有发布计划", Products.Count, planned);
        }

        /// <summary>
        /// The product's plan as the manager holds it now.
        /// </summary>
        private static Plan CurrentPlan(AliProductInfo product)
        {
            var current = AliFaFaManager.Manager.ProductManager.GetAliProductInfo(product.ID);
            return (current ?? product).Plan;
        }

        /// <summary>
        /// Builds the moved plans; a result below zero gets one day added, so 00:00:10 moved by
        /// -20 s becomes 23:59:50.
        /// </summary>
        private static List<Plan> OffsetPlans(List<AliProductInfo> products, TimeSpan offset)
        {
            var plans = new List<Plan>(products.Count);
            foreach (var product in products)
            {
                var old = CurrentPlan(product);
                if (old == null) continue;
                var time = old.TimePoint + offset;
                while (time < TimeSpan.Zero) time += TimeSpan.FromDays(1);
                var plan = new Plan {ID = product.ID, TimePoint = time};
                if (old.StartDate != DateTime.MinValue) plan.SetStartInfo(old.StartDate, old.SpanDays);
                plans.Add(plan);
            }
            return plans;
        }

        private void okButX_Click(object sender, EventArgs e)
        {
            var offset = new TimeSpan(0, 0, 0, secondIntegerInput.Value, millisecondIntegerInput.Value);
            var plans = OffsetPlans(Products, offset);
            if (plans.Count > 0) AliFaFaManager.Manager.ProductManager.SetProductsPlans(plans);
            DialogResult = DialogResult.OK;
        }
    }
}
