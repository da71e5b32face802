/*
 * Loads the import information with ImportSetting.LoadImportInfo, hands it straight to
 * ImportSetting.Update and reports the result in a message box. An exception from either call is
 * shown as an error message, and the process then ends normally.
 */
using System;
using System.Windows.Forms;
using X.AliFaFa.Funcs.Export;

namespace AliFaFaPlanUpdater
{
    static class Program
    {
        /// <summary>
        /// 计划更新器：从所在的导出目录读取 Updata.xml 和数据库，更新到帐号的阿里发发中
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                ImportSetting.Update(ImportSetting.LoadImportInfo());
                MessageBox.Show("计划更新成功", "计划更新器", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "计划更新器", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
