namespace X.AliFaFa.UI.Reporst
{
    partial class ReporstOffsetTimeForm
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
            this.secondIntegerInput = new DevComponents.Editors.IntegerInput();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.millisecondIntegerInput = new DevComponents.Editors.IntegerInput();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.okButX = new DevComponents.DotNetBar.ButtonX();
            this.cancelButX = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.secondIntegerInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.millisecondIntegerInput)).BeginInit();
            this.SuspendLayout();
            // 
            // productCountLab
            // 
            this.productCountLab.Location = new System.Drawing.Point(12, 12);
            this.productCountLab.Name = "productCountLab";
            this.productCountLab.Size = new System.Drawing.Size(392, 23);
            this.productCountLab.TabIndex = 0;
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 48);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(80, 23);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "偏移时间：";
            // 
            // secondIntegerInput
            // 
            this.secondIntegerInput.Location = new System.Drawing.Point(98, 48);
            this.secondIntegerInput.MaxValue = 86399;
            this.secondIntegerInput.MinValue = -86399;
            this.secondIntegerInput.Name = "secondIntegerInput";
            this.secondIntegerInput.Size = new System.Drawing.Size(80, 23);
            this.secondIntegerInput.TabIndex = 2;
            // 
            // labelX2
            // 
            this.labelX2.Location = new System.Drawing.Point(182, 48);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(24, 23);
            this.labelX2.TabIndex = 3;
            this.labelX2.Text = "秒";
            // 
            // millisecondIntegerInput
            // 
            this.millisecondIntegerInput.Location = new System.Drawing.Point(210, 48);
            this.millisecondIntegerInput.MaxValue = 999;
            this.millisecondIntegerInput.MinValue = -999;
            this.millisecondIntegerInput.Name = "millisecondIntegerInput";
            this.millisecondIntegerInput.Size = new System.Drawing.Size(70, 23);
            this.millisecondIntegerInput.TabIndex = 4;
            // 
            // labelX3
            // 
            this.labelX3.Location = new System.Drawing.Point(284, 48);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(120, 23);
            this.labelX3.TabIndex = 5;
            this.labelX3.Text = "毫秒（负数提前）";
            // 
            // okButX
            // 
            this.okButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.okButX.Location = new System.Drawing.Point(228, 90);
            this.okButX.Name = "okButX";
            this.okButX.Size = new System.Drawing.Size(85, 27);
            this.okButX.TabIndex = 6;
            this.okButX.Text = "确定";
            this.okButX.Click += new System.EventHandler(this.okButX_Click);
            // 
            // cancelButX
            // 
            this.cancelButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.cancelButX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButX.Location = new System.Drawing.Point(319, 90);
            this.cancelButX.Name = "cancelButX";
            this.cancelButX.Size = new System.Drawing.Size(85, 27);
            this.cancelButX.TabIndex = 7;
            this.cancelButX.Text = "取消";
            // 
            // ReporstOffsetTimeForm
            // 
            this.AcceptButton = this.okButX;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButX;
            this.ClientSize = new System.Drawing.Size(416, 129);
            this.Controls.Add(this.cancelButX);
            this.Controls.Add(this.okButX);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.millisecondIntegerInput);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.secondIntegerInput);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.productCountLab);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReporstOffsetTimeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "偏移计划时间";
            this.Load += new System.EventHandler(this.ReporstOffsetTimeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.secondIntegerInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.millisecondIntegerInput)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX productCountLab;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.Editors.IntegerInput secondIntegerInput;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.Editors.IntegerInput millisecondIntegerInput;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.ButtonX okButX;
        private DevComponents.DotNetBar.ButtonX cancelButX;
    }
}
