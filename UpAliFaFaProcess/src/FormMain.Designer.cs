namespace UpAliFaFaProcess {
    partial class FormMain {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.upMessage = new System.Windows.Forms.Label();
            this.upProgressBar = new System.Windows.Forms.ProgressBar();
            this.upWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            //
            // upMessage
            //
            this.upMessage.AutoSize = true;
            this.upMessage.Location = new System.Drawing.Point(12, 9);
            this.upMessage.Name = "upMessage";
            this.upMessage.Size = new System.Drawing.Size(0, 17);
            this.upMessage.TabIndex = 0;
            //
            // upProgressBar
            //
            this.upProgressBar.Location = new System.Drawing.Point(12, 29);
            this.upProgressBar.Name = "upProgressBar";
            this.upProgressBar.Size = new System.Drawing.Size(501, 23);
            this.upProgressBar.TabIndex = 1;
            //
            // upWorker
            //
            this.upWorker.WorkerReportsProgress = true;
            this.upWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.upWorker_DoWork);
            this.upWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.upWorker_RunWorkerCompleted);
            this.upWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.upWorker_ProgressChanged);
            //
            // FormMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 71);
            this.Controls.Add(this.upProgressBar);
            this.Controls.Add(this.upMessage);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormMain";
            this.Text = "更新进程";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label upMessage;
        private System.Windows.Forms.ProgressBar upProgressBar;
        private System.ComponentModel.BackgroundWorker upWorker;
    }
}
