namespace X.AliFaFa.UI.Reporst
{
    partial class UpNetPlansPlansForm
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
            this.messageListBox = new System.Windows.Forms.ListBox();
            this.closeButX = new DevComponents.DotNetBar.ButtonX();
            this.updateBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // messageListBox
            // 
            this.messageListBox.Location = new System.Drawing.Point(12, 12);
            this.messageListBox.Name = "messageListBox";
            this.messageListBox.Size = new System.Drawing.Size(400, 180);
            this.messageListBox.TabIndex = 0;
            // 
            // closeButX
            // 
            this.closeButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.closeButX.Enabled = false;
            this.closeButX.Location = new System.Drawing.Point(327, 200);
            this.closeButX.Name = "closeButX";
            this.closeButX.Size = new System.Drawing.Size(85, 27);
            this.closeButX.TabIndex = 1;
            this.closeButX.Text = "关闭";
            this.closeButX.Click += new System.EventHandler(this.closeButX_Click);
            // 
            // updateBackgroundWorker
            // 
            this.updateBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.updateBackgroundWorker_DoWork);
            this.updateBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.updateBackgroundWorker_RunWorkerCompleted);
            // 
            // UpNetPlansPlansForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 239);
            this.ControlBox = false;
            this.Controls.Add(this.closeButX);
            this.Controls.Add(this.messageListBox);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UpNetPlansPlansForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "从服务器更新计划";
            this.Shown += new System.EventHandler(this.UpNetPlansPlansForm_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox messageListBox;
        private DevComponents.DotNetBar.ButtonX closeButX;
        private System.ComponentModel.BackgroundWorker updateBackgroundWorker;
    }
}
