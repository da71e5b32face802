namespace X.AliFaFa.UI.ProductInfo
{
    partial class ProductUpClassForm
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
            this.classColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.upProgressBarX = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.stateLabelX = new DevComponents.DotNetBar.LabelX();
            this.closeButX = new DevComponents.DotNetBar.ButtonX();
            this.upClassBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // productsListView
            // 
            this.productsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.titleColumnHeader,
            this.classColumnHeader});
            this.productsListView.FullRowSelect = true;
            this.productsListView.Location = new System.Drawing.Point(12, 12);
            this.productsListView.Name = "productsListView";
            this.productsListView.Size = new System.Drawing.Size(510, 260);
            this.productsListView.TabIndex = 0;
            this.productsListView.UseCompatibleStateImageBehavior = false;
            this.productsListView.View = System.Windows.Forms.View.Details;
            // 
            // titleColumnHeader
            // 
            this.titleColumnHeader.Text = "商品标题";
            this.titleColumnHeader.Width = 280;
            // 
            // classColumnHeader
            // 
            this.classColumnHeader.Text = "类目";
            this.classColumnHeader.Width = 200;
            // 
            // upProgressBarX
            // 
            this.upProgressBarX.Location = new System.Drawing.Point(12, 280);
            this.upProgressBarX.Name = "upProgressBarX";
            this.upProgressBarX.Size = new System.Drawing.Size(510, 20);
            this.upProgressBarX.TabIndex = 1;
            // 
            // stateLabelX
            // 
            this.stateLabelX.Location = new System.Drawing.Point(12, 308);
            this.stateLabelX.Name = "stateLabelX";
            this.stateLabelX.Size = new System.Drawing.Size(400, 23);
            this.stateLabelX.TabIndex = 2;
            this.stateLabelX.Text = "正在更新";
            // 
            // closeButX
            // 
            this.closeButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.closeButX.Location = new System.Drawing.Point(437, 306);
            this.closeButX.Name = "closeButX";
            this.closeButX.Size = new System.Drawing.Size(85, 27);
            this.closeButX.TabIndex = 3;
            this.closeButX.Text = "关闭";
            this.closeButX.Click += new System.EventHandler(this.closeButX_Click);
            // 
            // upClassBackgroundWorker
            // 
            this.upClassBackgroundWorker.WorkerReportsProgress = true;
            this.upClassBackgroundWorker.WorkerSupportsCancellation = true;
            this.upClassBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.upClassBackgroundWorker_DoWork);
            this.upClassBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.upClassBackgroundWorker_ProgressChanged);
            this.upClassBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.upClassBackgroundWorker_RunWorkerCompleted);
            // 
            // ProductUpClassForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 345);
            this.Controls.Add(this.closeButX);
            this.Controls.Add(this.stateLabelX);
            this.Controls.Add(this.upProgressBarX);
            this.Controls.Add(this.productsListView);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProductUpClassForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "更新商品类目";
            this.Load += new System.EventHandler(this.ProductUpClassForm_Load);
            this.Shown += new System.EventHandler(this.ProductUpClassForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProductUpClassForm_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.Controls.ListViewEx productsListView;
        private System.Windows.Forms.ColumnHeader titleColumnHeader;
        private System.Windows.Forms.ColumnHeader classColumnHeader;
        private DevComponents.DotNetBar.Controls.ProgressBarX upProgressBarX;
        private DevComponents.DotNetBar.LabelX stateLabelX;
        private DevComponents.DotNetBar.ButtonX closeButX;
        private System.ComponentModel.BackgroundWorker upClassBackgroundWorker;
    }
}
