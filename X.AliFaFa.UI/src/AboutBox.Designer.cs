namespace X.AliFaFa.UI
{
    partial class AboutBox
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
            this.productNameLabelX = new DevComponents.DotNetBar.LabelX();
            this.versionLabelX = new DevComponents.DotNetBar.LabelX();
            this.copyrightLabelX = new DevComponents.DotNetBar.LabelX();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.okButX = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // productNameLabelX
            // 
            this.productNameLabelX.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.productNameLabelX.Location = new System.Drawing.Point(12, 12);
            this.productNameLabelX.Name = "productNameLabelX";
            this.productNameLabelX.Size = new System.Drawing.Size(360, 28);
            this.productNameLabelX.TabIndex = 0;
            // 
            // versionLabelX
            // 
            this.versionLabelX.Location = new System.Drawing.Point(12, 44);
            this.versionLabelX.Name = "versionLabelX";
            this.versionLabelX.Size = new System.Drawing.Size(360, 23);
            this.versionLabelX.TabIndex = 1;
            // 
            // copyrightLabelX
            // 
            this.copyrightLabelX.Location = new System.Drawing.Point(12, 70);
            this.copyrightLabelX.Name = "copyrightLabelX";
            this.copyrightLabelX.Size = new System.Drawing.Size(360, 23);
            this.copyrightLabelX.TabIndex = 2;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Location = new System.Drawing.Point(12, 100);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ReadOnly = true;
            this.descriptionTextBox.Size = new System.Drawing.Size(360, 80);
            this.descriptionTextBox.TabIndex = 3;
            // 
            // okButX
            // 
            this.okButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.okButX.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButX.Location = new System.Drawing.Point(287, 190);
            this.okButX.Name = "okButX";
            this.okButX.Size = new System.Drawing.Size(85, 27);
            this.okButX.TabIndex = 4;
            this.okButX.Text = "确定";
            // 
            // AboutBox
            // 
            this.AcceptButton = this.okButX;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButX;
            this.ClientSize = new System.Drawing.Size(384, 229);
            this.Controls.Add(this.okButX);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.copyrightLabelX);
            this.Controls.Add(this.versionLabelX);
            this.Controls.Add(this.productNameLabelX);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX productNameLabelX;
        private DevComponents.DotNetBar.LabelX versionLabelX;
        private DevComponents.DotNetBar.LabelX copyrightLabelX;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private DevComponents.DotNetBar.ButtonX okButX;
    }
}
