namespace X.AliFaFa.UI.Reporst
{
    partial class ReporstPointForm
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
            this.productCountLab = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.pointTimeIpt = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.millisecondIntegerInput = new DevComponents.Editors.IntegerInput();
            this.okButX = new DevComponents.DotNetBar.ButtonX();
            this.cancelButX = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.pointTimeIpt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.millisecondIntegerInput)).BeginInit();
            this.SuspendLayout();
            // 
            // productCountLab
            // 
            this.productCountLab.Location = new System.Drawing.Point(12, 12);
            this.productCountLab.Name = "productCountLab";
            this.productCountLab.Size = new System.Drawing.Size(360, 23);
            this.productCountLab.TabIndex = 0;
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 48);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(80, 23);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "发布时间：";
            // 
            // pointTimeIpt
            // 
            this.pointTimeIpt.CustomFormat = "HH时mm分ss秒";
            this.pointTimeIpt.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.pointTimeIpt.Location = new System.Drawing.Point(98, 48);
            this.pointTimeIpt.Name = "pointTimeIpt";
            this.pointTimeIpt.ShowUpDown = true;
            this.pointTimeIpt.Size = new System.Drawing.Size(137, 23);
            this.pointTimeIpt.TabIndex = 2;
            // 
            // millisecondIntegerInput
            // 
            this.millisecondIntegerInput.Location = new System.Drawing.Point(241, 48);
            this.millisecondIntegerInput.MaxValue = 999;
            this.millisecondIntegerInput.MinValue = 0;
            this.millisecondIntegerInput.Name = "millisecondIntegerInput";
            this.millisecondIntegerInput.Size = new System.Drawing.Size(60, 23);
            this.millisecondIntegerInput.TabIndex = 3;
            // 
            // okButX
            // 
            this.okButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.okButX.Location = new System.Drawing.Point(196, 90);
            this.okButX.Name = "okButX";
            this.okButX.Size = new System.Drawing.Size(85, 27);
            this.okButX.TabIndex = 4;
            this.okButX.Text = "确定";
            this.okButX.Click += new System.EventHandler(this.okButX_Click);
            // 
            // cancelButX
            // 
            this.cancelButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.cancelButX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButX.Location = new System.Drawing.Point(287, 90);
            this.cancelButX.Name = "cancelButX";
            this.cancelButX.Size = new System.Drawing.Size(85, 27);
            this.cancelButX.TabIndex = 5;
            this.cancelButX.Text = "取消";
            // 
            // ReporstPointForm
            // 
            this.AcceptButton = this.okButX;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButX;
            this.ClientSize = new System.Drawing.Size(384, 129);
            this.Controls.Add(this.cancelButX);
            this.Controls.Add(this.okButX);
            this.Controls.Add(this.millisecondIntegerInput);
            this.Controls.Add(this.pointTimeIpt);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.productCountLab);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReporstPointForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "固定时间点发布";
            this.Load += new System.EventHandler(this.ReporstPointForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pointTimeIpt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.millisecondIntegerInput)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX productCountLab;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput pointTimeIpt;
        private DevComponents.Editors.IntegerInput millisecondIntegerInput;
        private DevComponents.DotNetBar.ButtonX okButX;
        private DevComponents.DotNetBar.ButtonX cancelButX;
    }
}
