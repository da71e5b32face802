namespace X.AliFaFa.UI.ProductInfo
{
    partial class KeyWordForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.keyWordComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.okButX = new DevComponents.DotNetBar.ButtonX();
            this.cancelButX = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 12);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(300, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "请输入或选择选中商品的关键词（留空为清除）：";
            // 
            // keyWordComboBox
            // 
            this.keyWordComboBox.Location = new System.Drawing.Point(12, 42);
            this.keyWordComboBox.Name = "keyWordComboBox";
            this.keyWordComboBox.Size = new System.Drawing.Size(300, 23);
            this.keyWordComboBox.TabIndex = 1;
            // 
            // okButX
            // 
            this.okButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.okButX.Location = new System.Drawing.Point(136, 80);
            this.okButX.Name = "okButX";
            this.okButX.Size = new System.Drawing.Size(85, 27);
            this.okButX.TabIndex = 2;
            this.okButX.Text = "确定";
            this.okButX.Click += new System.EventHandler(this.okButX_Click);
            // 
            // cancelButX
            // 
            this.cancelButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.cancelButX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButX.Location = new System.Drawing.Point(227, 80);
            this.cancelButX.Name = "cancelButX";
            this.cancelButX.Size = new System.Drawing.Size(85, 27);
            this.cancelButX.TabIndex = 3;
            this.cancelButX.Text = "取消";
            // 
            // KeyWordForm
            // 
            this.AcceptButton = this.okButX;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButX;
            this.ClientSize = new System.Drawing.Size(324, 119);
            this.Controls.Add(this.cancelButX);
            this.Controls.Add(this.okButX);
            this.Controls.Add(this.keyWordComboBox);
            this.Controls.Add(this.labelX1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KeyWordForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置关键词";
            this.Load += new System.EventHandler(this.KeyWordForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx keyWordComboBox;
        private DevComponents.DotNetBar.ButtonX okButX;
        private DevComponents.DotNetBar.ButtonX cancelButX;
    }
}
