namespace X.AliFaFa.UI.Miscellaneous
{
    partial class FirstUI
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
            this.components = new System.ComponentModel.Container();
            this.titleLab = new DevComponents.DotNetBar.LabelX();
            this.editionLab = new DevComponents.DotNetBar.LabelX();
            this.versionLab = new DevComponents.DotNetBar.LabelX();
            this.messageLab = new DevComponents.DotNetBar.LabelX();
            this.loadingCircle = new X.AliFaFa.UI.Miscellaneous.LoadingCircle();
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // titleLab
            // 
            this.titleLab.Font = new System.Drawing.Font("微软雅黑", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.titleLab.ForeColor = System.Drawing.Color.OrangeRed;
            this.titleLab.Location = new System.Drawing.Point(24, 30);
            this.titleLab.Name = "titleLab";
            this.titleLab.Size = new System.Drawing.Size(352, 48);
            this.titleLab.TabIndex = 0;
            this.titleLab.Text = "阿里发发";
            // 
            // editionLab
            // 
            this.editionLab.Location = new System.Drawing.Point(28, 84);
            this.editionLab.Name = "editionLab";
            this.editionLab.Size = new System.Drawing.Size(200, 23);
            this.editionLab.TabIndex = 1;
            this.editionLab.Text = "国内版";
            // 
            // versionLab
            // 
            this.versionLab.Location = new System.Drawing.Point(28, 110);
            this.versionLab.Name = "versionLab";
            this.versionLab.Size = new System.Drawing.Size(200, 23);
            this.versionLab.TabIndex = 2;
            this.versionLab.Text = "版本";
            // 
            // messageLab
            // 
            this.messageLab.Location = new System.Drawing.Point(62, 168);
            this.messageLab.Name = "messageLab";
            this.messageLab.Size = new System.Drawing.Size(200, 23);
            this.messageLab.TabIndex = 3;
            this.messageLab.Text = "正在启动阿里发发…";
            // 
            // loadingCircle
            // 
            this.loadingCircle.Active = false;
            this.loadingCircle.Color = System.Drawing.Color.OrangeRed;
            this.loadingCircle.InnerCircleRadius = 8;
            this.loadingCircle.Location = new System.Drawing.Point(28, 168);
            this.loadingCircle.Name = "loadingCircle";
            this.loadingCircle.NumberSpoke = 24;
            this.loadingCircle.OuterCircleRadius = 9;
            this.loadingCircle.RotationSpeed = 100;
            this.loadingCircle.Size = new System.Drawing.Size(28, 23);
            this.loadingCircle.SpokeThickness = 4;
            this.loadingCircle.StylePreset = X.AliFaFa.UI.Miscellaneous.LoadingCircle.StylePresets.IE7;
            this.loadingCircle.TabIndex = 4;
            // 
            // closeTimer
            // 
            this.closeTimer.Interval = 1500;
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            // 
            // FirstUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 210);
            this.Controls.Add(this.loadingCircle);
            this.Controls.Add(this.messageLab);
            this.Controls.Add(this.versionLab);
            this.Controls.Add(this.editionLab);
            this.Controls.Add(this.titleLab);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FirstUI";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "阿里发发";
            this.Load += new System.EventHandler(this.FirstUI_Load);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.LabelX titleLab;
        private DevComponents.DotNetBar.LabelX editionLab;
        private DevComponents.DotNetBar.LabelX versionLab;
        private DevComponents.DotNetBar.LabelX messageLab;
        private X.AliFaFa.UI.Miscellaneous.LoadingCircle loadingCircle;
        private System.Windows.Forms.Timer closeTimer;
    }
}
