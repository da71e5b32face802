namespace X.AliFaFa.UI.ProductInfo
{
    partial class EnumProductForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.loadingCircle = new X.AliFaFa.UI.Miscellaneous.LoadingCircle();
            this.messageLab = new DevComponents.DotNetBar.LabelX();
            this.progressBarX = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.cancelButX = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 12);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(400, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "<b>更新商品信息</b>";
            // 
            // loadingCircle
            // 
            this.loadingCircle.Active = false;
            this.loadingCircle.Color = System.Drawing.Color.OrangeRed;
            this.loadingCircle.InnerCircleRadius = 8;
            this.loadingCircle.Location = new System.Drawing.Point(12, 45);
            this.loadingCircle.Name = "loadingCircle";
            this.loadingCircle.NumberSpoke = 24;
            this.loadingCircle.OuterCircleRadius = 9;
            this.loadingCircle.RotationSpeed = 100;
            this.loadingCircle.Size = new System.Drawing.Size(28, 23);
            this.loadingCircle.SpokeThickness = 4;
            this.loadingCircle.StylePreset = X.AliFaFa.UI.Miscellaneous.LoadingCircle.StylePresets.IE7;
            this.loadingCircle.TabIndex = 1;
            // 
            // messageLab
            // 
            this.messageLab.Location = new System.Drawing.Point(46, 45);
            this.messageLab.Name = "messageLab";
            this.messageLab.Size = new System.Drawing.Size(366, 40);
            this.messageLab.TabIndex = 2;
            this.messageLab.WordWrap = true;
            // 
            // progressBarX
            // 
            this.progressBarX.Location = new System.Drawing.Point(12, 95);
            this.progressBarX.Name = "progressBarX";
            this.progressBarX.Size = new System.Drawing.Size(400, 23);
            this.progressBarX.TabIndex = 3;
            // 
            // cancelButX
            // 
            this.cancelButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.cancelButX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButX.Location = new System.Drawing.Point(337, 130);
            this.cancelButX.Name = "cancelButX";
            this.cancelButX.Size = new System.Drawing.Size(75, 23);
            this.cancelButX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cancelButX.TabIndex = 4;
            this.cancelButX.Text = "取消";
            // 
            // EnumProductForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButX;
            this.ClientSize = new System.Drawing.Size(424, 165);
            this.Controls.Add(this.cancelButX);
            this.Controls.Add(this.progressBarX);
            this.Controls.Add(this.messageLab);
            this.Controls.Add(this.loadingCircle);
            this.Controls.Add(this.labelX1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnumProductForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "更新商品信息";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EnumProductForm_FormClosing);
            this.Load += new System.EventHandler(this.EnumProductForm_Load);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.LabelX labelX1;
        private X.AliFaFa.UI.Miscellaneous.LoadingCircle loadingCircle;
        private DevComponents.DotNetBar.LabelX messageLab;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX;
        private DevComponents.DotNetBar.ButtonX cancelButX;
    }
}
