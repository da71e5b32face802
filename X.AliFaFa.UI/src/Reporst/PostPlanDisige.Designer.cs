namespace X.AliFaFa.UI.Reporst
{
    partial class PostPlanDisige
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.includeUnKeyCheckBox = new System.Windows.Forms.CheckBox();
            this.allKeyCheckBox = new System.Windows.Forms.CheckBox();
            this.keywordPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.keywordComboBox = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.allStarCheckBox = new System.Windows.Forms.CheckBox();
            this.starPanel = new System.Windows.Forms.Panel();
            this.star5CheckBox = new System.Windows.Forms.CheckBox();
            this.star4CheckBox = new System.Windows.Forms.CheckBox();
            this.star3CheckBox = new System.Windows.Forms.CheckBox();
            this.star2CheckBox = new System.Windows.Forms.CheckBox();
            this.star1CheckBox = new System.Windows.Forms.CheckBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.spanDateCheckBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.planRouleComboBox = new System.Windows.Forms.ComboBox();
            this.spanDatePanel = new System.Windows.Forms.Panel();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.spanDaysNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.startTimePanel = new System.Windows.Forms.Panel();
            this.endTimeMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.startTimeMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.spanTimePanel = new System.Windows.Forms.Panel();
            this.spanTimeMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.startSpanMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.msgLabel = new System.Windows.Forms.Label();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.deadlineMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.deadlineCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.keywordPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.starPanel.SuspendLayout();
            this.panel6.SuspendLayout();
            this.spanDatePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spanDaysNumericUpDown)).BeginInit();
            this.startTimePanel.SuspendLayout();
            this.spanTimePanel.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(544, 503);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.cancelButton);
            this.panel1.Controls.Add(this.okButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(43, 446);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(498, 54);
            this.panel1.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(365, 14);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "取消";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(284, 14);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.keywordPanel);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Controls.Add(this.starPanel);
            this.flowLayoutPanel1.Controls.Add(this.panel6);
            this.flowLayoutPanel1.Controls.Add(this.spanDatePanel);
            this.flowLayoutPanel1.Controls.Add(this.startTimePanel);
            this.flowLayoutPanel1.Controls.Add(this.spanTimePanel);
            this.flowLayoutPanel1.Controls.Add(this.panel5);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(43, 33);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(458, 407);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.includeUnKeyCheckBox);
            this.panel2.Controls.Add(this.allKeyCheckBox);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(437, 36);
            this.panel2.TabIndex = 0;
            // 
            // includeUnKeyCheckBox
            // 
            this.includeUnKeyCheckBox.AutoSize = true;
            this.includeUnKeyCheckBox.Checked = true;
            this.includeUnKeyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.includeUnKeyCheckBox.Location = new System.Drawing.Point(106, 10);
            this.includeUnKeyCheckBox.Name = "includeUnKeyCheckBox";
            this.includeUnKeyCheckBox.Size = new System.Drawing.Size(144, 16);
            this.includeUnKeyCheckBox.TabIndex = 1;
            this.includeUnKeyCheckBox.Text = "包含未设置关键词项目";
            this.includeUnKeyCheckBox.UseVisualStyleBackColor = true;
            // 
            // allKeyCheckBox
            // 
            this.allKeyCheckBox.AutoSize = true;
            this.allKeyCheckBox.Checked = true;
            this.allKeyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.allKeyCheckBox.Location = new System.Drawing.Point(12, 10);
            this.allKeyCheckBox.Name = "allKeyCheckBox";
            this.allKeyCheckBox.Size = new System.Drawing.Size(84, 16);
            this.allKeyCheckBox.TabIndex = 0;
            this.allKeyCheckBox.Text = "所有关键词";
            this.allKeyCheckBox.UseVisualStyleBackColor = true;
            this.allKeyCheckBox.CheckedChanged += new System.EventHandler(this.allKeyCheckBox_CheckedChanged);
            // 
            // keywordPanel
            // 
            this.keywordPanel.Controls.Add(this.label1);
            this.keywordPanel.Controls.Add(this.keywordComboBox);
            this.keywordPanel.Location = new System.Drawing.Point(3, 45);
            this.keywordPanel.Name = "keywordPanel";
            this.keywordPanel.Size = new System.Drawing.Size(437, 36);
            this.keywordPanel.TabIndex = 2;
            this.keywordPanel.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "选择关键词";
            // 
            // keywordComboBox
            // 
            this.keywordComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.keywordComboBox.FormattingEnabled = true;
            this.keywordComboBox.Location = new System.Drawing.Point(97, 10);
            this.keywordComboBox.Name = "keywordComboBox";
            this.keywordComboBox.Size = new System.Drawing.Size(200, 20);
            this.keywordComboBox.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.allStarCheckBox);
            this.panel3.Location = new System.Drawing.Point(3, 87);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(437, 36);
            this.panel3.TabIndex = 1;
            // 
            // allStarCheckBox
            // 
            this.allStarCheckBox.AutoSize = true;
            this.allStarCheckBox.Checked = true;
            this.allStarCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.allStarCheckBox.Location = new System.Drawing.Point(12, 11);
            this.allStarCheckBox.Name = "allStarCheckBox";
            this.allStarCheckBox.Size = new System.Drawing.Size(72, 16);
            this.allStarCheckBox.TabIndex = 1;
            this.allStarCheckBox.Text = "所有星级";
            this.allStarCheckBox.UseVisualStyleBackColor = true;
            this.allStarCheckBox.CheckedChanged += new System.EventHandler(this.allStarCheckBox_CheckedChanged);
            // 
            // starPanel
            // 
            this.starPanel.Controls.Add(this.star5CheckBox);
            this.starPanel.Controls.Add(this.star4CheckBox);
            this.starPanel.Controls.Add(this.star3CheckBox);
            this.starPanel.Controls.Add(this.star2CheckBox);
            this.starPanel.Controls.Add(this.star1CheckBox);
            this.starPanel.Location = new System.Drawing.Point(3, 129);
            this.starPanel.Name = "starPanel";
            this.starPanel.Size = new System.Drawing.Size(437, 36);
            this.starPanel.TabIndex = 3;
            this.starPanel.Visible = false;
            // 
            // star5CheckBox
            // 
            this.star5CheckBox.AutoSize = true;
            this.star5CheckBox.Checked = true;
            this.star5CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.star5CheckBox.Location = new System.Drawing.Point(328, 10);
            this.star5CheckBox.Name = "star5CheckBox";
            this.star5CheckBox.Size = new System.Drawing.Size(54, 16);
            this.star5CheckBox.TabIndex = 11;
            this.star5CheckBox.Text = "星级5";
            this.star5CheckBox.UseVisualStyleBackColor = true;
            // 
            // star4CheckBox
            // 
            this.star4CheckBox.AutoSize = true;
            this.star4CheckBox.Checked = true;
            this.star4CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.star4CheckBox.Location = new System.Drawing.Point(253, 10);
            this.star4CheckBox.Name = "star4CheckBox";
            this.star4CheckBox.Size = new System.Drawing.Size(54, 16);
            this.star4CheckBox.TabIndex = 10;
            this.star4CheckBox.Text = "星级4";
            this.star4CheckBox.UseVisualStyleBackColor = true;
            // 
            // star3CheckBox
            // 
            this.star3CheckBox.AutoSize = true;
            this.star3CheckBox.Checked = true;
            this.star3CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.star3CheckBox.Location = new System.Drawing.Point(178, 10);
            this.star3CheckBox.Name = "star3CheckBox";
            this.star3CheckBox.Size = new System.Drawing.Size(54, 16);
            this.star3CheckBox.TabIndex = 9;
            this.star3CheckBox.Text = "星级3";
            this.star3CheckBox.UseVisualStyleBackColor = true;
            // 
            // star2CheckBox
            // 
            this.star2CheckBox.AutoSize = true;
            this.star2CheckBox.Location = new System.Drawing.Point(103, 10);
            this.star2CheckBox.Name = "star2CheckBox";
            this.star2CheckBox.Size = new System.Drawing.Size(54, 16);
            this.star2CheckBox.TabIndex = 8;
            this.star2CheckBox.Text = "星级2";
            this.star2CheckBox.UseVisualStyleBackColor = true;
            // 
            // star1CheckBox
            // 
            this.star1CheckBox.AutoSize = true;
            this.star1CheckBox.Location = new System.Drawing.Point(28, 10);
            this.star1CheckBox.Name = "star1CheckBox";
            this.star1CheckBox.Size = new System.Drawing.Size(54, 16);
            this.star1CheckBox.TabIndex = 7;
            this.star1CheckBox.Text = "星级1";
            this.star1CheckBox.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.spanDateCheckBox);
            this.panel6.Controls.Add(this.label2);
            this.panel6.Controls.Add(this.planRouleComboBox);
            this.panel6.Location = new System.Drawing.Point(3, 171);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(437, 36);
            this.panel6.TabIndex = 4;
            // 
            // spanDateCheckBox
            // 
            this.spanDateCheckBox.AutoSize = true;
            this.spanDateCheckBox.Checked = true;
            this.spanDateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.spanDateCheckBox.Location = new System.Drawing.Point(201, 11);
            this.spanDateCheckBox.Name = "spanDateCheckBox";
            this.spanDateCheckBox.Size = new System.Drawing.Size(96, 16);
            this.spanDateCheckBox.TabIndex = 4;
            this.spanDateCheckBox.Text = "指定日期间隔";
            this.spanDateCheckBox.UseVisualStyleBackColor = true;
            this.spanDateCheckBox.CheckedChanged += new System.EventHandler(this.spanDateCheckBox_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "计划规则";
            // 
            // planRouleComboBox
            // 
            this.planRouleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.planRouleComboBox.FormattingEnabled = true;
            this.planRouleComboBox.Items.AddRange(new object[] {
            "指定启止时间",
            "固定时间间隔"});
            this.planRouleComboBox.Location = new System.Drawing.Point(68, 9);
            this.planRouleComboBox.Name = "planRouleComboBox";
            this.planRouleComboBox.Size = new System.Drawing.Size(121, 20);
            this.planRouleComboBox.TabIndex = 2;
            this.planRouleComboBox.SelectedIndexChanged += new System.EventHandler(this.planRouleComboBox_SelectedIndexChanged);
            // 
            // spanDatePanel
            // 
            this.spanDatePanel.Controls.Add(this.startDateTimePicker);
            this.spanDatePanel.Controls.Add(this.spanDaysNumericUpDown);
            this.spanDatePanel.Controls.Add(this.label8);
            this.spanDatePanel.Controls.Add(this.label9);
            this.spanDatePanel.Location = new System.Drawing.Point(3, 213);
            this.spanDatePanel.Name = "spanDatePanel";
            this.spanDatePanel.Size = new System.Drawing.Size(437, 36);
            this.spanDatePanel.TabIndex = 7;
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.Location = new System.Drawing.Point(84, 9);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(130, 21);
            this.startDateTimePicker.TabIndex = 7;
            // 
            // spanDaysNumericUpDown
            // 
            this.spanDaysNumericUpDown.Location = new System.Drawing.Point(282, 9);
            this.spanDaysNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spanDaysNumericUpDown.Name = "spanDaysNumericUpDown";
            this.spanDaysNumericUpDown.Size = new System.Drawing.Size(130, 21);
            this.spanDaysNumericUpDown.TabIndex = 6;
            this.spanDaysNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(220, 13);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "间隔天数";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(26, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "开始日期";
            // 
            // startTimePanel
            // 
            this.startTimePanel.Controls.Add(this.endTimeMaskedTextBox);
            this.startTimePanel.Controls.Add(this.startTimeMaskedTextBox);
            this.startTimePanel.Controls.Add(this.label5);
            this.startTimePanel.Controls.Add(this.label4);
            this.startTimePanel.Location = new System.Drawing.Point(3, 255);
            this.startTimePanel.Name = "startTimePanel";
            this.startTimePanel.Size = new System.Drawing.Size(437, 36);
            this.startTimePanel.TabIndex = 5;
            // 
            // endTimeMaskedTextBox
            // 
            this.endTimeMaskedTextBox.Location = new System.Drawing.Point(280, 8);
            this.endTimeMaskedTextBox.Mask = "00时00分00秒000毫秒";
            this.endTimeMaskedTextBox.Name = "endTimeMaskedTextBox";
            this.endTimeMaskedTextBox.Size = new System.Drawing.Size(130, 21);
            this.endTimeMaskedTextBox.TabIndex = 4;
            this.endTimeMaskedTextBox.Text = "180000000";
            // 
            // startTimeMaskedTextBox
            // 
            this.startTimeMaskedTextBox.Location = new System.Drawing.Point(84, 8);
            this.startTimeMaskedTextBox.Mask = "00时00分00秒000毫秒";
            this.startTimeMaskedTextBox.Name = "startTimeMaskedTextBox";
            this.startTimeMaskedTextBox.Size = new System.Drawing.Size(130, 21);
            this.startTimeMaskedTextBox.TabIndex = 3;
            this.startTimeMaskedTextBox.Text = "090000000";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(220, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "结束时间";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(26, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "开始时间";
            // 
            // spanTimePanel
            // 
            this.spanTimePanel.Controls.Add(this.deadlineCheckBox);
            this.spanTimePanel.Controls.Add(this.deadlineMaskedTextBox);
            this.spanTimePanel.Controls.Add(this.spanTimeMaskedTextBox);
            this.spanTimePanel.Controls.Add(this.startSpanMaskedTextBox);
            this.spanTimePanel.Controls.Add(this.label6);
            this.spanTimePanel.Controls.Add(this.label7);
            this.spanTimePanel.Location = new System.Drawing.Point(3, 297);
            this.spanTimePanel.Name = "spanTimePanel";
            this.spanTimePanel.Size = new System.Drawing.Size(437, 64);
            this.spanTimePanel.TabIndex = 6;
            // 
            // spanTimeMaskedTextBox
            // 
            this.spanTimeMaskedTextBox.Location = new System.Drawing.Point(280, 8);
            this.spanTimeMaskedTextBox.Mask = "00时00分00秒000毫秒";
            this.spanTimeMaskedTextBox.Name = "spanTimeMaskedTextBox";
            this.spanTimeMaskedTextBox.Size = new System.Drawing.Size(130, 21);
            this.spanTimeMaskedTextBox.TabIndex = 4;
            this.spanTimeMaskedTextBox.Text = "000500000";
            // 
            // startSpanMaskedTextBox
            // 
            this.startSpanMaskedTextBox.Location = new System.Drawing.Point(84, 8);
            this.startSpanMaskedTextBox.Mask = "00时00分00秒000毫秒";
            this.startSpanMaskedTextBox.Name = "startSpanMaskedTextBox";
            this.startSpanMaskedTextBox.Size = new System.Drawing.Size(130, 21);
            this.startSpanMaskedTextBox.TabIndex = 3;
            this.startSpanMaskedTextBox.Text = "090000000";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(220, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 2;
            this.label6.Text = "间隔时间";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(26, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "开始时间";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.msgLabel);
            this.panel5.Location = new System.Drawing.Point(3, 367);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(437, 36);
            this.panel5.TabIndex = 8;
            // 
            // msgLabel
            // 
            this.msgLabel.AutoSize = true;
            this.msgLabel.Location = new System.Drawing.Point(10, 11);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(53, 12);
            this.msgLabel.TabIndex = 2;
            this.msgLabel.Text = "准备就绪";
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // deadlineMaskedTextBox
            // 
            this.deadlineMaskedTextBox.Location = new System.Drawing.Point(280, 35);
            this.deadlineMaskedTextBox.Mask = "00时00分00秒000毫秒";
            this.deadlineMaskedTextBox.Name = "deadlineMaskedTextBox";
            this.deadlineMaskedTextBox.Size = new System.Drawing.Size(130, 21);
            this.deadlineMaskedTextBox.TabIndex = 5;
            this.deadlineMaskedTextBox.Text = "180000000";
            this.deadlineMaskedTextBox.Visible = false;
            // 
            // deadlineCheckBox
            // 
            this.deadlineCheckBox.AutoSize = true;
            this.deadlineCheckBox.Location = new System.Drawing.Point(28, 37);
            this.deadlineCheckBox.Name = "deadlineCheckBox";
            this.deadlineCheckBox.Size = new System.Drawing.Size(72, 16);
            this.deadlineCheckBox.TabIndex = 6;
            this.deadlineCheckBox.Text = "截止时间";
            this.deadlineCheckBox.UseVisualStyleBackColor = true;
            this.deadlineCheckBox.CheckedChanged += new System.EventHandler(this.deadlineCheckBox_CheckedChanged);
            // 
            // PostPlanDisige
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(544, 503);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PostPlanDisige";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "发布计划设计器";
            this.Load += new System.EventHandler(this.PostPlanDisige_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.keywordPanel.ResumeLayout(false);
            this.keywordPanel.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.starPanel.ResumeLayout(false);
            this.starPanel.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.spanDatePanel.ResumeLayout(false);
            this.spanDatePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spanDaysNumericUpDown)).EndInit();
            this.startTimePanel.ResumeLayout(false);
            this.startTimePanel.PerformLayout();
            this.spanTimePanel.ResumeLayout(false);
            this.spanTimePanel.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox allKeyCheckBox;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox allStarCheckBox;
        private System.Windows.Forms.Panel keywordPanel;
        private System.Windows.Forms.ComboBox keywordComboBox;
        private System.Windows.Forms.Panel starPanel;
        private System.Windows.Forms.CheckBox star5CheckBox;
        private System.Windows.Forms.CheckBox star4CheckBox;
        private System.Windows.Forms.CheckBox star3CheckBox;
        private System.Windows.Forms.CheckBox star2CheckBox;
        private System.Windows.Forms.CheckBox star1CheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ComboBox planRouleComboBox;
        private System.Windows.Forms.Panel startTimePanel;
        private System.Windows.Forms.CheckBox includeUnKeyCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox endTimeMaskedTextBox;
        private System.Windows.Forms.MaskedTextBox startTimeMaskedTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel spanTimePanel;
        private System.Windows.Forms.MaskedTextBox spanTimeMaskedTextBox;
        private System.Windows.Forms.MaskedTextBox startSpanMaskedTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel spanDatePanel;
        private System.Windows.Forms.NumericUpDown spanDaysNumericUpDown;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label msgLabel;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.CheckBox spanDateCheckBox;
        private System.Windows.Forms.MaskedTextBox deadlineMaskedTextBox;
        private System.Windows.Forms.CheckBox deadlineCheckBox;
    }
}
