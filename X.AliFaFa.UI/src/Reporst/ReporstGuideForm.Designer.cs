namespace X.AliFaFa.UI.Reporst {
	partial class ReporstGuideForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReporstGuideForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelX6 = new DevComponents.DotNetBar.LabelX();
			this.spanDaysIntegerInput = new DevComponents.Editors.IntegerInput();
			this.labelX5 = new DevComponents.DotNetBar.LabelX();
			this.labelX2 = new DevComponents.DotNetBar.LabelX();
			this.startDateTimeInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
			this.spanMillisecondIntegerInput = new DevComponents.Editors.IntegerInput();
			this.randomSelectCBX = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.beginMillisecondIntegerInput = new DevComponents.Editors.IntegerInput();
			this.alarmLabX = new DevComponents.DotNetBar.LabelX();
			this.alarmPic = new System.Windows.Forms.PictureBox();
			this.spanTimeInpt = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
			this.timeCountLab = new DevComponents.DotNetBar.LabelX();
			this.labelX4 = new DevComponents.DotNetBar.LabelX();
			this.beginTimeIpt = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
			this.labelX3 = new DevComponents.DotNetBar.LabelX();
			this.cancelButX = new DevComponents.DotNetBar.ButtonX();
			this.okButX = new DevComponents.DotNetBar.ButtonX();
			this.productCountLab = new DevComponents.DotNetBar.LabelX();
			this.labelX1 = new DevComponents.DotNetBar.LabelX();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spanDaysIntegerInput)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.startDateTimeInput)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spanMillisecondIntegerInput)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.beginMillisecondIntegerInput)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.alarmPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spanTimeInpt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.beginTimeIpt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.labelX6);
			this.panel1.Controls.Add(this.spanDaysIntegerInput);
			this.panel1.Controls.Add(this.labelX5);
			this.panel1.Controls.Add(this.labelX2);
			this.panel1.Controls.Add(this.startDateTimeInput);
			this.panel1.Controls.Add(this.spanMillisecondIntegerInput);
			this.panel1.Controls.Add(this.randomSelectCBX);
			this.panel1.Controls.Add(this.beginMillisecondIntegerInput);
			this.panel1.Controls.Add(this.alarmLabX);
			this.panel1.Controls.Add(this.alarmPic);
			this.panel1.Controls.Add(this.spanTimeInpt);
			this.panel1.Controls.Add(this.timeCountLab);
			this.panel1.Controls.Add(this.labelX4);
			this.panel1.Controls.Add(this.beginTimeIpt);
			this.panel1.Controls.Add(this.labelX3);
			this.panel1.Controls.Add(this.cancelButX);
			this.panel1.Controls.Add(this.okButX);
			this.panel1.Controls.Add(this.productCountLab);
			this.panel1.Controls.Add(this.labelX1);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(594, 271);
			this.panel1.TabIndex = 0;
			// 
			// labelX6
			// 
			this.labelX6.BackgroundStyle.Class = "";
			this.labelX6.Location = new System.Drawing.Point(528, 152);
			this.labelX6.Name = "labelX6";
			this.labelX6.Size = new System.Drawing.Size(27, 23);
			this.labelX6.TabIndex = 29;
			this.labelX6.Text = "天";
			this.labelX6.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// spanDaysIntegerInput
			// 
			// 
			// 
			// 
			this.spanDaysIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
			this.spanDaysIntegerInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
			this.spanDaysIntegerInput.Enabled = false;
			this.spanDaysIntegerInput.Location = new System.Drawing.Point(442, 152);
			this.spanDaysIntegerInput.MaxValue = 366;
			this.spanDaysIntegerInput.MinValue = 1;
			this.spanDaysIntegerInput.Name = "spanDaysIntegerInput";
			this.spanDaysIntegerInput.ShowUpDown = true;
			this.spanDaysIntegerInput.Size = new System.Drawing.Size(80, 23);
			this.spanDaysIntegerInput.TabIndex = 28;
			this.spanDaysIntegerInput.Value = 1;
			// 
			// labelX5
			// 
			this.labelX5.BackgroundStyle.Class = "";
			this.labelX5.Location = new System.Drawing.Point(355, 152);
			this.labelX5.Name = "labelX5";
			this.labelX5.Size = new System.Drawing.Size(75, 23);
			this.labelX5.TabIndex = 27;
			this.labelX5.Text = "开始，每隔";
			this.labelX5.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// labelX2
			// 
			this.labelX2.BackgroundStyle.Class = "";
			this.labelX2.Location = new System.Drawing.Point(182, 152);
			this.labelX2.Name = "labelX2";
			this.labelX2.Size = new System.Drawing.Size(27, 23);
			this.labelX2.TabIndex = 26;
			this.labelX2.Text = "从";
			this.labelX2.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// startDateTimeInput
			// 
			// 
			// 
			// 
			this.startDateTimeInput.BackgroundStyle.Class = "DateTimeInputBackground";
			this.startDateTimeInput.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
			this.startDateTimeInput.ButtonDropDown.Visible = true;
			this.startDateTimeInput.CustomFormat = "yyyy-MM-dd";
			this.startDateTimeInput.Location = new System.Drawing.Point(212, 152);
			this.startDateTimeInput.LockUpdateChecked = false;
			// 
			// 
			// 
			this.startDateTimeInput.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
			// 
			// 
			// 
			this.startDateTimeInput.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
			this.startDateTimeInput.MonthCalendar.BackgroundStyle.Class = "";
			this.startDateTimeInput.MonthCalendar.ClearButtonVisible = true;
			// 
			// 
			// 
			this.startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
			this.startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
			this.startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.Class = "";
			this.startDateTimeInput.MonthCalendar.DisplayMonth = new System.DateTime(2010, 3, 1, 0, 0, 0, 0);
			this.startDateTimeInput.MonthCalendar.MarkedDates = new System.DateTime[0];
			this.startDateTimeInput.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
			// 
			// 
			// 
			this.startDateTimeInput.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.startDateTimeInput.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
			this.startDateTimeInput.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.startDateTimeInput.MonthCalendar.NavigationBackgroundStyle.Class = "";
			this.startDateTimeInput.MonthCalendar.TodayButtonVisible = true;
			this.startDateTimeInput.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
			this.startDateTimeInput.Name = "startDateTimeInput";
			this.startDateTimeInput.ShowCheckBox = true;
			this.startDateTimeInput.Size = new System.Drawing.Size(137, 23);
			this.startDateTimeInput.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.startDateTimeInput.TabIndex = 25;
			this.startDateTimeInput.LockUpdateChanged += new System.EventHandler(this.startDateTimeInput_LockUpdateChanged);
			this.startDateTimeInput.LocalizeString += new DevComponents.DotNetBar.DotNetBarManager.LocalizeStringEventHandler(this.startDateTimeInput_LocalizeString);
			// 
			// spanMillisecondIntegerInput
			// 
			// 
			// 
			// 
			this.spanMillisecondIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
			this.spanMillisecondIntegerInput.Location = new System.Drawing.Point(436, 55);
			this.spanMillisecondIntegerInput.MaxValue = 999;
			this.spanMillisecondIntegerInput.MinValue = 0;
			this.spanMillisecondIntegerInput.Name = "spanMillisecondIntegerInput";
			this.spanMillisecondIntegerInput.ShowUpDown = true;
			this.spanMillisecondIntegerInput.Size = new System.Drawing.Size(80, 23);
			this.spanMillisecondIntegerInput.TabIndex = 21;
			// 
			// randomSelectCBX
			// 
			this.randomSelectCBX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			// 
			// 
			// 
			this.randomSelectCBX.BackgroundStyle.Class = "";
			this.randomSelectCBX.Checked = true;
			this.randomSelectCBX.CheckState = System.Windows.Forms.CheckState.Checked;
			this.randomSelectCBX.CheckValue = "Y";
			this.randomSelectCBX.Location = new System.Drawing.Point(164, 206);
			this.randomSelectCBX.Name = "randomSelectCBX";
			this.randomSelectCBX.Size = new System.Drawing.Size(245, 23);
			this.randomSelectCBX.TabIndex = 16;
			this.randomSelectCBX.Text = "对选择的商品信息进行随机排序";
			// 
			// beginMillisecondIntegerInput
			// 
			// 
			// 
			// 
			this.beginMillisecondIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
			this.beginMillisecondIntegerInput.Location = new System.Drawing.Point(215, 55);
			this.beginMillisecondIntegerInput.MaxValue = 999;
			this.beginMillisecondIntegerInput.MinValue = 0;
			this.beginMillisecondIntegerInput.Name = "beginMillisecondIntegerInput";
			this.beginMillisecondIntegerInput.ShowUpDown = true;
			this.beginMillisecondIntegerInput.Size = new System.Drawing.Size(80, 23);
			this.beginMillisecondIntegerInput.TabIndex = 20;
			// 
			// alarmLabX
			// 
			this.alarmLabX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			// 
			// 
			// 
			this.alarmLabX.BackgroundStyle.Class = "";
			this.alarmLabX.Location = new System.Drawing.Point(192, 236);
			this.alarmLabX.Name = "alarmLabX";
			this.alarmLabX.Size = new System.Drawing.Size(217, 23);
			this.alarmLabX.TabIndex = 15;
			this.alarmLabX.Text = "labelX2";
			this.alarmLabX.Visible = false;
			// 
			// alarmPic
			// 
			this.alarmPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.alarmPic.Image = global::X.AliFaFa.UI.Properties.Resources.ALERT;
			this.alarmPic.Location = new System.Drawing.Point(162, 235);
			this.alarmPic.Name = "alarmPic";
			this.alarmPic.Size = new System.Drawing.Size(24, 24);
			this.alarmPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.alarmPic.TabIndex = 14;
			this.alarmPic.TabStop = false;
			this.alarmPic.Visible = false;
			// 
			// spanTimeInpt
			// 
			this.spanTimeInpt.AllowEmptyState = false;
			// 
			// 
			// 
			this.spanTimeInpt.BackgroundStyle.Class = "DateTimeInputBackground";
			this.spanTimeInpt.CustomFormat = "HH小时mm分ss秒";
			this.spanTimeInpt.FieldNavigation = DevComponents.Editors.eInputFieldNavigation.Page;
			this.spanTimeInpt.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
			this.spanTimeInpt.Location = new System.Drawing.Point(436, 84);
			this.spanTimeInpt.LockUpdateChecked = false;
			// 
			// 
			// 
			this.spanTimeInpt.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
			// 
			// 
			// 
			this.spanTimeInpt.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
			this.spanTimeInpt.MonthCalendar.BackgroundStyle.Class = "";
			this.spanTimeInpt.MonthCalendar.ClearButtonVisible = true;
			// 
			// 
			// 
			this.spanTimeInpt.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.spanTimeInpt.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
			this.spanTimeInpt.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.spanTimeInpt.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.spanTimeInpt.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.spanTimeInpt.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
			this.spanTimeInpt.MonthCalendar.CommandsBackgroundStyle.Class = "";
			this.spanTimeInpt.MonthCalendar.DisplayMonth = new System.DateTime(2009, 1, 1, 0, 0, 0, 0);
			this.spanTimeInpt.MonthCalendar.MarkedDates = new System.DateTime[0];
			this.spanTimeInpt.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
			// 
			// 
			// 
			this.spanTimeInpt.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.spanTimeInpt.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
			this.spanTimeInpt.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.spanTimeInpt.MonthCalendar.NavigationBackgroundStyle.Class = "";
			this.spanTimeInpt.MonthCalendar.TodayButtonVisible = true;
			this.spanTimeInpt.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
			this.spanTimeInpt.Name = "spanTimeInpt";
			this.spanTimeInpt.ShowUpDown = true;
			this.spanTimeInpt.Size = new System.Drawing.Size(146, 23);
			this.spanTimeInpt.TabIndex = 13;
			this.spanTimeInpt.Value = new System.DateTime(2009, 1, 6, 23, 36, 20, 564);
			this.spanTimeInpt.ValueChanged += new System.EventHandler(this.spanTimeInpt_ValueChanged);
			// 
			// timeCountLab
			// 
			// 
			// 
			// 
			this.timeCountLab.BackgroundStyle.Class = "";
			this.timeCountLab.Location = new System.Drawing.Point(162, 123);
			this.timeCountLab.Name = "timeCountLab";
			this.timeCountLab.Size = new System.Drawing.Size(420, 23);
			this.timeCountLab.TabIndex = 12;
			this.timeCountLab.Text = "重发商品信息，共计耗时分秒，至时分结束。";
			// 
			// labelX4
			// 
			// 
			// 
			// 
			this.labelX4.BackgroundStyle.Class = "";
			this.labelX4.Location = new System.Drawing.Point(358, 84);
			this.labelX4.Name = "labelX4";
			this.labelX4.Size = new System.Drawing.Size(72, 23);
			this.labelX4.TabIndex = 7;
			this.labelX4.Text = "开始，每隔";
			// 
			// beginTimeIpt
			// 
			this.beginTimeIpt.AllowEmptyState = false;
			// 
			// 
			// 
			this.beginTimeIpt.BackgroundStyle.Class = "DateTimeInputBackground";
			this.beginTimeIpt.CustomFormat = "HH时mm分ss秒";
			this.beginTimeIpt.FieldNavigation = DevComponents.Editors.eInputFieldNavigation.Page;
			this.beginTimeIpt.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
			this.beginTimeIpt.Location = new System.Drawing.Point(215, 84);
			this.beginTimeIpt.LockUpdateChecked = false;
			// 
			// 
			// 
			this.beginTimeIpt.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
			// 
			// 
			// 
			this.beginTimeIpt.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
			this.beginTimeIpt.MonthCalendar.BackgroundStyle.Class = "";
			// 
			// 
			// 
			this.beginTimeIpt.MonthCalendar.CommandsBackgroundStyle.Class = "";
			this.beginTimeIpt.MonthCalendar.DisplayMonth = new System.DateTime(2009, 1, 1, 0, 0, 0, 0);
			this.beginTimeIpt.MonthCalendar.MarkedDates = new System.DateTime[0];
			this.beginTimeIpt.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
			// 
			// 
			// 
			this.beginTimeIpt.MonthCalendar.NavigationBackgroundStyle.Class = "";
			this.beginTimeIpt.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
			this.beginTimeIpt.Name = "beginTimeIpt";
			this.beginTimeIpt.ShowUpDown = true;
			this.beginTimeIpt.Size = new System.Drawing.Size(137, 23);
			this.beginTimeIpt.TabIndex = 6;
			this.beginTimeIpt.Value = new System.DateTime(2009, 1, 6, 23, 36, 20, 564);
			this.beginTimeIpt.ValueChanged += new System.EventHandler(this.beginTimeIpt_ValueChanged);
			// 
			// labelX3
			// 
			// 
			// 
			// 
			this.labelX3.BackgroundStyle.Class = "";
			this.labelX3.Location = new System.Drawing.Point(185, 84);
			this.labelX3.Name = "labelX3";
			this.labelX3.Size = new System.Drawing.Size(24, 23);
			this.labelX3.TabIndex = 5;
			this.labelX3.Text = "从";
			// 
			// cancelButX
			// 
			this.cancelButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.cancelButX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cancelButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.cancelButX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButX.Location = new System.Drawing.Point(507, 236);
			this.cancelButX.Name = "cancelButX";
			this.cancelButX.Size = new System.Drawing.Size(75, 23);
			this.cancelButX.TabIndex = 4;
			this.cancelButX.Text = "取消";
			// 
			// okButX
			// 
			this.okButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.okButX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.okButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.okButX.Location = new System.Drawing.Point(415, 236);
			this.okButX.Name = "okButX";
			this.okButX.Size = new System.Drawing.Size(75, 23);
			this.okButX.TabIndex = 3;
			this.okButX.Text = "确定";
			this.okButX.Click += new System.EventHandler(this.okButX_Click);
			// 
			// productCountLab
			// 
			// 
			// 
			// 
			this.productCountLab.BackgroundStyle.Class = "";
			this.productCountLab.Location = new System.Drawing.Point(54, 41);
			this.productCountLab.Name = "productCountLab";
			this.productCountLab.Size = new System.Drawing.Size(528, 23);
			this.productCountLab.TabIndex = 2;
			this.productCountLab.Text = "你正在设置231条商品信息的发布时间";
			// 
			// labelX1
			// 
			// 
			// 
			// 
			this.labelX1.BackgroundStyle.Class = "";
			this.labelX1.Location = new System.Drawing.Point(12, 12);
			this.labelX1.Name = "labelX1";
			this.labelX1.Size = new System.Drawing.Size(255, 23);
			this.labelX1.TabIndex = 1;
			this.labelX1.Text = "<b>设置当前选择的商品信息的发布时间</b>";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::X.AliFaFa.UI.Properties.Resources.ClockEx;
			this.pictureBox1.Location = new System.Drawing.Point(12, 84);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(128, 128);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// ReporstGuideForm
			// 
			this.AcceptButton = this.okButX;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButX;
			this.ClientSize = new System.Drawing.Size(594, 271);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReporstGuideForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "固定时间间隔发布";
			this.Load += new System.EventHandler(this.ReporstGuideForm_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spanDaysIntegerInput)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.startDateTimeInput)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spanMillisecondIntegerInput)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.beginMillisecondIntegerInput)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.alarmPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spanTimeInpt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.beginTimeIpt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private DevComponents.DotNetBar.LabelX labelX1;
		private DevComponents.DotNetBar.LabelX productCountLab;
		private DevComponents.DotNetBar.ButtonX cancelButX;
		private DevComponents.DotNetBar.ButtonX okButX;
		private DevComponents.DotNetBar.LabelX labelX3;
		private DevComponents.Editors.DateTimeAdv.DateTimeInput beginTimeIpt;
		private DevComponents.DotNetBar.LabelX labelX4;
		private DevComponents.DotNetBar.LabelX timeCountLab;
		private DevComponents.Editors.DateTimeAdv.DateTimeInput spanTimeInpt;
		private System.Windows.Forms.PictureBox alarmPic;
		private DevComponents.DotNetBar.LabelX alarmLabX;
		private DevComponents.DotNetBar.Controls.CheckBoxX randomSelectCBX;
		private DevComponents.Editors.IntegerInput spanMillisecondIntegerInput;
		private DevComponents.Editors.IntegerInput beginMillisecondIntegerInput;
		private DevComponents.DotNetBar.LabelX labelX6;
		private DevComponents.Editors.IntegerInput spanDaysIntegerInput;
		private DevComponents.DotNetBar.LabelX labelX5;
		private DevComponents.DotNetBar.LabelX labelX2;
		private DevComponents.Editors.DateTimeAdv.DateTimeInput startDateTimeInput;
	}
}
