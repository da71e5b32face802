using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace X.AliFaFa.UI.Messenger
{
    public partial class MessengerForm : System.Windows.Forms.Form
    {
        private IContainer components;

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
            this.components = new Container();
            ListViewItem placeholderItem = new ListViewItem("", "Notice.ico");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessengerForm));
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.exitBut = new DevComponents.DotNetBar.ButtonItem();
            this.upDateBut = new DevComponents.DotNetBar.ButtonItem();
            this.noticesList = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.dateLab = new DevComponents.DotNetBar.LabelX();
            this.subjectLab = new DevComponents.DotNetBar.LabelX();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panelEx1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "bar1 (bar1)";
            this.bar1.AccessibleName = "bar1";
            this.bar1.AccessibleRole = AccessibleRole.ToolBar;
            this.bar1.CanDockBottom = false;
            this.bar1.CanDockLeft = false;
            this.bar1.CanDockRight = false;
            this.bar1.CanDockTab = false;
            this.bar1.CanDockTop = false;
            this.bar1.CanUndock = false;
            this.bar1.Dock = DockStyle.Top;
            this.bar1.DockedBorderStyle = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.exitBut,
            this.upDateBut});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(694, 33);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.bar1.TabIndex = 0;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // exitBut
            // 
            this.exitBut.Name = "exitBut";
            this.exitBut.Text = " 退 出 ";
            this.exitBut.Click += new EventHandler(this.exitBut_Click);
            // 
            // upDateBut
            // 
            this.upDateBut.Name = "upDateBut";
            this.upDateBut.Text = "更新...";
            this.upDateBut.Click += new EventHandler(this.upDateBut_Click);
            // 
            // noticesList
            // 
            this.noticesList.Border.Class = "ListViewBorder";
            this.noticesList.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.noticesList.Dock = DockStyle.Top;
            this.noticesList.FullRowSelect = true;
            this.noticesList.GridLines = true;
            this.noticesList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.noticesList.Items.AddRange(new ListViewItem[] {
            placeholderItem});
            this.noticesList.Location = new System.Drawing.Point(0, 33);
            this.noticesList.MultiSelect = false;
            this.noticesList.Name = "noticesList";
            this.noticesList.Size = new System.Drawing.Size(694, 172);
            this.noticesList.SmallImageList = this.imageList1;
            this.noticesList.TabIndex = 1;
            this.noticesList.UseCompatibleStateImageBehavior = false;
            this.noticesList.View = View.Details;
            this.noticesList.SelectedIndexChanged += new EventHandler(this.noticesList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "标题";
            this.columnHeader1.Width = 400;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "日期";
            this.columnHeader2.Width = 200;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Notice.ico");
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.dateLab);
            this.panelEx1.Controls.Add(this.subjectLab);
            this.panelEx1.Dock = DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 205);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(694, 51);
            this.panelEx1.Style.Alignment = StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 2;
            // 
            // dateLab
            // 
            this.dateLab.BackgroundStyle.Class = "";
            this.dateLab.Location = new System.Drawing.Point(489, 25);
            this.dateLab.Name = "dateLab";
            this.dateLab.Size = new System.Drawing.Size(193, 23);
            this.dateLab.TabIndex = 1;
            this.dateLab.Text = "2009年12月12日 19点35分19秒";
            // 
            // subjectLab
            // 
            this.subjectLab.BackgroundStyle.Class = "";
            this.subjectLab.Location = new System.Drawing.Point(12, 12);
            this.subjectLab.Name = "subjectLab";
            this.subjectLab.Size = new System.Drawing.Size(408, 23);
            this.subjectLab.TabIndex = 0;
            this.subjectLab.Text = "<b>labelX1关于旬毒饵要人检要地地的厅人要在有在地 </b>";
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx2.Controls.Add(this.richTextBox);
            this.panelEx2.Dock = DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(0, 256);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(694, 270);
            this.panelEx2.Style.Alignment = StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 3;
            // 
            // richTextBox
            // 
            this.richTextBox.BackColor = System.Drawing.Color.White;
            this.richTextBox.BorderStyle = BorderStyle.None;
            this.richTextBox.Location = new System.Drawing.Point(3, 6);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(688, 261);
            this.richTextBox.TabIndex = 0;
            this.richTextBox.Text = "";
            // 
            // MessengerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 526);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.noticesList);
            this.Controls.Add(this.bar1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "MessengerForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "通知阅读器";
            this.Load += new EventHandler(this.MessengerForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panelEx1.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem exitBut;
        private DevComponents.DotNetBar.ButtonItem upDateBut;
        private DevComponents.DotNetBar.Controls.ListViewEx noticesList;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.LabelX dateLab;
        private DevComponents.DotNetBar.LabelX subjectLab;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList imageList1;
    }
}
