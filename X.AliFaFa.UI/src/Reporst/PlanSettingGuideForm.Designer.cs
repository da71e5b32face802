namespace X.AliFaFa.UI.Reporst
{
    partial class PlanSettingGuideForm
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
            this.guideButX = new DevComponents.DotNetBar.ButtonX();
            this.endTimeButX = new DevComponents.DotNetBar.ButtonX();
            this.pointButX = new DevComponents.DotNetBar.ButtonX();
            this.cancelButX = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 12);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(360, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "<b>请选择为所有商品设置发布计划的方式</b>";
            // 
            // guideButX
            // 
            this.guideButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.guideButX.Location = new System.Drawing.Point(12, 44);
            this.guideButX.Name = "guideButX";
            this.guideButX.Size = new System.Drawing.Size(360, 30);
            this.guideButX.TabIndex = 1;
            this.guideButX.Text = "固定间隔：从开始时间起每隔一段时间发布一条";
            this.guideButX.Click += new System.EventHandler(this.guideButX_Click);
            // 
            // endTimeButX
            // 
            this.endTimeButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.endTimeButX.Location = new System.Drawing.Point(12, 80);
            this.endTimeButX.Name = "endTimeButX";
            this.endTimeButX.Size = new System.Drawing.Size(360, 30);
            this.endTimeButX.TabIndex = 2;
            this.endTimeButX.Text = "固定开始结束：在开始与结束时间之间平均发布";
            this.endTimeButX.Click += new System.EventHandler(this.endTimeButX_Click);
            // 
            // pointButX
            // 
            this.pointButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.pointButX.Location = new System.Drawing.Point(12, 116);
            this.pointButX.Name = "pointButX";
            this.pointButX.Size = new System.Drawing.Size(360, 30);
            this.pointButX.TabIndex = 3;
            this.pointButX.Text = "固定时间点：所有商品在同一时间发布";
            this.pointButX.Click += new System.EventHandler(this.pointButX_Click);
            // 
            // cancelButX
            // 
            this.cancelButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.cancelButX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButX.Location = new System.Drawing.Point(287, 158);
            this.cancelButX.Name = "cancelButX";
            this.cancelButX.Size = new System.Drawing.Size(85, 27);
            this.cancelButX.TabIndex = 4;
            this.cancelButX.Text = "取消";
            // 
            // PlanSettingGuideForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButX;
            this.ClientSize = new System.Drawing.Size(384, 197);
            this.Controls.Add(this.cancelButX);
            this.Controls.Add(this.pointButX);
            this.Controls.Add(this.endTimeButX);
            this.Controls.Add(this.guideButX);
            this.Controls.Add(this.labelX1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlanSettingGuideForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "计划设置向导";
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.ButtonX guideButX;
        private DevComponents.DotNetBar.ButtonX endTimeButX;
        private DevComponents.DotNetBar.ButtonX pointButX;
        private DevComponents.DotNetBar.ButtonX cancelButX;
    }
}
