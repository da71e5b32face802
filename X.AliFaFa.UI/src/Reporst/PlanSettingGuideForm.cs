/*
 * The plan setup guide: names the three ways to plan and opens the chosen plan dialog for every
 * product; the dialog's result becomes the guide's.
 */
using System;
using System.Windows.Forms;
using X.AliFaFa.Funcs;

namespace X.AliFaFa.UI.Reporst
{
    /// <summary>
    /// 计划设置向导
    /// </summary>
    public partial class PlanSettingGuideForm : Form
    {
        public PlanSettingGuideForm()
        {
            InitializeComponent();
        }

        private void ShowPlanForm(Form form)
        {
            using (form)
            {
                DialogResult = form.ShowDialog(this);
            }
        }

        private void guideButX_Click(object sender, EventArgs e)
        {
            ShowPlanForm(new ReporstGuideForm {Products = AliFaFaManager.Manager.ProductManager.GetAllAliProductInfo()});
        }

        private void endTimeButX_Click(object sender, EventArgs e)
        {
            ShowPlanForm(new ReporstEndTimeForm {Products = AliFaFaManager.Manager.ProductManager.GetAllAliProductInfo()});
        }

        private void pointButX_Click(object sender, EventArgs e)
        {
            ShowPlanForm(new ReporstPointForm {Products = AliFaFaManager.Manager.ProductManager.GetAllAliProductInfo()});
        }
    }
}
