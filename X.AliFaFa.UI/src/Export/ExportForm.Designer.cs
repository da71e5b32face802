namespace X.AliFaFa.UI.Export
{
    partial class ExportForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.saveBut = new DevComponents.DotNetBar.ButtonX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.upProductCBx = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.upReporstCBx = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.upKeywordCBx = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cleanafterUpCBx = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.memoTBx = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.memoTBx);
            this.panel1.Controls.Add(this.labelX3);
            this.panel1.Controls.Add(this.buttonX2);
            this.panel1.Controls.Add(this.cleanafterUpCBx);
            this.panel1.Controls.Add(this.upKeywordCBx);
            this.panel1.Controls.Add(this.labelX2);
            this.panel1.Controls.Add(this.upReporstCBx);
            this.panel1.Controls.Add(this.upProductCBx);
            this.panel1.Controls.Add(this.labelX1);
            this.panel1.Controls.Add(this.saveBut);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(461, 307);
            this.panel1.TabIndex = 0;
            // 
            // saveBut
            // 
            this.saveBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.saveBut.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.saveBut.Location = new System.Drawing.Point(221, 272);
            this.saveBut.Name = "saveBut";
            this.saveBut.Size = new System.Drawing.Size(75, 23);
            this.saveBut.TabIndex = 0;
            this.saveBut.Text = "保存";
            this.saveBut.Click += new System.EventHandler(this.saveBut_Click);
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 12);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(186, 23);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "商品信息导出设置";
            // 
            // upProductCBx
            // 
            this.upProductCBx.Checked = true;
            this.upProductCBx.CheckState = System.Windows.Forms.CheckState.Checked;
            this.upProductCBx.CheckValue = "Y";
            this.upProductCBx.Location = new System.Drawing.Point(69, 88);
            this.upProductCBx.Name = "upProductCBx";
            this.upProductCBx.Size = new System.Drawing.Size(116, 23);
            this.upProductCBx.TabIndex = 2;
            this.upProductCBx.Text = "更新商品信息";
            // 
            // upReporstCBx
            // 
            this.upReporstCBx.Checked = true;
            this.upReporstCBx.CheckState = System.Windows.Forms.CheckState.Checked;
            this.upReporstCBx.CheckValue = "Y";
            this.upReporstCBx.Location = new System.Drawing.Point(206, 88);
            this.upReporstCBx.Name = "upReporstCBx";
            this.upReporstCBx.Size = new System.Drawing.Size(165, 23);
            this.upReporstCBx.TabIndex = 3;
            this.upReporstCBx.Text = "更新发布计划";
            // 
            // labelX2
            // 
            this.labelX2.Location = new System.Drawing.Point(57, 59);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(318, 23);
            this.labelX2.TabIndex = 4;
            this.labelX2.Text = "<b>请选择您希望导入到客户系统中的相关设置</b>";
            // 
            // upKeywordCBx
            // 
            this.upKeywordCBx.Checked = true;
            this.upKeywordCBx.CheckState = System.Windows.Forms.CheckState.Checked;
            this.upKeywordCBx.CheckValue = "Y";
            this.upKeywordCBx.Location = new System.Drawing.Point(69, 117);
            this.upKeywordCBx.Name = "upKeywordCBx";
            this.upKeywordCBx.Size = new System.Drawing.Size(141, 23);
            this.upKeywordCBx.TabIndex = 5;
            this.upKeywordCBx.Text = "更新关键词";
            // 
            // cleanafterUpCBx
            // 
            this.cleanafterUpCBx.Checked = true;
            this.cleanafterUpCBx.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cleanafterUpCBx.CheckValue = "Y";
            this.cleanafterUpCBx.Location = new System.Drawing.Point(206, 117);
            this.cleanafterUpCBx.Name = "cleanafterUpCBx";
            this.cleanafterUpCBx.Size = new System.Drawing.Size(202, 23);
            this.cleanafterUpCBx.TabIndex = 6;
            this.cleanafterUpCBx.Text = "更新前先清空用户相关设置";
            // 
            // buttonX2
            // 
            this.buttonX2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX2.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.buttonX2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonX2.Location = new System.Drawing.Point(325, 272);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new System.Drawing.Size(75, 23);
            this.buttonX2.TabIndex = 7;
            this.buttonX2.Text = "关闭";
            // 
            // labelX3
            // 
            this.labelX3.Location = new System.Drawing.Point(57, 155);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(75, 23);
            this.labelX3.TabIndex = 8;
            this.labelX3.Text = "<b>备注</b>";
            // 
            // memoTBx
            // 
            // 
            // 
            // 
            this.memoTBx.Border.Class = "TextBoxBorder";
            this.memoTBx.Location = new System.Drawing.Point(69, 184);
            this.memoTBx.Multiline = true;
            this.memoTBx.Name = "memoTBx";
            this.memoTBx.Size = new System.Drawing.Size(331, 82);
            this.memoTBx.TabIndex = 9;
            // 
            // ExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 307);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportForm";
            this.Text = "导出设置";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX saveBut;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.CheckBoxX upProductCBx;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.CheckBoxX upReporstCBx;
        private DevComponents.DotNetBar.Controls.CheckBoxX cleanafterUpCBx;
        private DevComponents.DotNetBar.Controls.CheckBoxX upKeywordCBx;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.TextBoxX memoTBx;
    }
}
