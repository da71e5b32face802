namespace X.AliFaFa.UI.Reporst
{
    partial class ReporstForm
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
            this.productsListView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.titleColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.stateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.costColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.messageColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.stateLabelX = new DevComponents.DotNetBar.LabelX();
            this.closeButX = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // productsListView
            // 
            this.productsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.productsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.titleColumnHeader,
            this.stateColumnHeader,
            this.costColumnHeader,
            this.messageColumnHeader});
            this.productsListView.FullRowSelect = true;
            this.productsListView.Location = new System.Drawing.Point(12, 12);
            this.productsListView.Name = "productsListView";
            this.productsListView.Size = new System.Drawing.Size(610, 300);
            this.productsListView.TabIndex = 0;
            this.productsListView.UseCompatibleStateImageBehavior = false;
            this.productsListView.View = System.Windows.Forms.View.Details;
            // 
            // titleColumnHeader
            // 
            this.titleColumnHeader.Text = "商品标题";
            this.titleColumnHeader.Width = 260;
            // 
            // stateColumnHeader
            // 
            this.stateColumnHeader.Text = "状态";
            this.stateColumnHeader.Width = 70;
            // 
            // costColumnHeader
            // 
            this.costColumnHeader.Text = "耗时";
            this.costColumnHeader.Width = 90;
            // 
            // messageColumnHeader
            // 
            this.messageColumnHeader.Text = "消息";
            this.messageColumnHeader.Width = 180;
            // 
            // stateLabelX
            // 
            this.stateLabelX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stateLabelX.Location = new System.Drawing.Point(12, 322);
            this.stateLabelX.Name = "stateLabelX";
            this.stateLabelX.Size = new System.Drawing.Size(500, 23);
            this.stateLabelX.TabIndex = 1;
            // 
            // closeButX
            // 
            this.closeButX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.closeButX.Location = new System.Drawing.Point(537, 320);
            this.closeButX.Name = "closeButX";
            this.closeButX.Size = new System.Drawing.Size(85, 27);
            this.closeButX.TabIndex = 2;
            this.closeButX.Text = "关闭";
            this.closeButX.Click += new System.EventHandler(this.closeButX_Click);
            // 
            // ReporstForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 357);
            this.Controls.Add(this.closeButX);
            this.Controls.Add(this.stateLabelX);
            this.Controls.Add(this.productsListView);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReporstForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "立即重发";
            this.Load += new System.EventHandler(this.ReporstForm_Load);
            this.Shown += new System.EventHandler(this.ReporstForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReporstForm_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.Controls.ListViewEx productsListView;
        private System.Windows.Forms.ColumnHeader titleColumnHeader;
        private System.Windows.Forms.ColumnHeader stateColumnHeader;
        private System.Windows.Forms.ColumnHeader costColumnHeader;
        private System.Windows.Forms.ColumnHeader messageColumnHeader;
        private DevComponents.DotNetBar.LabelX stateLabelX;
        private DevComponents.DotNetBar.ButtonX closeButX;
    }
}
