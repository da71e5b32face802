namespace AliFaFaUpgrader
{
    partial class UpgraderForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgraderForm));
            this.getVerInfoWorker = new System.ComponentModel.BackgroundWorker();
            this.downAliFaFaWorker = new System.ComponentModel.BackgroundWorker();
            this.zipAliFaFaWorker = new System.ComponentModel.BackgroundWorker();
            this.unZipAliFaFaWorker = new System.ComponentModel.BackgroundWorker();
            this.wizard1 = new DevComponents.DotNetBar.Wizard();
            this.welcomPage = new DevComponents.DotNetBar.WizardPage();
            this.welcomWarningBox = new DevComponents.DotNetBar.Controls.WarningBox();
            this.unZipAliFaFaCheckBoxX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.zipAliFaFaCheckBoxX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.upAliFaFaCheckBoxX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.upAliFaFaPage = new DevComponents.DotNetBar.WizardPage();
            this.downloadFileBut = new DevComponents.DotNetBar.ButtonX();
            this.upAliFaFaMsgLab = new DevComponents.DotNetBar.LabelX();
            this.downAliFaFaProgressBarX = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.upAliFaFaWarningBox = new DevComponents.DotNetBar.Controls.WarningBox();
            this.getAliFaFaInfoBut = new DevComponents.DotNetBar.ButtonX();
            this.newVerMemoTxtBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.newVerLab = new DevComponents.DotNetBar.LabelX();
            this.curVerLab = new DevComponents.DotNetBar.LabelX();
            this.newAliFaFaloadingCircle = new X.AliFaFa.UI.Miscellaneous.LoadingCircle();
            this.finishedPage = new DevComponents.DotNetBar.WizardPage();
            this.FinishedMessageLab = new DevComponents.DotNetBar.LabelX();
            this.zipAliFaFaPage = new DevComponents.DotNetBar.WizardPage();
            this.zipAliFaFaMemoTxt = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.zipAliFaFaBut = new DevComponents.DotNetBar.ButtonX();
            this.zipAliFaFaMessageLab = new DevComponents.DotNetBar.LabelX();
            this.zipAliFaFaWarningBox = new DevComponents.DotNetBar.Controls.WarningBox();
            this.zipAliFaFaloadingCircle = new X.AliFaFa.UI.Miscellaneous.LoadingCircle();
            this.unZipAliFaFaPage = new DevComponents.DotNetBar.WizardPage();
            this.zipListViewEx = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.zipDateCol = new System.Windows.Forms.ColumnHeader();
            this.labelX7 = new DevComponents.DotNetBar.LabelX();
            this.monthCalendar = new System.Windows.Forms.MonthCalendar();
            this.zipAliFaFaMemoLab = new DevComponents.DotNetBar.LabelX();
            this.unzipMessage = new DevComponents.DotNetBar.LabelX();
            this.unZipWarningBox = new DevComponents.DotNetBar.Controls.WarningBox();
            this.unZipBut = new DevComponents.DotNetBar.ButtonX();
            this.unZipLoadingCircle = new X.AliFaFa.UI.Miscellaneous.LoadingCircle();
            this.wizard1.SuspendLayout();
            this.welcomPage.SuspendLayout();
            this.upAliFaFaPage.SuspendLayout();
            this.finishedPage.SuspendLayout();
            this.zipAliFaFaPage.SuspendLayout();
            this.unZipAliFaFaPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // getVerInfoWorker
            // 
            this.getVerInfoWorker.WorkerSupportsCancellation = true;
            this.getVerInfoWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.getVerInfoWorker_DoWork);
            this.getVerInfoWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.getVerInfoWorker_RunWorkerCompleted);
            // 
            // downAliFaFaWorker
            // 
            this.downAliFaFaWorker.WorkerReportsProgress = true;
            this.downAliFaFaWorker.WorkerSupportsCancellation = true;
            this.downAliFaFaWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.downAliFaFaWorker_DoWork);
            this.downAliFaFaWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.downAliFaFaWorker_ProgressChanged);
            this.downAliFaFaWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.downAliFaFaWorker_RunWorkerCompleted);
            // 
            // zipAliFaFaWorker
            // 
            this.zipAliFaFaWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.zipAliFaFaWorker_DoWork);
            this.zipAliFaFaWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.zipAliFaFaWorker_RunWorkerCompleted);
            // 
            // unZipAliFaFaWorker
            // 
            this.unZipAliFaFaWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.unZipAliFaFaWorker_DoWork);
            this.unZipAliFaFaWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.unZipAliFaFaWorker_RunWorkerCompleted);
            // 
            // wizard1
            // 
            this.wizard1.BackButtonText = "上一步";
            this.wizard1.BackgroundImage = global::AliFaFaUpgrader.Properties.Resources.WizardOffice2007Background;
            this.wizard1.CancelButtonText = "取消";
            this.wizard1.Cursor = System.Windows.Forms.Cursors.Default;
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard1.FinishButtonTabIndex = 3;
            this.wizard1.FinishButtonText = "完成";
            // 
            // 
            // 
            this.wizard1.FooterStyle.BackColor = System.Drawing.Color.White;
            this.wizard1.FooterStyle.BackColorGradientAngle = 90;
            this.wizard1.FooterStyle.BorderBottomWidth = 1;
            this.wizard1.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderLeftWidth = 1;
            this.wizard1.FooterStyle.BorderRightWidth = 1;
            this.wizard1.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderTopWidth = 1;
            this.wizard1.FooterStyle.Class = "";
            this.wizard1.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizard1.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.wizard1.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard1.HeaderDescriptionFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.wizard1.HeaderDescriptionIndent = 16;
            this.wizard1.HeaderImage = global::AliFaFaUpgrader.Properties.Resources.Download48;
            // 
            // 
            // 
            this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
            this.wizard1.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.HeaderStyle.BorderBottomWidth = 1;
            this.wizard1.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.HeaderStyle.BorderLeftWidth = 1;
            this.wizard1.HeaderStyle.BorderRightWidth = 1;
            this.wizard1.HeaderStyle.BorderTopWidth = 1;
            this.wizard1.HeaderStyle.Class = "";
            this.wizard1.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizard1.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.wizard1.HelpButtonVisible = false;
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.NextButtonText = "下一步";
            this.wizard1.Size = new System.Drawing.Size(703, 490);
            this.wizard1.TabIndex = 1;
            this.wizard1.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.welcomPage,
            this.upAliFaFaPage,
            this.finishedPage,
            this.zipAliFaFaPage,
            this.unZipAliFaFaPage});
            // 
            // welcomPage
            // 
            this.welcomPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.welcomPage.AntiAlias = false;
            this.welcomPage.BackColor = System.Drawing.Color.Transparent;
            this.welcomPage.Controls.Add(this.welcomWarningBox);
            this.welcomPage.Controls.Add(this.unZipAliFaFaCheckBoxX);
            this.welcomPage.Controls.Add(this.zipAliFaFaCheckBoxX);
            this.welcomPage.Controls.Add(this.upAliFaFaCheckBoxX);
            this.welcomPage.Location = new System.Drawing.Point(7, 72);
            this.welcomPage.Name = "welcomPage";
            this.welcomPage.PageDescription = "欢迎使用阿里发发软件维护向导，该向导将帮助你备份或是还原阿里发发";
            this.welcomPage.PageHeaderImage = global::AliFaFaUpgrader.Properties.Resources.Wizard;
            this.welcomPage.PageTitle = "阿里发发软件维护";
            this.welcomPage.Size = new System.Drawing.Size(689, 360);
            // 
            // 
            // 
            this.welcomPage.Style.Class = "";
            this.welcomPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.welcomPage.StyleMouseDown.Class = "";
            this.welcomPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.welcomPage.StyleMouseOver.Class = "";
            this.welcomPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.welcomPage.TabIndex = 7;
            this.welcomPage.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.welcomPage_NextButtonClick);
            this.welcomPage.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.welcomPage_CancelButtonClick);
            // 
            // welcomWarningBox
            // 
            this.welcomWarningBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(219)))), ((int)(((byte)(249)))));
            this.welcomWarningBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.welcomWarningBox.Location = new System.Drawing.Point(0, 327);
            this.welcomWarningBox.Name = "welcomWarningBox";
            this.welcomWarningBox.OptionsButtonVisible = false;
            this.welcomWarningBox.Size = new System.Drawing.Size(689, 33);
            this.welcomWarningBox.TabIndex = 5;
            this.welcomWarningBox.Text = "<b>Warning Box</b> control with <i>text-markup</i> support.";
            this.welcomWarningBox.Visible = false;
            this.welcomWarningBox.CloseClick += new System.EventHandler(this.welcomWarningBox_CloseClick);
            // 
            // unZipAliFaFaCheckBoxX
            // 
            this.unZipAliFaFaCheckBoxX.BackgroundStyle.Class = "";
            this.unZipAliFaFaCheckBoxX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.unZipAliFaFaCheckBoxX.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.unZipAliFaFaCheckBoxX.Location = new System.Drawing.Point(66, 157);
            this.unZipAliFaFaCheckBoxX.Name = "unZipAliFaFaCheckBoxX";
            this.unZipAliFaFaCheckBoxX.Size = new System.Drawing.Size(274, 23);
            this.unZipAliFaFaCheckBoxX.TabIndex = 4;
            this.unZipAliFaFaCheckBoxX.Text = "恢复阿里发发软件至一个还原点";
            // 
            // zipAliFaFaCheckBoxX
            // 
            this.zipAliFaFaCheckBoxX.BackgroundStyle.Class = "";
            this.zipAliFaFaCheckBoxX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zipAliFaFaCheckBoxX.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.zipAliFaFaCheckBoxX.Location = new System.Drawing.Point(66, 102);
            this.zipAliFaFaCheckBoxX.Name = "zipAliFaFaCheckBoxX";
            this.zipAliFaFaCheckBoxX.Size = new System.Drawing.Size(274, 23);
            this.zipAliFaFaCheckBoxX.TabIndex = 3;
            this.zipAliFaFaCheckBoxX.Text = "创建阿里发发的软件还原点，以便下次恢复";
            // 
            // upAliFaFaCheckBoxX
            // 
            this.upAliFaFaCheckBoxX.BackgroundStyle.Class = "";
            this.upAliFaFaCheckBoxX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.upAliFaFaCheckBoxX.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.upAliFaFaCheckBoxX.Checked = true;
            this.upAliFaFaCheckBoxX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.upAliFaFaCheckBoxX.CheckValue = ((object)("Y"));
            this.upAliFaFaCheckBoxX.Location = new System.Drawing.Point(66, 47);
            this.upAliFaFaCheckBoxX.Name = "upAliFaFaCheckBoxX";
            this.upAliFaFaCheckBoxX.Size = new System.Drawing.Size(274, 23);
            this.upAliFaFaCheckBoxX.TabIndex = 2;
            this.upAliFaFaCheckBoxX.Text = "下载最新版阿里发发";
            // 
            // upAliFaFaPage
            // 
            this.upAliFaFaPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.upAliFaFaPage.AntiAlias = false;
            this.upAliFaFaPage.BackColor = System.Drawing.Color.Transparent;
            this.upAliFaFaPage.Controls.Add(this.downloadFileBut);
            this.upAliFaFaPage.Controls.Add(this.upAliFaFaMsgLab);
            this.upAliFaFaPage.Controls.Add(this.downAliFaFaProgressBarX);
            this.upAliFaFaPage.Controls.Add(this.upAliFaFaWarningBox);
            this.upAliFaFaPage.Controls.Add(this.getAliFaFaInfoBut);
            this.upAliFaFaPage.Controls.Add(this.newVerMemoTxtBox);
            this.upAliFaFaPage.Controls.Add(this.labelX3);
            this.upAliFaFaPage.Controls.Add(this.newVerLab);
            this.upAliFaFaPage.Controls.Add(this.curVerLab);
            this.upAliFaFaPage.Controls.Add(this.newAliFaFaloadingCircle);
            this.upAliFaFaPage.Location = new System.Drawing.Point(7, 72);
            this.upAliFaFaPage.Name = "upAliFaFaPage";
            this.upAliFaFaPage.PageDescription = "下载最新版本阿里发发软件或是创建一个阿里发发软件的还原点";
            this.upAliFaFaPage.PageTitle = "下载阿里发发或创建还原点";
            this.upAliFaFaPage.Size = new System.Drawing.Size(689, 360);
            // 
            // 
            // 
            this.upAliFaFaPage.Style.Class = "";
            this.upAliFaFaPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.upAliFaFaPage.StyleMouseDown.Class = "";
            this.upAliFaFaPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.upAliFaFaPage.StyleMouseOver.Class = "";
            this.upAliFaFaPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.upAliFaFaPage.TabIndex = 8;
            this.upAliFaFaPage.AfterPageDisplayed += new DevComponents.DotNetBar.WizardPageChangeEventHandler(this.upAliFaFaPage_AfterPageDisplayed);
            this.upAliFaFaPage.BackButtonClick += new System.ComponentModel.CancelEventHandler(this.upAliFaFaPage_BackButtonClick);
            this.upAliFaFaPage.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.upAliFaFaPage_CancelButtonClick);
            // 
            // downloadFileBut
            // 
            this.downloadFileBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.downloadFileBut.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.downloadFileBut.Location = new System.Drawing.Point(552, 273);
            this.downloadFileBut.Name = "downloadFileBut";
            this.downloadFileBut.Size = new System.Drawing.Size(75, 23);
            this.downloadFileBut.TabIndex = 9;
            this.downloadFileBut.Text = "更新";
            this.downloadFileBut.Visible = false;
            this.downloadFileBut.Click += new System.EventHandler(this.downloadFileBut_Click);
            // 
            // upAliFaFaMsgLab
            // 
            this.upAliFaFaMsgLab.BackgroundStyle.Class = "";
            this.upAliFaFaMsgLab.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.upAliFaFaMsgLab.Location = new System.Drawing.Point(100, 273);
            this.upAliFaFaMsgLab.Name = "upAliFaFaMsgLab";
            this.upAliFaFaMsgLab.Size = new System.Drawing.Size(446, 23);
            this.upAliFaFaMsgLab.TabIndex = 8;
            // 
            // downAliFaFaProgressBarX
            // 
            // 
            // 
            // 
            this.downAliFaFaProgressBarX.BackgroundStyle.Class = "";
            this.downAliFaFaProgressBarX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.downAliFaFaProgressBarX.Location = new System.Drawing.Point(67, 302);
            this.downAliFaFaProgressBarX.Name = "downAliFaFaProgressBarX";
            this.downAliFaFaProgressBarX.Size = new System.Drawing.Size(560, 19);
            this.downAliFaFaProgressBarX.TabIndex = 6;
            this.downAliFaFaProgressBarX.Text = "progressBarX1";
            this.downAliFaFaProgressBarX.Visible = false;
            // 
            // upAliFaFaWarningBox
            // 
            this.upAliFaFaWarningBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(219)))), ((int)(((byte)(249)))));
            this.upAliFaFaWarningBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.upAliFaFaWarningBox.Location = new System.Drawing.Point(0, 327);
            this.upAliFaFaWarningBox.Name = "upAliFaFaWarningBox";
            this.upAliFaFaWarningBox.OptionsButtonVisible = false;
            this.upAliFaFaWarningBox.Size = new System.Drawing.Size(689, 33);
            this.upAliFaFaWarningBox.TabIndex = 5;
            this.upAliFaFaWarningBox.Text = "<b><font color=\"#BA1419\"> 错误 </font></b> <font color=\"#F59D56\">未知</font>";
            this.upAliFaFaWarningBox.Visible = false;
            this.upAliFaFaWarningBox.CloseClick += new System.EventHandler(this.upAliFaFaWarningBox_CloseClick);
            // 
            // getAliFaFaInfoBut
            // 
            this.getAliFaFaInfoBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.getAliFaFaInfoBut.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.getAliFaFaInfoBut.Location = new System.Drawing.Point(552, 273);
            this.getAliFaFaInfoBut.Name = "getAliFaFaInfoBut";
            this.getAliFaFaInfoBut.Size = new System.Drawing.Size(75, 23);
            this.getAliFaFaInfoBut.TabIndex = 4;
            this.getAliFaFaInfoBut.Text = "刷新";
            this.getAliFaFaInfoBut.Visible = false;
            this.getAliFaFaInfoBut.Click += new System.EventHandler(this.getAliFaFaInfoBut_Click);
            // 
            // newVerMemoTxtBox
            // 
            this.newVerMemoTxtBox.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.newVerMemoTxtBox.Border.Class = "TextBoxBorder";
            this.newVerMemoTxtBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.newVerMemoTxtBox.Location = new System.Drawing.Point(67, 90);
            this.newVerMemoTxtBox.Multiline = true;
            this.newVerMemoTxtBox.Name = "newVerMemoTxtBox";
            this.newVerMemoTxtBox.ReadOnly = true;
            this.newVerMemoTxtBox.Size = new System.Drawing.Size(560, 177);
            this.newVerMemoTxtBox.TabIndex = 3;
            // 
            // labelX3
            // 
            this.labelX3.BackgroundStyle.Class = "";
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Location = new System.Drawing.Point(67, 61);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(75, 23);
            this.labelX3.TabIndex = 2;
            this.labelX3.Text = "更新说明：";
            // 
            // newVerLab
            // 
            this.newVerLab.BackgroundStyle.Class = "";
            this.newVerLab.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.newVerLab.Location = new System.Drawing.Point(67, 32);
            this.newVerLab.Name = "newVerLab";
            this.newVerLab.Size = new System.Drawing.Size(422, 23);
            this.newVerLab.TabIndex = 1;
            this.newVerLab.Text = "目前阿里发发最新版本：";
            // 
            // curVerLab
            // 
            this.curVerLab.BackgroundStyle.Class = "";
            this.curVerLab.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.curVerLab.Location = new System.Drawing.Point(67, 3);
            this.curVerLab.Name = "curVerLab";
            this.curVerLab.Size = new System.Drawing.Size(332, 23);
            this.curVerLab.TabIndex = 0;
            this.curVerLab.Text = "当前运行阿里发发版本：";
            // 
            // newAliFaFaloadingCircle
            // 
            this.newAliFaFaloadingCircle.Active = false;
            this.newAliFaFaloadingCircle.Color = System.Drawing.Color.DarkOrange;
            this.newAliFaFaloadingCircle.InnerCircleRadius = 8;
            this.newAliFaFaloadingCircle.Location = new System.Drawing.Point(67, 273);
            this.newAliFaFaloadingCircle.Name = "newAliFaFaloadingCircle";
            this.newAliFaFaloadingCircle.NumberSpoke = 24;
            this.newAliFaFaloadingCircle.OuterCircleRadius = 9;
            this.newAliFaFaloadingCircle.RotationSpeed = 100;
            this.newAliFaFaloadingCircle.Size = new System.Drawing.Size(27, 23);
            this.newAliFaFaloadingCircle.SpokeThickness = 4;
            this.newAliFaFaloadingCircle.StylePreset = X.AliFaFa.UI.Miscellaneous.LoadingCircle.StylePresets.SpokeSpin;
            this.newAliFaFaloadingCircle.TabIndex = 7;
            this.newAliFaFaloadingCircle.Text = "loadingCircle1";
            // 
            // finishedPage
            // 
            this.finishedPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.finishedPage.AntiAlias = false;
            this.finishedPage.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.finishedPage.BackButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.finishedPage.BackColor = System.Drawing.Color.Transparent;
            this.finishedPage.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.finishedPage.CancelButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.finishedPage.Controls.Add(this.FinishedMessageLab);
            this.finishedPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.finishedPage.Location = new System.Drawing.Point(7, 72);
            this.finishedPage.Name = "finishedPage";
            this.finishedPage.PageDescription = "< Wizard step description >";
            this.finishedPage.PageHeaderImage = global::AliFaFaUpgrader.Properties.Resources.Note;
            this.finishedPage.PageTitle = "完成";
            this.finishedPage.Size = new System.Drawing.Size(689, 360);
            // 
            // 
            // 
            this.finishedPage.Style.Class = "";
            this.finishedPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.finishedPage.StyleMouseDown.Class = "";
            this.finishedPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.finishedPage.StyleMouseOver.Class = "";
            this.finishedPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.finishedPage.TabIndex = 9;
            this.finishedPage.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.finishedPage_FinishButtonClick);
            // 
            // FinishedMessageLab
            // 
            this.FinishedMessageLab.BackgroundStyle.Class = "";
            this.FinishedMessageLab.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.FinishedMessageLab.Location = new System.Drawing.Point(61, 23);
            this.FinishedMessageLab.Name = "FinishedMessageLab";
            this.FinishedMessageLab.Size = new System.Drawing.Size(572, 314);
            this.FinishedMessageLab.TabIndex = 0;
            this.FinishedMessageLab.Text = "labelX4";
            this.FinishedMessageLab.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // zipAliFaFaPage
            // 
            this.zipAliFaFaPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zipAliFaFaPage.AntiAlias = false;
            this.zipAliFaFaPage.BackColor = System.Drawing.Color.Transparent;
            this.zipAliFaFaPage.Controls.Add(this.zipAliFaFaMemoTxt);
            this.zipAliFaFaPage.Controls.Add(this.labelX6);
            this.zipAliFaFaPage.Controls.Add(this.labelX2);
            this.zipAliFaFaPage.Controls.Add(this.zipAliFaFaBut);
            this.zipAliFaFaPage.Controls.Add(this.zipAliFaFaMessageLab);
            this.zipAliFaFaPage.Controls.Add(this.zipAliFaFaWarningBox);
            this.zipAliFaFaPage.Controls.Add(this.zipAliFaFaloadingCircle);
            this.zipAliFaFaPage.Location = new System.Drawing.Point(7, 72);
            this.zipAliFaFaPage.Name = "zipAliFaFaPage";
            this.zipAliFaFaPage.PageDescription = "你可以为阿里发发创建一个还原点，并在以后使用向导或是手工将阿里发发恢复到创建还原点时的状态";
            this.zipAliFaFaPage.PageHeaderImage = global::AliFaFaUpgrader.Properties.Resources.Zip;
            this.zipAliFaFaPage.PageTitle = "创建还原点";
            this.zipAliFaFaPage.Size = new System.Drawing.Size(689, 360);
            // 
            // 
            // 
            this.zipAliFaFaPage.Style.Class = "";
            this.zipAliFaFaPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.zipAliFaFaPage.StyleMouseDown.Class = "";
            this.zipAliFaFaPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.zipAliFaFaPage.StyleMouseOver.Class = "";
            this.zipAliFaFaPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zipAliFaFaPage.TabIndex = 10;
            this.zipAliFaFaPage.AfterPageDisplayed += new DevComponents.DotNetBar.WizardPageChangeEventHandler(this.zipAliFaFaPage_AfterPageDisplayed);
            this.zipAliFaFaPage.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.zipAliFaFaPage_CancelButtonClick);
            // 
            // zipAliFaFaMemoTxt
            // 
            // 
            // 
            // 
            this.zipAliFaFaMemoTxt.Border.Class = "TextBoxBorder";
            this.zipAliFaFaMemoTxt.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zipAliFaFaMemoTxt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.zipAliFaFaMemoTxt.Location = new System.Drawing.Point(67, 91);
            this.zipAliFaFaMemoTxt.Multiline = true;
            this.zipAliFaFaMemoTxt.Name = "zipAliFaFaMemoTxt";
            this.zipAliFaFaMemoTxt.Size = new System.Drawing.Size(450, 201);
            this.zipAliFaFaMemoTxt.TabIndex = 14;
            // 
            // labelX6
            // 
            this.labelX6.BackgroundStyle.Class = "";
            this.labelX6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX6.Location = new System.Drawing.Point(67, 62);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(323, 23);
            this.labelX6.TabIndex = 13;
            this.labelX6.Text = "备注（您可以与当前创建的还原点写一段备注）：";
            // 
            // labelX2
            // 
            this.labelX2.BackgroundStyle.Class = "";
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(67, 33);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(450, 23);
            this.labelX2.TabIndex = 12;
            this.labelX2.Text = "点击“创建还原点”按钮开始创建还原点";
            // 
            // zipAliFaFaBut
            // 
            this.zipAliFaFaBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.zipAliFaFaBut.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.zipAliFaFaBut.Location = new System.Drawing.Point(523, 33);
            this.zipAliFaFaBut.Name = "zipAliFaFaBut";
            this.zipAliFaFaBut.Size = new System.Drawing.Size(75, 23);
            this.zipAliFaFaBut.TabIndex = 11;
            this.zipAliFaFaBut.Text = "创建还原点";
            this.zipAliFaFaBut.Click += new System.EventHandler(this.zipAliFaFaBut_Click);
            // 
            // zipAliFaFaMessageLab
            // 
            this.zipAliFaFaMessageLab.BackgroundStyle.Class = "";
            this.zipAliFaFaMessageLab.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zipAliFaFaMessageLab.Location = new System.Drawing.Point(100, 298);
            this.zipAliFaFaMessageLab.Name = "zipAliFaFaMessageLab";
            this.zipAliFaFaMessageLab.Size = new System.Drawing.Size(446, 23);
            this.zipAliFaFaMessageLab.TabIndex = 10;
            // 
            // zipAliFaFaWarningBox
            // 
            this.zipAliFaFaWarningBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(219)))), ((int)(((byte)(249)))));
            this.zipAliFaFaWarningBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.zipAliFaFaWarningBox.Location = new System.Drawing.Point(0, 327);
            this.zipAliFaFaWarningBox.Name = "zipAliFaFaWarningBox";
            this.zipAliFaFaWarningBox.OptionsButtonVisible = false;
            this.zipAliFaFaWarningBox.Size = new System.Drawing.Size(689, 33);
            this.zipAliFaFaWarningBox.TabIndex = 0;
            this.zipAliFaFaWarningBox.Text = "<b>Warning Box</b> control with <i>text-markup</i> support.";
            this.zipAliFaFaWarningBox.Visible = false;
            // 
            // zipAliFaFaloadingCircle
            // 
            this.zipAliFaFaloadingCircle.Active = false;
            this.zipAliFaFaloadingCircle.Color = System.Drawing.Color.DarkOrange;
            this.zipAliFaFaloadingCircle.InnerCircleRadius = 8;
            this.zipAliFaFaloadingCircle.Location = new System.Drawing.Point(67, 298);
            this.zipAliFaFaloadingCircle.Name = "zipAliFaFaloadingCircle";
            this.zipAliFaFaloadingCircle.NumberSpoke = 24;
            this.zipAliFaFaloadingCircle.OuterCircleRadius = 9;
            this.zipAliFaFaloadingCircle.RotationSpeed = 100;
            this.zipAliFaFaloadingCircle.Size = new System.Drawing.Size(27, 23);
            this.zipAliFaFaloadingCircle.SpokeThickness = 4;
            this.zipAliFaFaloadingCircle.StylePreset = X.AliFaFa.UI.Miscellaneous.LoadingCircle.StylePresets.SpokeSpin;
            this.zipAliFaFaloadingCircle.TabIndex = 9;
            this.zipAliFaFaloadingCircle.Text = "loadingCircle1";
            this.zipAliFaFaloadingCircle.Visible = false;
            // 
            // unZipAliFaFaPage
            // 
            this.unZipAliFaFaPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.unZipAliFaFaPage.AntiAlias = false;
            this.unZipAliFaFaPage.BackColor = System.Drawing.Color.Transparent;
            this.unZipAliFaFaPage.Controls.Add(this.zipListViewEx);
            this.unZipAliFaFaPage.Controls.Add(this.labelX7);
            this.unZipAliFaFaPage.Controls.Add(this.monthCalendar);
            this.unZipAliFaFaPage.Controls.Add(this.zipAliFaFaMemoLab);
            this.unZipAliFaFaPage.Controls.Add(this.unzipMessage);
            this.unZipAliFaFaPage.Controls.Add(this.unZipWarningBox);
            this.unZipAliFaFaPage.Controls.Add(this.unZipBut);
            this.unZipAliFaFaPage.Controls.Add(this.unZipLoadingCircle);
            this.unZipAliFaFaPage.Location = new System.Drawing.Point(7, 72);
            this.unZipAliFaFaPage.Name = "unZipAliFaFaPage";
            this.unZipAliFaFaPage.PageDescription = "将阿里发发还原至以前创建的一个还原点";
            this.unZipAliFaFaPage.PageHeaderImage = global::AliFaFaUpgrader.Properties.Resources.UnZipEx;
            this.unZipAliFaFaPage.PageTitle = "还原阿里发发";
            this.unZipAliFaFaPage.Size = new System.Drawing.Size(689, 360);
            // 
            // 
            // 
            this.unZipAliFaFaPage.Style.Class = "";
            this.unZipAliFaFaPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.unZipAliFaFaPage.StyleMouseDown.Class = "";
            this.unZipAliFaFaPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.unZipAliFaFaPage.StyleMouseOver.Class = "";
            this.unZipAliFaFaPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.unZipAliFaFaPage.TabIndex = 11;
            this.unZipAliFaFaPage.AfterPageDisplayed += new DevComponents.DotNetBar.WizardPageChangeEventHandler(this.unZipAliFaFaPage_AfterPageDisplayed);
            this.unZipAliFaFaPage.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.unZipAliFaFaPage_CancelButtonClick);
            // 
            // zipListViewEx
            // 
            // 
            // 
            // 
            this.zipListViewEx.Border.Class = "ListViewBorder";
            this.zipListViewEx.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zipListViewEx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.zipDateCol});
            this.zipListViewEx.Location = new System.Drawing.Point(260, 33);
            this.zipListViewEx.MultiSelect = false;
            this.zipListViewEx.Name = "zipListViewEx";
            this.zipListViewEx.Size = new System.Drawing.Size(250, 180);
            this.zipListViewEx.TabIndex = 21;
            this.zipListViewEx.UseCompatibleStateImageBehavior = false;
            this.zipListViewEx.View = System.Windows.Forms.View.Details;
            this.zipListViewEx.SelectedIndexChanged += new System.EventHandler(this.zipListViewEx_SelectedIndexChanged);
            this.zipListViewEx.SizeChanged += new System.EventHandler(this.zipListViewEx_SizeChanged);
            // 
            // zipDateCol
            // 
            this.zipDateCol.Text = "当前日期";
            this.zipDateCol.Width = 230;
            // 
            // labelX7
            // 
            this.labelX7.BackgroundStyle.Class = "";
            this.labelX7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX7.Location = new System.Drawing.Point(67, 3);
            this.labelX7.Name = "labelX7";
            this.labelX7.Size = new System.Drawing.Size(450, 23);
            this.labelX7.TabIndex = 20;
            this.labelX7.Text = "选择一个还原点创建的日期";
            // 
            // monthCalendar
            // 
            this.monthCalendar.Location = new System.Drawing.Point(67, 33);
            this.monthCalendar.MaxSelectionCount = 1;
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.TabIndex = 19;
            this.monthCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_DateSelected);
            // 
            // zipAliFaFaMemoLab
            // 
            this.zipAliFaFaMemoLab.BackgroundStyle.Class = "";
            this.zipAliFaFaMemoLab.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zipAliFaFaMemoLab.Location = new System.Drawing.Point(67, 225);
            this.zipAliFaFaMemoLab.Name = "zipAliFaFaMemoLab";
            this.zipAliFaFaMemoLab.Size = new System.Drawing.Size(531, 67);
            this.zipAliFaFaMemoLab.TabIndex = 18;
            this.zipAliFaFaMemoLab.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.zipAliFaFaMemoLab.WordWrap = true;
            // 
            // unzipMessage
            // 
            this.unzipMessage.BackgroundStyle.Class = "";
            this.unzipMessage.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.unzipMessage.Location = new System.Drawing.Point(100, 298);
            this.unzipMessage.Name = "unzipMessage";
            this.unzipMessage.Size = new System.Drawing.Size(446, 23);
            this.unzipMessage.TabIndex = 15;
            // 
            // unZipWarningBox
            // 
            this.unZipWarningBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(219)))), ((int)(((byte)(249)))));
            this.unZipWarningBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.unZipWarningBox.Location = new System.Drawing.Point(0, 327);
            this.unZipWarningBox.Name = "unZipWarningBox";
            this.unZipWarningBox.OptionsButtonVisible = false;
            this.unZipWarningBox.Size = new System.Drawing.Size(689, 33);
            this.unZipWarningBox.TabIndex = 13;
            this.unZipWarningBox.Text = "<b>Warning Box</b> control with <i>text-markup</i> support.";
            this.unZipWarningBox.Visible = false;
            this.unZipWarningBox.CloseClick += new System.EventHandler(this.unZipWarningBox_CloseClick);
            // 
            // unZipBut
            // 
            this.unZipBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.unZipBut.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.unZipBut.Location = new System.Drawing.Point(523, 33);
            this.unZipBut.Name = "unZipBut";
            this.unZipBut.Size = new System.Drawing.Size(75, 23);
            this.unZipBut.TabIndex = 12;
            this.unZipBut.Text = "还原";
            this.unZipBut.Click += new System.EventHandler(this.unZipBut_Click);
            // 
            // unZipLoadingCircle
            // 
            this.unZipLoadingCircle.Active = false;
            this.unZipLoadingCircle.Color = System.Drawing.Color.DarkOrange;
            this.unZipLoadingCircle.InnerCircleRadius = 8;
            this.unZipLoadingCircle.Location = new System.Drawing.Point(67, 298);
            this.unZipLoadingCircle.Name = "unZipLoadingCircle";
            this.unZipLoadingCircle.NumberSpoke = 24;
            this.unZipLoadingCircle.OuterCircleRadius = 9;
            this.unZipLoadingCircle.RotationSpeed = 100;
            this.unZipLoadingCircle.Size = new System.Drawing.Size(27, 23);
            this.unZipLoadingCircle.SpokeThickness = 4;
            this.unZipLoadingCircle.StylePreset = X.AliFaFa.UI.Miscellaneous.LoadingCircle.StylePresets.SpokeSpin;
            this.unZipLoadingCircle.TabIndex = 14;
            this.unZipLoadingCircle.Text = "loadingCircle1";
            this.unZipLoadingCircle.Visible = false;
            // 
            // UpgraderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(703, 490);
            this.Controls.Add(this.wizard1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UpgraderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "阿里发发软件维护";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpgraderForm_FormClosing);
            this.wizard1.ResumeLayout(false);
            this.welcomPage.ResumeLayout(false);
            this.upAliFaFaPage.ResumeLayout(false);
            this.finishedPage.ResumeLayout(false);
            this.zipAliFaFaPage.ResumeLayout(false);
            this.unZipAliFaFaPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker getVerInfoWorker;
        private System.ComponentModel.BackgroundWorker downAliFaFaWorker;
        private System.ComponentModel.BackgroundWorker zipAliFaFaWorker;
        private System.ComponentModel.BackgroundWorker unZipAliFaFaWorker;

        #region WinForm设计器控件

        private DevComponents.DotNetBar.Wizard wizard1;
        private DevComponents.DotNetBar.WizardPage welcomPage;
        private DevComponents.DotNetBar.WizardPage upAliFaFaPage;
        private DevComponents.DotNetBar.Controls.CheckBoxX zipAliFaFaCheckBoxX;
        private DevComponents.DotNetBar.Controls.CheckBoxX upAliFaFaCheckBoxX;
        private DevComponents.DotNetBar.Controls.CheckBoxX unZipAliFaFaCheckBoxX;
        private DevComponents.DotNetBar.LabelX curVerLab;
        private DevComponents.DotNetBar.LabelX newVerLab;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.TextBoxX newVerMemoTxtBox;
        private DevComponents.DotNetBar.ButtonX getAliFaFaInfoBut;


        private DevComponents.DotNetBar.Controls.ProgressBarX downAliFaFaProgressBarX;
        private DevComponents.DotNetBar.Controls.WarningBox upAliFaFaWarningBox;
        private X.AliFaFa.UI.Miscellaneous.LoadingCircle newAliFaFaloadingCircle;
        private DevComponents.DotNetBar.LabelX upAliFaFaMsgLab;
        private DevComponents.DotNetBar.ButtonX downloadFileBut;
        private DevComponents.DotNetBar.WizardPage finishedPage;
        private DevComponents.DotNetBar.WizardPage zipAliFaFaPage;
        private DevComponents.DotNetBar.WizardPage unZipAliFaFaPage;
        private DevComponents.DotNetBar.Controls.WarningBox welcomWarningBox;
        private DevComponents.DotNetBar.Controls.WarningBox zipAliFaFaWarningBox;
        private DevComponents.DotNetBar.LabelX zipAliFaFaMessageLab;
        private X.AliFaFa.UI.Miscellaneous.LoadingCircle zipAliFaFaloadingCircle;
        private DevComponents.DotNetBar.ButtonX zipAliFaFaBut;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX unzipMessage;
        private X.AliFaFa.UI.Miscellaneous.LoadingCircle unZipLoadingCircle;
        private DevComponents.DotNetBar.Controls.WarningBox unZipWarningBox;
        private DevComponents.DotNetBar.ButtonX unZipBut;
        private DevComponents.DotNetBar.LabelX zipAliFaFaMemoLab;
        private System.Windows.Forms.MonthCalendar monthCalendar;
        private DevComponents.DotNetBar.Controls.TextBoxX zipAliFaFaMemoTxt;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.LabelX labelX7;
        private DevComponents.DotNetBar.Controls.ListViewEx zipListViewEx;
        private System.Windows.Forms.ColumnHeader zipDateCol;
        private DevComponents.DotNetBar.LabelX FinishedMessageLab;

        #endregion
    }
}
