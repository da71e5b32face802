namespace X.AliFaFa.UI.AliProduct
{
    partial class UpDateAliProductsExtInfoForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.updateProgressBarX = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.accountLabelX = new DevComponents.DotNetBar.LabelX();
            this.passTextBoxX = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.startButton = new DevComponents.DotNetBar.ButtonX();
            this.stateMsgLabelX = new DevComponents.DotNetBar.LabelX();
            this.upDateBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.Class = "";
            this.labelX1.Location = new System.Drawing.Point(14, 17);
            this.labelX1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(67, 33);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "帐号：";
            // 
            // labelX2
            // 
            // 
            // 
            // 
            this.labelX2.BackgroundStyle.Class = "";
            this.labelX2.Location = new System.Drawing.Point(14, 58);
            this.labelX2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(67, 33);
            this.labelX2.TabIndex = 1;
            this.labelX2.Text = "密码：";
            // 
            // updateProgressBarX
            // 
            // 
            // 
            // 
            this.updateProgressBarX.BackgroundStyle.Class = "";
            this.updateProgressBarX.Location = new System.Drawing.Point(14, 99);
            this.updateProgressBarX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.updateProgressBarX.Name = "updateProgressBarX";
            this.updateProgressBarX.Size = new System.Drawing.Size(495, 33);
            this.updateProgressBarX.TabIndex = 2;
            this.updateProgressBarX.Text = "progressBarX1";
            // 
            // accountLabelX
            // 
            // 
            // 
            // 
            this.accountLabelX.BackgroundStyle.Class = "";
            this.accountLabelX.Location = new System.Drawing.Point(87, 17);
            this.accountLabelX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.accountLabelX.Name = "accountLabelX";
            this.accountLabelX.Size = new System.Drawing.Size(87, 33);
            this.accountLabelX.TabIndex = 3;
            this.accountLabelX.Text = "    ";
            // 
            // passTextBoxX
            // 
            // 
            // 
            // 
            this.passTextBoxX.Border.Class = "TextBoxBorder";
            this.passTextBoxX.Location = new System.Drawing.Point(87, 64);
            this.passTextBoxX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.passTextBoxX.Name = "passTextBoxX";
            this.passTextBoxX.PasswordChar = '*';
            this.passTextBoxX.Size = new System.Drawing.Size(329, 23);
            this.passTextBoxX.TabIndex = 4;
            // 
            // startButton
            // 
            this.startButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.startButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.startButton.Location = new System.Drawing.Point(422, 17);
            this.startButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(87, 33);
            this.startButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.startButton.TabIndex = 6;
            this.startButton.Text = "开始";
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // stateMsgLabelX
            // 
            // 
            // 
            // 
            this.stateMsgLabelX.BackgroundStyle.Class = "";
            this.stateMsgLabelX.Location = new System.Drawing.Point(12, 140);
            this.stateMsgLabelX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.stateMsgLabelX.Name = "stateMsgLabelX";
            this.stateMsgLabelX.Size = new System.Drawing.Size(497, 33);
            this.stateMsgLabelX.TabIndex = 7;
            this.stateMsgLabelX.Text = "状态";
            // 
            // upDateBackgroundWorker
            // 
            this.upDateBackgroundWorker.WorkerReportsProgress = true;
            this.upDateBackgroundWorker.WorkerSupportsCancellation = true;
            this.upDateBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.upDateBackgroundWorker_DoWork);
            this.upDateBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.upDateBackgroundWorker_ProgressChanged);
            this.upDateBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.upDateBackgroundWorker_RunWorkerCompleted);
            // 
            // UpDateAliProductsExtInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 186);
            this.Controls.Add(this.stateMsgLabelX);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.passTextBoxX);
            this.Controls.Add(this.accountLabelX);
            this.Controls.Add(this.updateProgressBarX);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.labelX1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UpDateAliProductsExtInfoForm";
            this.Text = "UpDateAliProductsExtInfoForm";
            this.Load += new System.EventHandler(this.UpDateAliProductsExtInfoForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.ProgressBarX updateProgressBarX;
        private DevComponents.DotNetBar.LabelX accountLabelX;
        private DevComponents.DotNetBar.Controls.TextBoxX passTextBoxX;
        private DevComponents.DotNetBar.ButtonX startButton;
        private DevComponents.DotNetBar.LabelX stateMsgLabelX;
        private System.ComponentModel.BackgroundWorker upDateBackgroundWorker;
    }
}
