/*
 * Asks for one keyword for the selected products: typed, or picked from the keywords already in
 * use. An empty keyword clears it. KeyWord holds the trimmed text after OK.
 */
using System;
using System.Windows.Forms;
using X.AliFaFa.Funcs;

namespace X.AliFaFa.UI.ProductInfo
{
    /// <summary>
    /// 设置关键词
    /// </summary>
    public partial class KeyWordForm : Form
    {
        public KeyWordForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 输入的关键词
        /// </summary>
        public string KeyWord { get; set; }

        private void KeyWordForm_Load(object sender, EventArgs e)
        {
            foreach (var word in AliFaFaManager.Manager.ProductManager.GetKeyWords())
            {
                keyWordComboBox.Items.Add(word);
            }
            keyWordComboBox.Text = KeyWord ?? "";
        }

        private void okButX_Click(object sender, EventArgs e)
        {
            KeyWord = keyWordComboBox.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
