/*
 * Builds a republish schedule for the products passed in through Products, which must be set
 * before the form loads. On load the start and interval pickers are filled from saved settings,
 * and CheckDatas recomputes the total run time and finish time whenever either picker changes. It
 * also warns when the run crosses midnight. On confirm the millisecond fields are merged into both
 * values, which are saved back to settings. The products are then optionally shuffled, and each
 * gets a Plan whose time of day is the start plus its position times the interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using X.AliFaFa.Funcs;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.Plans;

namespace X.AliFaFa.UI.Reporst {
    /// <summary>
    /// 重发商品引导.
    /// </summary>
    public partial class ReporstGuideForm : Form {
        public ReporstGuideForm() {
            InitializeComponent();
        }

        /// <summary>
        /// 选中的商品.
        /// </summary>
        public List<AliProductInfo> Products { get; set; }

        private void ReporstGuideForm_Load(object sender, EventArgs e) {
            this.productCountLab.Text = string.Format("你正在设置{0}条商品信息的发布时间", this.Products.Count);
            // The millisecond inputs are shown only when AliFaFaManager.IsWorkshop is true, but
            // okButX_Click reads them either way.
            this.beginMillisecondIntegerInput.Visible = AliFaFaManager.IsWorkshop;
            this.spanMillisecondIntegerInput.Visible = AliFaFaManager.IsWorkshop;

            this.beginTimeIpt.Value = AliFaFaManager.Manager.Settings.ResportBeginTime;
            this.spanTimeInpt.Value = AliFaFaManager.Manager.Settings.ResportTimeSpan;

            // Seeding the hidden inputs from the saved values keeps the saved milliseconds when
            // confirming without the inputs visible.
            this.beginMillisecondIntegerInput.Value = this.beginTimeIpt.Value.Millisecond;
            this.spanMillisecondIntegerInput.Value = this.spanTimeInpt.Value.Millisecond;

            this.startDateTimeInput.Value = DateTime.Now;

            this.CheckDatas();
        }

        protected void SetAlarmMessage(
                        string message) {
            this.alarmPic.Visible = !string.IsNullOrEmpty(message);
            this.alarmLabX.Visible = !string.IsNullOrEmpty(message);
            this.alarmLabX.Text = message;
        }
        protected void CheckDatas() {
            var message = "";

            // Only the time-of-day part of the interval picker counts, and its date part is
            // ignored.
            TimeSpan interval = this.spanTimeInpt.Value - this.spanTimeInpt.Value.Date;
            // N products leave N-1 gaps. For example, a 5-minute interval with 13 products gives
            // 12 × 5 min = 1 hour, and one product gives zero.
            var totalTimeSpan = new TimeSpan(interval.Ticks * (this.Products.Count - 1));
            var endTime = this.beginTimeIpt.Value + totalTimeSpan;

            // Days are shown only when the total reaches at least one whole day.
            var tipsString = 
                totalTimeSpan.Days != 0
                ? string.Format("{0}天{1}时{2}分{3}秒", totalTimeSpan.Days, totalTimeSpan.Hours
                                                     , totalTimeSpan.Minutes, totalTimeSpan.Seconds)
                : string.Format("{0}时{1}分{2}秒", totalTimeSpan.Hours
                                                 , totalTimeSpan.Minutes, totalTimeSpan.Seconds);
            this.timeCountLab.Text = string.Format("重发一次商品信息，共计耗时 {0}，至{1}结束。"
                                                  ,tipsString
                                                  ,endTime.ToString("HH时mm分ss秒"));

            // Starting at 23:30 with the 1-hour total above ends at 00:30 on the next day, so the
            // warning is shown.
            if (endTime.Date != this.beginTimeIpt.Value.Date) {
                message = "部分商品信息可能被安排到第二天发送";
            }
            this.SetAlarmMessage(message);
        }

        private void beginTimeIpt_ValueChanged(object sender, EventArgs e) {
            this.CheckDatas();
        }

        private void spanTimeInpt_ValueChanged(object sender, EventArgs e) {
            this.CheckDatas();
        }

        /// <summary>
        /// Keeps the date and the whole seconds of time and replaces only the milliseconds. The
        /// DateTime constructor throws for values outside 0–999, which the designer caps on both
        /// inputs.
        /// </summary>
        public static DateTime SetupDateTime(DateTime time, int millisecond) {
            return new DateTime(time.Year, time.Month, time.Day, 
                                time.Hour, time.Minute, time.Second,
                                millisecond);
        }
        private void okButX_Click(object sender, EventArgs e) {
            // The merge has to come before saving and before taking the spans below, so the plans
            // include the milliseconds. Assigning Value also fires ValueChanged and refreshes
            // CheckDatas.
            this.beginTimeIpt.Value = SetupDateTime(this.beginTimeIpt.Value, this.beginMillisecondIntegerInput.Value);
            this.spanTimeInpt.Value = SetupDateTime(this.spanTimeInpt.Value, this.spanMillisecondIntegerInput.Value);
            AliFaFaManager.Manager.Settings.ResportBeginTime = this.beginTimeIpt.Value;
            AliFaFaManager.Manager.Settings.ResportTimeSpan = this.spanTimeInpt.Value;
            AliFaFaManager.Manager.Settings.SaveSettings();

            TimeSpan interval = this.spanTimeInpt.Value - this.spanTimeInpt.Value.Date;
            TimeSpan beginTime = this.beginTimeIpt.Value - this.beginTimeIpt.Value.Date;

            //  重发列表.
            var reporstProducts = new List<AliProductInfo>(this.Products.Count);
            if (this.randomSelectCBX.Checked) {
                //  随机抽取.
                var random = new Random(Guid.NewGuid().GetHashCode());
                // Each pass removes a random item and appends it, so the order is random and
                // Products is empty afterwards.
                while (this.Products.Count > 0) {
                    var index = random.Next(0, this.Products.Count);
                    var product = this.Products[index];
                    this.Products.RemoveAt(index);
                    reporstProducts.Add(product);
                }                    
            }
            else {
                reporstProducts.AddRange(this.Products);
            }
            var plans = new List<Plan>(reporstProducts.Count);
            for (int i = 0; i < reporstProducts.Count; i++) {
                var product = reporstProducts[i];
                // Slot i starts i intervals after the start. With a start of 09:00:00 and an
                // interval of 00:10:00, i = 3 gives a TimePoint of 09:30:00. The sum is a TimeSpan
                // and is never wrapped past 24 hours.
                var offset = new TimeSpan(interval.Ticks * i);
                var plan = new Plan {
                     ID = product.ID,
                     TimePoint = beginTime + offset
                };
                // The checkbox on the start-date picker decides whether the plan gets that date
                // and the day interval, which the designer limits to 1–366.
                if (this.startDateTimeInput.LockUpdateChecked) {
                    plan.SetStartInfo(this.startDateTimeInput.Value, this.spanDaysIntegerInput.Value);
                }
                else {
                    plan.SetDefaultStartInfo();
                }
                plans.Add(plan);
            }
            AliFaFaManager.Manager.ProductManager.SetProductsPlans(plans);

            this.DialogResult = DialogResult.OK;
        }

        private void startDateTimeInput_LockUpdateChanged(object sender, EventArgs e) {
            // The day interval can be edited only while the start date is checked, and the
            // designer starts it disabled.
            this.spanDaysIntegerInput.Enabled = this.startDateTimeInput.LockUpdateChecked;
        }

        private void startDateTimeInput_LocalizeString(object sender, LocalizeEventArgs e) {
            if (string.Compare(e.Key, "monthcalendar_todaybutton") == 0) {
                e.LocalizedValue = "选择今日";
            }
            else if (string.Compare(e.Key, "monthcalendar_clearbutton") == 0) {
                e.LocalizedValue = "清除选择";
            }
            // Handled is set for every key, not only the two captions replaced above.
            e.Handled = true;
        }
    }
}
