namespace X.AliFaFa.UI
{
    partial class WorkMonitorForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.exitButX = new DevComponents.DotNetBar.ButtonX();
            this.startStopButX = new DevComponents.DotNetBar.ButtonX();
            this.openMainFormButX = new DevComponents.DotNetBar.ButtonX();
            this.runningMessageLab = new DevComponents.DotNetBar.LabelX();
            this.threadStateLab = new DevComponents.DotNetBar.LabelX();
            this.todayCountLab = new DevComponents.DotNetBar.LabelX();
            this.userLab = new DevComponents.DotNetBar.LabelX();
            this.repostListView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.idHeader = new System.Windows.Forms.ColumnHeader();
            this.titleHeader = new System.Windows.Forms.ColumnHeader();
            this.beginHeader = new System.Windows.Forms.ColumnHeader();
            this.endHeader = new System.Windows.Forms.ColumnHeader();
            this.costHeader = new System.Windows.Forms.ColumnHeader();
            this.stateHeader = new System.Windows.Forms.ColumnHeader();
            this.messageHeader = new System.Windows.Forms.ColumnHeader();
            this.messageListBox = new System.Windows.Forms.ListBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.exitButX);
            this.panel1.Controls.Add(this.startStopButX);
            this.panel1.Controls.Add(this.openMainFormButX);
            this.panel1.Controls.Add(this.runningMessageLab);
            this.panel1.Controls.Add(this.threadStateLab);
            this.panel1.Controls.Add(this.todayCountLab);
            this.panel1.Controls.Add(this.userLab);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(760, 96);
            this.panel1.TabIndex = 0;
            // 
            // userLab
            // 
            this.userLab.Location = new System.Drawing.Point(12, 8);
            this.userLab.Name = "userLab";
            this.userLab.Size = new System.Drawing.Size(300, 23);
            this.userLab.TabIndex = 0;
            this.userLab.Text = "当前用户：";
            // 
            // todayCountLab
            // 
            this.todayCountLab.Location = new System.Drawing.Point(12, 36);
            this.todayCountLab.Name = "todayCountLab";
            this.todayCountLab.Size = new System.Drawing.Size(300, 23);
            this.todayCountLab.TabIndex = 1;
            this.todayCountLab.Text = "今日已重发：";
            // 
            // threadStateLab
            // 
            this.threadStateLab.Location = new System.Drawing.Point(318, 8);
            this.threadStateLab.Name = "threadStateLab";
            this.threadStateLab.Size = new System.Drawing.Size(200, 23);
            this.threadStateLab.TabIndex = 2;
            this.threadStateLab.Text = "重发线程：";
            // 
            // runningMessageLab
            // 
            this.runningMessageLab.ForeColor = System.Drawing.Color.OrangeRed;
            this.runningMessageLab.Location = new System.Drawing.Point(318, 36);
            this.runningMessageLab.Name = "runningMessageLab";
            this.runningMessageLab.Size = new System.Drawing.Size(300, 23);
            this.runningMessageLab.TabIndex = 3;
            // 
            // openMainFormButX
            // 
            this.openMainFormButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.openMainFormButX.Location = new System.Drawing.Point(12, 65);
            this.openMainFormButX.Name = "openMainFormButX";
            this.openMainFormButX.Size = new System.Drawing.Size(110, 23);
            this.openMainFormButX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.openMainFormButX.TabIndex = 4;
            this.openMainFormButX.Text = "计划编辑器(&E)";
            this.openMainFormButX.Click += new System.EventHandler(this.openMainFormButX_Click);
            // 
            // startStopButX
            // 
            this.startStopButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.startStopButX.Location = new System.Drawing.Point(128, 65);
            this.startStopButX.Name = "startStopButX";
            this.startStopButX.Size = new System.Drawing.Size(110, 23);
            this.startStopButX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.startStopButX.TabIndex = 5;
            this.startStopButX.Text = "启动重发(&S)";
            this.startStopButX.Click += new System.EventHandler(this.startStopButX_Click);
            // 
            // exitButX
            // 
            this.exitButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.exitButX.Location = new System.Drawing.Point(244, 65);
            this.exitButX.Name = "exitButX";
            this.exitButX.Size = new System.Drawing.Size(75, 23);
            this.exitButX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.exitButX.TabIndex = 6;
            this.exitButX.Text = "退出(&X)";
            this.exitButX.Click += new System.EventHandler(this.exitButX_Click);
            // 
            // repostListView
            // 
            this.repostListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.idHeader,
            this.titleHeader,
            this.beginHeader,
            this.endHeader,
            this.costHeader,
            this.stateHeader,
            this.messageHeader});
            this.repostListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.repostListView.FullRowSelect = true;
            this.repostListView.Location = new System.Drawing.Point(0, 96);
            this.repostListView.Name = "repostListView";
            this.repostListView.Size = new System.Drawing.Size(760, 250);
            this.repostListView.TabIndex = 1;
            this.repostListView.UseCompatibleStateImageBehavior = false;
            this.repostListView.View = System.Windows.Forms.View.Details;
            // 
            // idHeader
            // 
            this.idHeader.Text = "商品ID";
            this.idHeader.Width = 80;
            // 
            // titleHeader
            // 
            this.titleHeader.Text = "商品标题";
            this.titleHeader.Width = 200;
            // 
            // beginHeader
            // 
            this.beginHeader.Text = "开始";
            this.beginHeader.Width = 70;
            // 
            // endHeader
            // 
            this.endHeader.Text = "结束";
            this.endHeader.Width = 70;
            // 
            // costHeader
            // 
            this.costHeader.Text = "耗时";
            this.costHeader.Width = 90;
            // 
            // stateHeader
            // 
            this.stateHeader.Text = "结果";
            this.stateHeader.Width = 60;
            // 
            // messageHeader
            // 
            this.messageHeader.Text = "信息";
            this.messageHeader.Width = 180;
            // 
            // messageListBox
            // 
            this.messageListBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.messageListBox.FormattingEnabled = true;
            this.messageListBox.ItemHeight = 17;
            this.messageListBox.Location = new System.Drawing.Point(0, 346);
            this.messageListBox.Name = "messageListBox";
            this.messageListBox.Size = new System.Drawing.Size(760, 140);
            this.messageListBox.TabIndex = 2;
            // 
            // WorkMonitorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 486);
            this.Controls.Add(this.repostListView);
            this.Controls.Add(this.messageListBox);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "WorkMonitorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "阿里发发";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WorkMonitorForm_FormClosed);
            this.Load += new System.EventHandler(this.WorkMonitorForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.LabelX userLab;
        private DevComponents.DotNetBar.LabelX todayCountLab;
        private DevComponents.DotNetBar.LabelX threadStateLab;
        private DevComponents.DotNetBar.LabelX runningMessageLab;
        private DevComponents.DotNetBar.ButtonX openMainFormButX;
        private DevComponents.DotNetBar.ButtonX startStopButX;
        private DevComponents.DotNetBar.ButtonX exitButX;
        private DevComponents.DotNetBar.Controls.ListViewEx repostListView;
        private System.Windows.Forms.ColumnHeader idHeader;
        private System.Windows.Forms.ColumnHeader titleHeader;
        private System.Windows.Forms.ColumnHeader beginHeader;
        private System.Windows.Forms.ColumnHeader endHeader;
        private System.Windows.Forms.ColumnHeader costHeader;
        private System.Windows.Forms.ColumnHeader stateHeader;
        private System.Windows.Forms.ColumnHeader messageHeader;
        private System.Windows.Forms.ListBox messageListBox;
    }
}
