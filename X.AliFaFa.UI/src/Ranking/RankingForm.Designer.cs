namespace X.AliFaFa.UI.Ranking
{
    partial class RankingForm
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
            this.rankingListView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.keyWordColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.topColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.titleColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.timeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // rankingListView
            // 
            this.rankingListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.keyWordColumnHeader,
            this.topColumnHeader,
            this.titleColumnHeader,
            this.timeColumnHeader});
            this.rankingListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rankingListView.FullRowSelect = true;
            this.rankingListView.Name = "rankingListView";
            this.rankingListView.TabIndex = 0;
            this.rankingListView.UseCompatibleStateImageBehavior = false;
            this.rankingListView.View = System.Windows.Forms.View.Details;
            // 
            // keyWordColumnHeader
            // 
            this.keyWordColumnHeader.Text = "关键词";
            this.keyWordColumnHeader.Width = 100;
            // 
            // topColumnHeader
            // 
            this.topColumnHeader.Text = "排名";
            // 
            // titleColumnHeader
            // 
            this.titleColumnHeader.Text = "商品标题";
            this.titleColumnHeader.Width = 300;
            // 
            // timeColumnHeader
            // 
            this.timeColumnHeader.Text = "查询时间";
            this.timeColumnHeader.Width = 80;
            // 
            // RankingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.rankingListView);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "RankingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关键词排名";
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.Controls.ListViewEx rankingListView;
        private System.Windows.Forms.ColumnHeader keyWordColumnHeader;
        private System.Windows.Forms.ColumnHeader topColumnHeader;
        private System.Windows.Forms.ColumnHeader titleColumnHeader;
        private System.Windows.Forms.ColumnHeader timeColumnHeader;
    }
}
