/*
 * Gathers the export choices from the checkboxes and memo into an ImportInfo for the logged-in
 * user. It then asks where to save and passes that path to ExportSetting to write a zip settings
 * file. Cancelling the dialog writes nothing, and any failure is shown in an error box instead of
 * being thrown.
 */
using System;
using System.Windows.Forms;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Export;

namespace X.AliFaFa.UI.Export
{
    public partial class ExportForm : Form
    {
        public ExportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void saveBut_Click(object sender, EventArgs e)
        {
            //1.  确定条件
            //2.  筛选，导出
            ImportInfo info = new ImportInfo()
            {
                AliName = AliFaFaManager.Manager.LoginedUser.AliName,
                Version = 1,
                DbName = @"UserDB.dll",
                UpDateTime = DateTime.Now,
                UpProduct = this.upProductCBx.Checked,
                UpReporst = this.upReporstCBx.Checked,
                UpKeyWord = this.upKeywordCBx.Checked,
                CleanAndUpdate = this.cleanafterUpCBx.Checked,
                Memo = this.memoTBx.Text
            };

            // Values are read at click time, while Version and DbName are the same for every
            // export.
            SaveSettings(info);
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        /// <param name="info"></param>
        public void SaveSettings(ImportInfo info)
        {
            try
            {
                // The default name is the account name plus the current time to the second, so two
                // exports clash only if made within the same second.
                string filename = info.AliName + " " + DateTime.Now.ToString(@"yyyy年MM月dd日 HH时mm分ss秒");

                SaveFileDialog fileDialog = new SaveFileDialog
                {
                    Title = @"请选择配置文件保存位置",
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Filter = @"配置文件|*.zip",
                    FilterIndex = 0,
                    ValidateNames = true,
                    CheckPathExists = true,
                    CheckFileExists = false,
                    AddExtension = true,
                    RestoreDirectory = true,
                    FileName = filename
                };

                // Only OK leads to a write, using the path exactly as the dialog returns it.
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    ExportSetting.ExportSettingFile(info, fileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                // Catches errors from both the dialog and the export, so a failed save leaves the
                // form open for another try.
                MessageBox.Show(@"保存配置文件时发生了错误；" + ex.Message, @"错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
