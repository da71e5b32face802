namespace X.AliFaFa.UI.Reporst
{
    partial class SmallReportForm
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
            this.summaryLabelX = new DevComponents.DotNetBar.LabelX();
            this.historyListView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.timeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.titleColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.resultColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.costColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.messageColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // summaryLabelX
            // 
            this.summaryLabelX.Dock = System.Windows.Forms.DockStyle.Top;
            this.summaryLabelX.Name = "summaryLabelX";
            this.summaryLabelX.Size = new System.Drawing.Size(634, 30);
            this.summaryLabelX.TabIndex = 0;
            // 
            // historyListView
            // 
            this.historyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.timeColumnHeader,
            this.titleColumnHeader,
            this.resultColumnHeader,
            this.costColumnHeader,
            this.messageColumnHeader});
            this.historyListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyListView.FullRowSelect = true;
            this.historyListView.Name = "historyListView";
            this.historyListView.TabIndex = 1;
            this.historyListView.UseCompatibleStateImageBehavior = false;
            this.historyListView.View = System.Windows.Forms.View.Details;
            // 
            // timeColumnHeader
            // 
            this.timeColumnHeader.Text = "时间";
            this.timeColumnHeader.Width = 70;
            // 
            // titleColumnHeader
            // 
            this.titleColumnHeader.Text = "商品";
            this.titleColumnHeader.Width = 250;
            // 
            // resultColumnHeader
            // 
            this.resultColumnHeader.Text = "结果";
            this.resultColumnHeader.Width = 50;
            // 
            // costColumnHeader
            // 
            this.costColumnHeader.Text = "耗时";
            this.costColumnHeader.Width = 90;
            // 
            // messageColumnHeader
            // 
            this.messageColumnHeader.Text = "消息";
            this.messageColumnHeader.Width = 150;
            // 
            // SmallReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 361);
            this.Controls.Add(this.historyListView);
            this.Controls.Add(this.summaryLabelX);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "SmallReportForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "今日重发统计";
            this.Load += new System.EventHandler(this.SmallReportForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX summaryLabelX;
        private DevComponents.DotNetBar.Controls.ListViewEx historyListView;
        private System.Windows.Forms.ColumnHeader timeColumnHeader;
        private System.Windows.Forms.ColumnHeader titleColumnHeader;
        private System.Windows.Forms.ColumnHeader resultColumnHeader;
        private System.Windows.Forms.ColumnHeader costColumnHeader;
        private System.Windows.Forms.ColumnHeader messageColumnHeader;
    }
}
