/*
 * Asks for the keywords to assign automatically, separated by spaces or one per line; MainForm
 * gives each to the products whose title ends a word with it. KeyWords holds the text after OK.
 */
using System;
using System.Windows.Forms;

namespace X.AliFaFa.UI.ProductInfo
{
    /// <summary>
    /// 自动设置关键词
    /// </summary>
    public partial class AutoKeyWordsForm : Form
    {
        public AutoKeyWordsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 输入的关键词，空格或换行分隔
        /// </summary>
        public string KeyWords { get; set; }

        private void okButX_Click(object sender, EventArgs e)
        {
            KeyWords = keyWordsTextBoxX.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
