/*
 * A dialog that spreads the given products evenly across a daily time window and hands one Plan
 * per product to the product manager. On load it restores the saved begin and end times and fills
 * the product count label. CheckData runs on every time change to preview the spacing and to warn
 * when the window crosses midnight. The OK handler adds the millisecond inputs to the times, saves
 * the settings, optionally shuffles the products, and builds the plans. Products must be assigned
 * before the form loads, because CheckData and the OK handler read its Count.
 */
namespace X.AliFaFa.UI.Reporst
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using X.AliFaFa.Data.AliProduct;
    using X.AliFaFa.Data.Plans;
    using X.AliFaFa.Funcs;

    /// <summary>
    /// 固定开始结束时间发布
    /// </summary>
    public class ReporstEndTimeForm : Form
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReporstEndTimeForm()
        {
            // InitializeComponent also wires the Load, ValueChanged, Click and LockUpdate handlers
            // below.
            InitializeComponent();
        }

        /// <summary>
        /// 商品资料
        /// </summary>
        public List<AliProductInfo> Products { get; set; }

        /// <summary>
        /// 窗体加载时，进行相关的处理
        /// </summary>
        /// <param name="sender">事件由谁发出</param>
        /// <param name="e">事件参数</param>
        private void ReporstEndTimeForm_Load(object sender, EventArgs e)
        {
            productCountLab.Text = "你正在设置"
                    + (Products == null ? 0 : Products.Count) + "条商品信息的发布时间";
            // The millisecond inputs appear only when AliFaFaManager.IsWorkshop is true. Their
            // values are still read on OK either way.
            beginMillisecondIntegerInput.Visible = AliFaFaManager.IsWorkshop;
            endMillisecondIntegerInput.Visible = AliFaFaManager.IsWorkshop;

            // 获得以前保存的信息
            this.beginTimeIpt.Value = AliFaFaManager.Manager.Settings.ResportBeginTime;
            this.endTimeIpt.Value = AliFaFaManager.Manager.Settings.ResportEndTime;
            // The time pickers show only hours, minutes and seconds, so the saved milliseconds are
            // copied into the separate integer inputs.
            this.beginMillisecondIntegerInput.Value
                    = this.beginTimeIpt.Value.Millisecond;
            this.endMillisecondIntegerInput.Value
                    = this.endTimeIpt.Value.Millisecond;

            // The start date is not restored from the settings; it always opens as today.
            this.startDateTimeInput.Value = DateTime.Now;

            // Called explicitly so the interval label and warning match the restored times.
            CheckData();
        }

        /// <summary>
        /// 设置开始时间
        /// </summary>
        /// <param name="sender">事件由谁发出</param>
        /// <param name="e">事件参数</param>
        private void beginTimeIpt_ValueChanged(object sender, EventArgs e)
        {
            CheckData();
        }

        /// <summary>
        /// 设置结束时间
        /// </summary>
        /// <param name="sender">事件由谁发出</param>
        /// <param name="e">事件参数</param>
        private void endTimeIpt_ValueChanged(object sender, EventArgs e)
        {
            CheckData();
        }

        /// <summary>
        /// 计算发布间隔
        /// </summary>
        protected void CheckData()
        {
            // Only the time of day counts; the date part of each picker is dropped by subtracting
            // its Date.
            TimeSpan beginTime = this.beginTimeIpt.Value
                    - this.beginTimeIpt.Value.Date;
            TimeSpan endTime = this.endTimeIpt.Value
                    - this.endTimeIpt.Value.Date;


            // A window that crosses midnight is treated as ending the next day. For example, 22:00
            // to 02:00 becomes 22:00 to 26:00, a span of 4 hours.
            if (beginTime > endTime)
            {
                endTime = endTime.Add(new TimeSpan(1, 0, 0, 0));
            }

            string timeCountString = "0";
            TimeSpan windowSpan = endTime - beginTime;
            if (Products.Count > 1)
            {
                // The span is divided by Count-1 so the first item falls on the begin time and the
                // last on the end time. For example, 2 hours over 5 products gives 30 minutes.
                // With zero or one product the label keeps "0秒".
                TimeSpan interval = new TimeSpan(windowSpan.Ticks
                        / (this.Products.Count - 1));
                timeCountString = interval.TotalSeconds.ToString("0.###");
            }
            this.timeCountLab.Text = "重发商品信息，平均每条商品信息间隔"
                    + timeCountString + "秒。";

            // endTime can only reach a full day after the midnight adjustment above, so the
            // warning appears exactly when the window wraps.
            if (endTime.Days > 0)
            {
                SetAlertMesssage("某些信息可能会在第二天重新发布");
            }
            else
            {
                SetAlertMesssage("");
            }
        }

        /// <summary>
        /// 设置警告的信息，而但当msg是空时不会显示，
        /// </summary>
        /// <param name="msg">警告信息，当msg是空或者null时不会显示</param>
        protected void SetAlertMesssage(string msg)
        {
            // An empty or null message hides both the icon and the label.
            this.alertLabX.Visible = !string.IsNullOrEmpty(msg);
            this.alertPic.Visible = !string.IsNullOrEmpty(msg);
            this.alertLabX.Text = msg;
        }

        /// <summary>
        /// 确定发布
        /// </summary>
        /// <param name="sender">事件由谁发出</param>
        /// <param name="e">事件参数</param>
        private void okButX_Click(object sender, EventArgs e)
        {
            // The pickers are overwritten with the SetupDateTime result for the millisecond
            // inputs, and everything below reads these overwritten values.
            this.beginTimeIpt.Value = ReporstGuideForm.SetupDateTime(
                    this.beginTimeIpt.Value,
                    this.beginMillisecondIntegerInput.Value);

            this.endTimeIpt.Value = ReporstGuideForm.SetupDateTime(
                    this.endTimeIpt.Value,
                    this.endMillisecondIntegerInput.Value);

            TimeSpan beginTime = this.beginTimeIpt.Value
                    - this.beginTimeIpt.Value.Date;
            TimeSpan endTime = this.endTimeIpt.Value
                    - this.endTimeIpt.Value.Date;

            // The settings store the raw picker values, before the next-day adjustment below.
            AliFaFaManager.Manager.Settings.ResportBeginTime = this.beginTimeIpt.Value;
            AliFaFaManager.Manager.Settings.ResportEndTime = this.endTimeIpt.Value;
            AliFaFaManager.Manager.Settings.SaveSettings();

            // The same midnight wrap as in CheckData, so the saved plans match the previewed
            // spacing.
            if (beginTime > endTime)
            {
                endTime = endTime.Add(new TimeSpan(1, 0, 0, 0));
            }

            TimeSpan interval = TimeSpan.Zero;
            if (Products.Count > 1)
            {
                // Integer tick division truncates. The last plan is pinned to endTime below, so
                // the remainder is absorbed there.
                interval = new TimeSpan((endTime - beginTime).Ticks
                        / (Products.Count - 1));
            }

            // 对商品id随机排序
            List<AliProductInfo> orderedProducts
                    = new List<AliProductInfo>(
                    this.Products.Count);
            // Shuffling draws random items out of Products with RemoveAt, so the Products list is
            // empty afterwards. The unshuffled branch leaves it intact.
            if (this.randomSelectCBX.Checked)
            {
                // The generator is seeded from a new Guid's hash rather than the default
                // clock-based seed.
                Random random = new Random(Guid.NewGuid().GetHashCode());
                while (Products.Count > 0)
                {
                    int index = random.Next(0, Products.Count);
                    AliProductInfo product = Products[index];
                    Products.RemoveAt(index);
                    orderedProducts.Add(product);
                }
            }
            else
            {
                orderedProducts.AddRange(this.Products);
            }

            //请将发布时间安排完成。
            List<Plan> planList
                    = new List<Plan>(orderedProducts.Count);
            for (int i = 0; i < orderedProducts.Count; i++)
            {
                AliProductInfo product = orderedProducts[i];
                // Item i is offset by i intervals from the begin time. A TimePoint can exceed 24
                // hours when the window wraps. For example, 22:00 to 02:00 with 3 products gives
                // 22:00, 24:00 and 26:00.
                TimeSpan offset = new TimeSpan(interval.Ticks * i);
                Plan plan;
                // The last of two or more items gets endTime exactly. A single product (i == 0)
                // falls to the else branch and gets beginTime.
                if (i == orderedProducts.Count - 1 && i != 0)
                {
                    plan = new Plan
                    {
                        ID = product.ID,
                        TimePoint = endTime
                    };
                }
                else
                {
                    plan = new Plan
                    {
                        ID = product.ID,
                        TimePoint = beginTime + offset
                    };
                }

                // LockUpdateChecked reflects the check box on the start date picker. When it is
                // ticked, the chosen date and the day interval (1 to 366) go into the plan;
                // otherwise the plan takes its default start.
                if (this.startDateTimeInput.LockUpdateChecked)
                {
                    plan.SetStartInfo(
                            this.startDateTimeInput.Value,
                            this.spanDaysIntegerInput.Value);
                }
                else
                {
                    plan.SetDefaultStartInfo();
                }

                planList.Add(plan);
            }

            //设置待发布列表
            AliFaFaManager.Manager.ProductManager.SetProductsPlans(planList);

            // Setting DialogResult closes the modal dialog with OK. Cancel closes through the
            // button's designer-set DialogResult.Cancel.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 本地化winform控件输出
        /// </summary>
        /// <param name="sender">事件由谁发出</param>
        /// <param name="e">事件参数</param>
        private void startDateTimeInput_LocalizeString(
            object sender, DevComponents.DotNetBar.LocalizeEventArgs e)
        {
            // Only the today and clear button captions of the calendar are replaced.
            if (string.Compare(e.Key, "monthcalendar_todaybutton") == 0)
            {
                e.LocalizedValue = "选择今日";
            }
            else if (string.Compare(e.Key, "monthcalendar_clearbutton") == 0)
            {
                e.LocalizedValue = "清除选择";
            }
            // Handled is set for every key, including those not matched above.
            e.Handled = true;
        }

        /// <summary>
        /// 点击日期控件
        /// </summary>
        /// <param name="sender">事件由谁发出</param>
        /// <param name="e">参数</param>
        private void startDateTimeInput_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 时间开始锁定
        /// </summary>
        /// <param name="sender">事件由谁发出</param>
        /// <param name="e">参数</param>
        private void startDateTimeInput_LockUpdateChanged(object sender, EventArgs e)
        {
            // The day-interval input follows the start date check box. Both start unchecked and
            // disabled in the designer, so they stay in step.
            DevComponents.Editors.DateTimeAdv.DateTimeInput input
                    = sender as DevComponents.Editors.DateTimeAdv.DateTimeInput;
            this.spanDaysIntegerInput.Enabled = input.LockUpdateChecked;
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">
        /// 如果应释放托管资源，为 true；否则为 false。
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container; the controls are released by base.Dispose
            // through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReporstEndTimeForm));
            alertLabX = new DevComponents.DotNetBar.LabelX();
            alertPic = new PictureBox();
            timeCountLab = new DevComponents.DotNetBar.LabelX();
            labelX4 = new DevComponents.DotNetBar.LabelX();
            beginTimeIpt = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            labelX3 = new DevComponents.DotNetBar.LabelX();
            cancelButX = new DevComponents.DotNetBar.ButtonX();
            okButX = new DevComponents.DotNetBar.ButtonX();
            panel1 = new Panel();
            labelX6 = new DevComponents.DotNetBar.LabelX();
            spanDaysIntegerInput = new DevComponents.Editors.IntegerInput();
            labelX5 = new DevComponents.DotNetBar.LabelX();
            labelX2 = new DevComponents.DotNetBar.LabelX();
            startDateTimeInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            endMillisecondIntegerInput = new DevComponents.Editors.IntegerInput();
            beginMillisecondIntegerInput = new DevComponents.Editors.IntegerInput();
            randomSelectCBX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            endTimeIpt = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            productCountLab = new DevComponents.DotNetBar.LabelX();
            labelX1 = new DevComponents.DotNetBar.LabelX();
            pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(alertPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(beginTimeIpt)).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(spanDaysIntegerInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(startDateTimeInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(endMillisecondIntegerInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(beginMillisecondIntegerInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(endTimeIpt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // alertLabX
            // 
            alertLabX.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            // 
            // 
            // 
            alertLabX.BackgroundStyle.Class = "";
            alertLabX.Location = new Point(192, 233);
            alertLabX.Name = "alertLabX";
            alertLabX.Size = new Size(217, 23);
            alertLabX.TabIndex = 15;
            alertLabX.Text = "labelX2";
            alertLabX.Visible = false;
            // 
            // alertPic
            // 
            alertPic.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            alertPic.Image = X.AliFaFa.UI.Properties.Resources.ALERT;
            alertPic.Location = new Point(162, 232);
            alertPic.Name = "alertPic";
            alertPic.Size = new Size(24, 24);
            alertPic.SizeMode = PictureBoxSizeMode.AutoSize;
            alertPic.TabIndex = 14;
            alertPic.TabStop = false;
            alertPic.Visible = false;
            // 
            // timeCountLab
            // 
            // 
            // 
            // 
            timeCountLab.BackgroundStyle.Class = "";
            timeCountLab.Location = new Point(162, 123);
            timeCountLab.Name = "timeCountLab";
            timeCountLab.Size = new Size(420, 23);
            timeCountLab.TabIndex = 12;
            timeCountLab.Text = "重发商品信息，平均每条商品信息间隔时分秒。";
            // 
            // labelX4
            // 
            // 
            // 
            // 
            labelX4.BackgroundStyle.Class = "";
            labelX4.Location = new Point(358, 84);
            labelX4.Name = "labelX4";
            labelX4.Size = new Size(81, 23);
            labelX4.TabIndex = 7;
            labelX4.Text = "开始，截止至";
            // 
            // beginTimeIpt
            // 
            beginTimeIpt.AllowEmptyState = false;
            // 
            // 
            // 
            beginTimeIpt.BackgroundStyle.Class = "DateTimeInputBackground";
            beginTimeIpt.CustomFormat = "HH时mm分ss秒";
            beginTimeIpt.FieldNavigation = DevComponents.Editors.eInputFieldNavigation.Tab;
            beginTimeIpt.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            beginTimeIpt.Location = new Point(215, 84);
            beginTimeIpt.LockUpdateChecked = false;
            // 
            // 
            // 
            beginTimeIpt.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            beginTimeIpt.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
            beginTimeIpt.MonthCalendar.BackgroundStyle.Class = "";
            // 
            // 
            // 
            beginTimeIpt.MonthCalendar.CommandsBackgroundStyle.Class = "";
            beginTimeIpt.MonthCalendar.DisplayMonth = new DateTime(2009, 1, 1, 0, 0, 0, 0);
            beginTimeIpt.MonthCalendar.MarkedDates = new DateTime[0];
            beginTimeIpt.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            // 
            // 
            // 
            beginTimeIpt.MonthCalendar.NavigationBackgroundStyle.Class = "";
            beginTimeIpt.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            beginTimeIpt.Name = "beginTimeIpt";
            beginTimeIpt.ShowUpDown = true;
            beginTimeIpt.Size = new Size(137, 23);
            beginTimeIpt.TabIndex = 6;
            beginTimeIpt.Value = new DateTime(2009, 1, 6, 23, 36, 20, 564);
            beginTimeIpt.ValueChanged += beginTimeIpt_ValueChanged;
            // 
            // labelX3
            // 
            // 
            // 
            // 
            labelX3.BackgroundStyle.Class = "";
            labelX3.Location = new Point(185, 84);
            labelX3.Name = "labelX3";
            labelX3.Size = new Size(27, 23);
            labelX3.TabIndex = 5;
            labelX3.Text = "从";
            // 
            // cancelButX
            // 
            cancelButX.AccessibleRole = AccessibleRole.PushButton;
            cancelButX.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            cancelButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            cancelButX.DialogResult = DialogResult.Cancel;
            cancelButX.Location = new Point(507, 233);
            cancelButX.Name = "cancelButX";
            cancelButX.Size = new Size(75, 23);
            cancelButX.TabIndex = 4;
            cancelButX.Text = "取消";
            // 
            // okButX
            // 
            okButX.AccessibleRole = AccessibleRole.PushButton;
            okButX.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            okButX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            okButX.Location = new Point(415, 233);
            okButX.Name = "okButX";
            okButX.Size = new Size(75, 23);
            okButX.TabIndex = 3;
            okButX.Text = "确定";
            okButX.Click += okButX_Click;
            // 
            // panel1
            // 
            panel1.BackColor = Color.White;
            panel1.Controls.Add(labelX6);
            panel1.Controls.Add(spanDaysIntegerInput);
            panel1.Controls.Add(labelX5);
            panel1.Controls.Add(labelX2);
            panel1.Controls.Add(startDateTimeInput);
            panel1.Controls.Add(endMillisecondIntegerInput);
            panel1.Controls.Add(beginMillisecondIntegerInput);
            panel1.Controls.Add(randomSelectCBX);
            panel1.Controls.Add(endTimeIpt);
            panel1.Controls.Add(alertLabX);
            panel1.Controls.Add(alertPic);
            panel1.Controls.Add(timeCountLab);
            panel1.Controls.Add(labelX4);
            panel1.Controls.Add(beginTimeIpt);
            panel1.Controls.Add(labelX3);
            panel1.Controls.Add(cancelButX);
            panel1.Controls.Add(okButX);
            panel1.Controls.Add(productCountLab);
            panel1.Controls.Add(labelX1);
            panel1.Controls.Add(pictureBox1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(594, 271);
            panel1.TabIndex = 1;
            // 
            // labelX6
            // 
            // 
            // 
            // 
            labelX6.BackgroundStyle.Class = "";
            labelX6.Location = new Point(531, 152);
            labelX6.Name = "labelX6";
            labelX6.Size = new Size(27, 23);
            labelX6.TabIndex = 24;
            labelX6.Text = "天";
            labelX6.TextAlignment = StringAlignment.Center;
            // 
            // spanDaysIntegerInput
            // 
            // 
            // 
            // 
            spanDaysIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            // 
            // 
            // 
            spanDaysIntegerInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            spanDaysIntegerInput.Enabled = false;
            spanDaysIntegerInput.Location = new Point(445, 152);
            spanDaysIntegerInput.MaxValue = 366;
            spanDaysIntegerInput.MinValue = 1;
            spanDaysIntegerInput.Name = "spanDaysIntegerInput";
            spanDaysIntegerInput.ShowUpDown = true;
            spanDaysIntegerInput.Size = new Size(80, 23);
            spanDaysIntegerInput.TabIndex = 23;
            spanDaysIntegerInput.Value = 1;
            // 
            // labelX5
            // 
            // 
            // 
            // 
            labelX5.BackgroundStyle.Class = "";
            labelX5.Location = new Point(358, 152);
            labelX5.Name = "labelX5";
            labelX5.Size = new Size(75, 23);
            labelX5.TabIndex = 22;
            labelX5.Text = "开始，每隔";
            labelX5.TextAlignment = StringAlignment.Center;
            // 
            // labelX2
            // 
            // 
            // 
            // 
            labelX2.BackgroundStyle.Class = "";
            labelX2.Location = new Point(185, 152);
            labelX2.Name = "labelX2";
            labelX2.Size = new Size(27, 23);
            labelX2.TabIndex = 21;
            labelX2.Text = "从";
            labelX2.TextAlignment = StringAlignment.Center;
            // 
            // startDateTimeInput
            // 
            // 
            // 
            // 
            startDateTimeInput.BackgroundStyle.Class = "DateTimeInputBackground";
            startDateTimeInput.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            startDateTimeInput.ButtonDropDown.Visible = true;
            startDateTimeInput.CustomFormat = "yyyy-MM-dd";
            startDateTimeInput.Location = new Point(215, 152);
            startDateTimeInput.LockUpdateChecked = false;
            // 
            // 
            // 
            startDateTimeInput.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            startDateTimeInput.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
            startDateTimeInput.MonthCalendar.BackgroundStyle.Class = "";
            startDateTimeInput.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            startDateTimeInput.MonthCalendar.CommandsBackgroundStyle.Class = "";
            startDateTimeInput.MonthCalendar.DisplayMonth = new DateTime(2010, 3, 1, 0, 0, 0, 0);
            startDateTimeInput.MonthCalendar.MarkedDates = new DateTime[0];
            startDateTimeInput.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            // 
            // 
            // 
            startDateTimeInput.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            startDateTimeInput.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            startDateTimeInput.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            startDateTimeInput.MonthCalendar.NavigationBackgroundStyle.Class = "";
            startDateTimeInput.MonthCalendar.TodayButtonVisible = true;
            startDateTimeInput.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            startDateTimeInput.Name = "startDateTimeInput";
            startDateTimeInput.ShowCheckBox = true;
            startDateTimeInput.Size = new Size(137, 23);
            startDateTimeInput.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            startDateTimeInput.TabIndex = 20;
            startDateTimeInput.LockUpdateChanged += startDateTimeInput_LockUpdateChanged;
            startDateTimeInput.LocalizeString += startDateTimeInput_LocalizeString;
            startDateTimeInput.Click += startDateTimeInput_Click;
            // 
            // endMillisecondIntegerInput
            // 
            // 
            // 
            // 
            endMillisecondIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            endMillisecondIntegerInput.Location = new Point(445, 55);
            endMillisecondIntegerInput.MaxValue = 999;
            endMillisecondIntegerInput.MinValue = 0;
            endMillisecondIntegerInput.Name = "endMillisecondIntegerInput";
            endMillisecondIntegerInput.ShowUpDown = true;
            endMillisecondIntegerInput.Size = new Size(80, 23);
            endMillisecondIntegerInput.TabIndex = 19;
            // 
            // beginMillisecondIntegerInput
            // 
            // 
            // 
            // 
            beginMillisecondIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            beginMillisecondIntegerInput.Location = new Point(215, 55);
            beginMillisecondIntegerInput.MaxValue = 999;
            beginMillisecondIntegerInput.MinValue = 0;
            beginMillisecondIntegerInput.Name = "beginMillisecondIntegerInput";
            beginMillisecondIntegerInput.ShowUpDown = true;
            beginMillisecondIntegerInput.Size = new Size(80, 23);
            beginMillisecondIntegerInput.TabIndex = 18;
            // 
            // randomSelectCBX
            // 
            randomSelectCBX.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            // 
            // 
            // 
            randomSelectCBX.BackgroundStyle.Class = "";
            randomSelectCBX.Checked = true;
            randomSelectCBX.CheckState = CheckState.Checked;
            randomSelectCBX.CheckValue = "Y";
            randomSelectCBX.Location = new Point(164, 196);
            randomSelectCBX.Name = "randomSelectCBX";
            randomSelectCBX.Size = new Size(245, 23);
            randomSelectCBX.TabIndex = 17;
            randomSelectCBX.Text = "对选择的商品信息进行随机排序";
            // 
            // endTimeIpt
            // 
            endTimeIpt.AllowEmptyState = false;
            // 
            // 
            // 
            endTimeIpt.BackgroundStyle.Class = "DateTimeInputBackground";
            endTimeIpt.CustomFormat = "HH时mm分ss秒";
            endTimeIpt.FieldNavigation = DevComponents.Editors.eInputFieldNavigation.Tab;
            endTimeIpt.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            endTimeIpt.Location = new Point(445, 84);
            endTimeIpt.LockUpdateChecked = false;
            // 
            // 
            // 
            endTimeIpt.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            endTimeIpt.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
            endTimeIpt.MonthCalendar.BackgroundStyle.Class = "";
            // 
            // 
            // 
            endTimeIpt.MonthCalendar.CommandsBackgroundStyle.Class = "";
            endTimeIpt.MonthCalendar.DisplayMonth = new DateTime(2009, 1, 1, 0, 0, 0, 0);
            endTimeIpt.MonthCalendar.MarkedDates = new DateTime[0];
            endTimeIpt.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            // 
            // 
            // 
            endTimeIpt.MonthCalendar.NavigationBackgroundStyle.Class = "";
            endTimeIpt.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            endTimeIpt.Name = "endTimeIpt";
            endTimeIpt.ShowUpDown = true;
            endTimeIpt.Size = new Size(137, 23);
            endTimeIpt.TabIndex = 16;
            endTimeIpt.Value = new DateTime(2009, 1, 6, 23, 36, 20, 564);
            endTimeIpt.ValueChanged += endTimeIpt_ValueChanged;
            // 
            // productCountLab
            // 
            // 
            // 
            // 
            productCountLab.BackgroundStyle.Class = "";
            productCountLab.Location = new Point(54, 41);
            productCountLab.Name = "productCountLab";
            productCountLab.Size = new Size(528, 23);
            productCountLab.TabIndex = 2;
            productCountLab.Text = "你正在设置231条商品信息的发布时间";
            // 
            // labelX1
            // 
            // 
            // 
            // 
            labelX1.BackgroundStyle.Class = "";
            labelX1.Location = new Point(12, 12);
            labelX1.Name = "labelX1";
            labelX1.Size = new Size(255, 23);
            labelX1.TabIndex = 1;
            labelX1.Text = "<b>设置当前选择的商品信息的发布时间</b>";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = X.AliFaFa.UI.Properties.Resources.ClockEx;
            pictureBox1.Location = new Point(12, 84);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(128, 128);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // ReporstEndTimeForm
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(594, 271);
            Controls.Add(panel1);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReporstEndTimeForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "固定开始结束时间发布";
            Load += ReporstEndTimeForm_Load;
            ((System.ComponentModel.ISupportInitialize)(alertPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(beginTimeIpt)).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(spanDaysIntegerInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(startDateTimeInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(endMillisecondIntegerInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(beginMillisecondIntegerInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(endTimeIpt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
        }
        #endregion
        private DevComponents.DotNetBar.LabelX alertLabX;
        private PictureBox alertPic;
        private DevComponents.DotNetBar.LabelX timeCountLab;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput beginTimeIpt;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.ButtonX cancelButX;
        private DevComponents.DotNetBar.ButtonX okButX;
        private Panel panel1;
        private DevComponents.DotNetBar.LabelX productCountLab;
        private DevComponents.DotNetBar.LabelX labelX1;
        private PictureBox pictureBox1;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput endTimeIpt;
        private DevComponents.DotNetBar.Controls.CheckBoxX randomSelectCBX;
        /// <summary>
        /// The millisecond inputs are limited to 0 to 999 in the designer, matching the range of
        /// DateTime.Millisecond.
        /// </summary>
        private DevComponents.Editors.IntegerInput endMillisecondIntegerInput;
        private DevComponents.Editors.IntegerInput beginMillisecondIntegerInput;
        private DevComponents.DotNetBar.LabelX labelX6;
        /// <summary>
        /// The repeat interval in days is limited to 1 to 366 and starts at 1. It is enabled only
        /// while the start date is checked.
        /// </summary>
        private DevComponents.Editors.IntegerInput spanDaysIntegerInput;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.LabelX labelX2;
        /// <summary>
        /// The optional start date. Its check box state (LockUpdateChecked) decides whether
        /// SetStartInfo or SetDefaultStartInfo is used for the plans.
        /// </summary>
        private DevComponents.Editors.DateTimeAdv.DateTimeInput startDateTimeInput;
    }
}
