/*
 * Collects filter and timing choices from the dialog, packs them into an immutable SetPlanParam on
 * the UI thread, and hands that to a BackgroundWorker that builds the posting plans. The worker
 * loads every product, filters by keyword and then by star rating, groups the survivors by keyword
 * (ignoring case), and deals each group round-robin over the chosen number of days. It then gives
 * each product a time of day and passes all plans to the product manager in a single call.
 * Progress text reaches the label through SetMessage from either thread, and any exception thrown
 * by the worker comes back through RunWorkerCompleted as the label text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Funcs;
using X.AliFaFa.Data.Plans;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace X.AliFaFa.UI.Reporst
{
    public partial class PostPlanDisige : Form
    {

        #region 实例化
        public PostPlanDisige()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every access reads the static AliFaFaManager.Manager again, so this form keeps no
        /// manager reference of its own.
        /// </summary>
        private static AliFaFaManager FaFaManager
        {
            get
            {
                return AliFaFaManager.Manager;
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// The include-unkeyed option is enabled only in all-keyword mode, because DoWork reads
        /// IncludeNoneKey only when AllKeywords is true.
        /// </summary>
        private void allKeyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            keywordPanel.Visible = ! allKeyCheckBox.Checked;
            includeUnKeyCheckBox.Enabled = allKeyCheckBox.Checked;
        }

        /// <summary>
        /// While the panel is hidden the five star boxes are ignored, since okButton_Click then
        /// builds a default StarParam with all stars selected.
        /// </summary>
        private void allStarCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            starPanel.Visible = !allStarCheckBox.Checked;
        }


        /// <summary>
        /// Index 0 shows the start and end time boxes and index 1 shows the start and interval
        /// boxes. okButton_Click uses the same index to choose which PlanParam to build.
        /// </summary>
        private void planRouleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            startTimePanel.Visible = planRouleComboBox.SelectedIndex == 0; 
            spanTimePanel.Visible = planRouleComboBox.SelectedIndex == 1;
        }
        #endregion
        #region 方法
        /// <summary>
        /// ShowDialog blocks the caller until the dialog closes.
        /// </summary>
        public void Test()
        {
            this.ShowDialog();
        }
        #endregion

        private void PostPlanDisige_Load(object sender, EventArgs e)
        {
            // Setting the index raises SelectedIndexChanged, which sets the two time panels'
            // visibility before the form first shows.
            planRouleComboBox.SelectedIndex = 0;

            List<string> keywords = FaFaManager.ProductManager.GetKeyWords();
            foreach (string keyword in keywords)
            {
                keywordComboBox.Items.Add(keyword);
            }
            // If there are no keywords, nothing is selected, and single-keyword mode would then
            // fail on SelectedItem in okButton_Click. That handler's catch turns the failure into
            // a label message.
            if (keywordComboBox.Items.Count > 0)
            {
                keywordComboBox.SelectedIndex = 0;
            }
        }


        #region 窗体操作
        /// <summary>
        /// Called from both the UI thread and the worker thread. Off the UI thread, BeginInvoke
        /// queues the update without waiting, so the worker never blocks on the label and updates
        /// appear in the order they were posted.
        /// </summary>
        private void SetMessage(string msg)
        {
            MethodInvoker doInvoker = new MethodInvoker(() =>
            {
                this.msgLabel.Text = msg;
            });
            if (this.msgLabel.InvokeRequired)
            {
                this.BeginInvoke(doInvoker);
            }
            else
            {
                doInvoker();
            }
        }

        #endregion

        private void okButton_Click(object sender, EventArgs e)
        {
            // BackgroundWorker throws if RunWorkerAsync is called while a run is active, so a
            // second click during a run is ignored.
            if (this.backgroundWorker.IsBusy)
            {
                return;
            }
            try
            {
                // All control values are read here on the UI thread, because the worker receives
                // only the param object and never touches controls.
                SetPlanParam.KeywordParam keywordParam = this.allKeyCheckBox.Checked ?
                    new SetPlanParam.KeywordParam(this.allKeyCheckBox.Checked, includeUnKeyCheckBox.Checked) :
                    new SetPlanParam.KeywordParam(this.keywordComboBox.SelectedItem.ToString());
                // Array index 0 is the one-star box and index 4 the five-star box, matching the
                // switch in DoWork.
                SetPlanParam.StarParam starParam = this.allStarCheckBox.Checked ?
                    new SetPlanParam.StarParam() :
                    new SetPlanParam.StarParam(new bool[]{
                            this.star1CheckBox.Checked,
                            this.star2CheckBox.Checked,
                            this.star3CheckBox.Checked,
                            this.star4CheckBox.Checked,
                            this.star5CheckBox.Checked});
                // The decimal value is truncated to int. The designer sets the control's minimum
                // to 1, so SplitProductInfo does not get zero from here.
                SetPlanParam.SplitDayParam splitDayParam = this.spanDateCheckBox.Checked ?
                    new SetPlanParam.SplitDayParam(this.startDateTimePicker.Value, (int)(this.spanDaysNumericUpDown.Value)) :
                    new SetPlanParam.SplitDayParam();
                bool isUseDeadLine = this.deadlineCheckBox.Checked;
                // The deadline text is parsed whichever rule is chosen and whether or not the box
                // is checked, so a bad deadline stops either mode before the worker starts.
                TimeSpan deadlineTime = ConverTimeSpan(this.deadlineMaskedTextBox.Text);
                // In interval mode the second TimeSpan is the interval, stored in EndTime. Only
                // interval mode carries a deadline; the window-mode constructor turns it off.
                SetPlanParam.PlanParam planParam = this.planRouleComboBox.SelectedIndex == 0 ?
                    new SetPlanParam.PlanParam(false,
                        ConverTimeSpan(this.startTimeMaskedTextBox.Text),
                        ConverTimeSpan(this.endTimeMaskedTextBox.Text)) :
                    new SetPlanParam.PlanParam(true,
                        ConverTimeSpan(this.startSpanMaskedTextBox.Text),
                        ConverTimeSpan(this.spanTimeMaskedTextBox.Text),
                        isUseDeadLine, deadlineTime);
                SetPlanParam param = new SetPlanParam(keywordParam, starParam, splitDayParam, planParam);
                this.backgroundWorker.RunWorkerAsync(param);
            }
            catch (Exception ex)
            {
                SetMessage(ex.Message);
            }
        }

        /// <summary>
        /// Reads the masked text, including its literal unit characters, into a TimeSpan. The
        /// minute and second fields must have exactly two digits and the milliseconds three. Values
        /// are not range-checked, so minutes 99 on hour 9 become 10:39 through TimeSpan's
        /// normalising constructor.
        /// </summary>
        private static TimeSpan ConverTimeSpan(string time)
        {
            Match match = Regex.Match(time, @"(?<hour>\d*)时(?<minute>\d{2})分(?<second>\d{2})秒(?<millisecond>\d{3})毫秒");
            // The match is not anchored, so the pattern may appear anywhere in the text. On no
            // match, the thrown message reaches the label through okButton_Click's catch.
            if (!match.Success)
            {
                throw new ApplicationException("错误的时间值:" + time);
            }
            int h = 0, mi, s, ms;
            // The hour group also matches an empty hour, which counts as hour 0.
            if (match.Groups["hour"].Value.Length > 0)
            {
                h = int.Parse(match.Groups["hour"].Value);
            }
            mi = int.Parse(match.Groups["minute"].Value);
            s = int.Parse(match.Groups["second"].Value);
            ms = int.Parse(match.Groups["millisecond"].Value);
            return new TimeSpan(0, h, mi, s, ms);
        }

        #region 任务过程
        /// <summary>
        /// Runs on the worker thread. Any exception thrown here ends the run before
        /// SetProductsPlans, so nothing is saved, and RunWorkerCompleted shows the exception's
        /// message.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SetMessage("开始设置");
            SetPlanParam param = (SetPlanParam)e.Argument;
           
            SetMessage("开始过滤数据");
            // The full product list is fetched again on every run, and each filter below rebuilds
            // this same list in place.
            List<AliProductInfo> aliProductInfos = FaFaManager.ProductManager.GetAllAliProductInfo();

            SetMessage("根据关键词过滤数据");
            // A product whose keyword is null never equals the chosen keyword, so single-keyword
            // mode always drops unkeyed products.
            if (!param.Keyword.AllKeywords)
            {
                //根据关键词过滤
                if (string.IsNullOrEmpty(param.Keyword.KeyWord))
                {
                    throw new ApplicationException("未设置关键词");
                }
                List<AliProductInfo> temp = new List<AliProductInfo>();
                foreach (AliProductInfo info in aliProductInfos)
                {
                    // The comparison ignores case and uses the current culture, unlike the ordinal
                    // grouping in CombinProductInfoByKeyWord.
                    if (string.Compare(info.KeyWord, param.Keyword.KeyWord, true) == 0)
                    {
                        temp.Add(info);
                    }
                }
                aliProductInfos.Clear();
                aliProductInfos.AddRange(temp);
            }
            else if(!param.Keyword.IncludeNoneKey) //忽略没有关键词的产品
            {
                // Reached only in all-keyword mode with include-unkeyed cleared, and drops
                // products whose keyword is null or empty.
                List<AliProductInfo> temp = new List<AliProductInfo>();
                foreach (AliProductInfo info in aliProductInfos)
                {
                    if (!string.IsNullOrEmpty(info.KeyWord))
                    {
                        temp.Add(info);
                    }
                }
                aliProductInfos.Clear();
                aliProductInfos.AddRange(temp);
            }
            // An empty result aborts the run with a message instead of saving an empty plan set.
            if (aliProductInfos.Count == 0)
            {
                throw new ApplicationException("没有需要设置的商品信息");
            }

            SetMessage("根据星级过滤数据");
            // The star filter runs only when at least one star box is cleared. Example: with one
            // and two stars cleared, a 2-star product is dropped and a 4-star product is kept.
            // Products with no ProductExtInfo, or a star outside 1 to 5, are dropped whenever the
            // filter runs, and clearing all five boxes empties the list and triggers the check
            // below.
            if (!param.Star.IsAllStars)
            {
                //根据星级过滤
                List<AliProductInfo> temp = new List<AliProductInfo>();
                foreach (AliProductInfo info in aliProductInfos)
                {
                    if (null == info.ProductExtInfo)
                    {
                        continue;
                    }
                    bool isAdd;
                    switch (info.ProductExtInfo.Star)
                    {
                        case 1:
                            isAdd = param.Star.Stars[0];
                            break;
                        case 2:
                            isAdd = param.Star.Stars[1];
                            break;
                        case 3:
                            isAdd = param.Star.Stars[2];
                            break;
                        case 4:
                            isAdd = param.Star.Stars[3];
                            break;
                        case 5:
                            isAdd = param.Star.Stars[4];
                            break;
                        default:
                            isAdd = false;
                            break;
                    }
                    if (isAdd)
                    {
                        temp.Add(info);
                    }
                }
                aliProductInfos.Clear();
                aliProductInfos.AddRange(temp);
            }
            if (aliProductInfos.Count == 0)
            {
                throw new ApplicationException("没有需要设置的商品信息");
            }
            // The grouping dictionary keeps the order in which products arrive within each group.
            SetMessage("按关键词进行分类");
            //按关键词进行分类
            Dictionary<string, List<AliProductInfo>> aliProductInfosGroupedKeyword = CombinProductInfoByKeyWord(aliProductInfos);

            // With day splitting off, one day is used, so each keyword's products all land in a
            // single list.
            SetMessage("按天数进行分类");
            //根据日期进行分组
            Dictionary<string, List<List<AliProductInfo>>> completeProductInfos
                = SplitProductInfoDic(aliProductInfosGroupedKeyword, param.SplitDay.Enable ? 
                param.SplitDay.SplitDays : 1);

            //计算时间
            SetMessage("开始设置计划");
            // The total product count is only a capacity hint. With a deadline set, fewer plans
            // than products may be made.
            List<Plan> plans = new List<Plan>(aliProductInfos.Count);
            foreach (KeyValuePair<string, List<List<AliProductInfo>>> item in completeProductInfos)
            {
                SetMessage("开始处理关键词" + item.Key + "的信息");
                // The date restarts for every keyword, so each keyword's first day falls on
                // StartDate. When splitting is off, MinValue is only advanced, never passed to a
                // plan.
                DateTime startDate = param.SplitDay.Enable ? param.SplitDay.StartDate : DateTime.MinValue;
                
                foreach (List<AliProductInfo> perDayInfos in item.Value)
                {
                    // Each day's times restart from StartTime.
                    TimeSpan timePoint = param.Plan.StartTime;
                    TimeSpan timeStep = param.Plan.EndTime;

                    // In window mode timeStep becomes the step that spreads the day's products
                    // evenly from StartTime to EndTime. Example: 09:00 to 18:00 with four products
                    // gives a 3-hour step, so 09:00, 12:00, 15:00 and 18:00. A single product gets
                    // a zero step and sits at StartTime. In interval mode timeStep stays EndTime,
                    // which holds the fixed interval.
                    if (!param.Plan.UserTimSpan)
                    {
                        // Round-robin dealing leaves empty lists only at the end, so skipping the
                        // date advance here shifts no later day.
                        if (perDayInfos.Count == 0)
                        {
                            continue;
                        }
                        if ((perDayInfos.Count - 1) == 0)
                        {
                            timeStep = TimeSpan.Zero;
                        }
                        else
                        {
                            // The tick division truncates, so the last product can fall a few
                            // ticks before EndTime.
                            timeStep = TimeSpan.FromTicks((param.Plan.EndTime - param.Plan.StartTime).Ticks / (perDayInfos.Count - 1));
                        }
                    }
                    foreach (AliProductInfo info in perDayInfos)
                    {
                        Plan perPlan = new Plan() { ID = info.ID };
                        perPlan.TimePoint = timePoint;
                        if (param.SplitDay.Enable)
                        {
                            // Both the date and the day count are passed through unchanged for
                            // every product of this day.
                            perPlan.SetStartInfo(startDate, param.SplitDay.SplitDays);
                        }
                        else
                        {
                            perPlan.SetDefaultStartInfo();
                        }
                        plans.Add(perPlan);
                        // Adds either the computed step or the fixed interval.
                        timePoint += timeStep;

                        // The check runs after the plan is added, so a product timed exactly at
                        // the deadline still gets a plan, and the first product of a day always
                        // gets one. Example: start 17:50, interval 5 min, deadline 18:00 gives
                        // plans at 17:50, 17:55 and 18:00; the rest of that day gets none.
                        if(param.Plan.EnableDeadline && timePoint > param.Plan.DeadlineTime) //设置了截止时间
                        {
                            break;
                        }
                    }
                    startDate = startDate.AddDays(1);

                }
            }
            // All plans are handed over in one call, only after every keyword and day has been
            // processed.
            AliFaFaManager.Manager.ProductManager.SetProductsPlans(plans);
            SetMessage("设置结束");
        }
        #endregion

        #region 数据操作
        /// <summary>
        /// 通过分割天数切分
        /// </summary>
        /// <param name="aliProductInfos"></param>
        /// <param name="splitDays"></param>
        /// <returns></returns>
        private static Dictionary<string, List<List<AliProductInfo>>> SplitProductInfoDic(Dictionary<string, List<AliProductInfo>> aliProductInfos, int splitDays)
        {

            // Groups with no products get no entry. SplitProductInfo empties each group list it is
            // given.
            Dictionary<string, List<List<AliProductInfo>>> result = new Dictionary<string, List<List<AliProductInfo>>>(aliProductInfos.Count);
            foreach (KeyValuePair<string, List<AliProductInfo>> item in aliProductInfos)
            {
                if (item.Value.Count == 0) continue;
                result.Add(item.Key,SplitProductInfo(item.Value, splitDays));
            }
            return result;
        }

        /// <summary>
        /// 通过分割天数切分
        /// </summary>
        /// <param name="aliProductInfos"></param>
        /// <param name="splitDays"></param>
        /// <returns></returns>
        private static List<List<AliProductInfo>> SplitProductInfo(List<AliProductInfo> aliProductInfos, int splitDays)
        {
            // The dialog always passes at least 1 here, because the numeric control's minimum is 1
            // and splitting off passes 1.
            if (splitDays <= 0)
            {
                throw new ArgumentException("切分天数不能小于等于0","splitDays");
            }
            // Each day's list is created first, so every day index exists even if it receives no
            // product.
            List<List<AliProductInfo>> result = new List<List<AliProductInfo>>(splitDays);

            for (int i = 0; i < splitDays; i++)
            {
                result.Add(new List<AliProductInfo>());
            }
            // Deals products round-robin; the index wraps to 0 and the loop ends only at the break
            // once the input is empty. Example: five products over three days gives day 0 p1 and
            // p4, day 1 p2 and p5, day 2 p3. The caller's list is left empty.
            for (int i = 0; i <= splitDays; i++)
            {
                if (i == splitDays)
                {
                    i = 0;
                }

                if (aliProductInfos.Count == 0)
                {
                    break;
                }

                AliProductInfo p = aliProductInfos[0];
                aliProductInfos.RemoveAt(0);
                result[i].Add(p);
            }
            return result;
        }


        /// <summary>
        /// 关键字分组
        /// </summary>
        /// <param name="aliProductInfos"></param>
        /// <returns></returns>
        private static Dictionary<string, List<AliProductInfo>> CombinProductInfoByKeyWord(IEnumerable<AliProductInfo> aliProductInfos)
        {
            // Keys ignore case by ordinal rules, and the first spelling seen becomes the key. A
            // null keyword is stored under the empty string, so it shares a group with
            // empty-keyword products.
            Dictionary<string, List<AliProductInfo>> result = new Dictionary<string, List<AliProductInfo>>(StringComparer.OrdinalIgnoreCase);
            foreach (AliProductInfo info in aliProductInfos)
            {
                string key = info.KeyWord ?? string.Empty;
                if (!result.ContainsKey(key))
                {
                    result.Add(key, new List<AliProductInfo>());
                }
                result[key].Add(info);
            }
            return result;
        }
        #endregion


        private void spanDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Hiding the panel does not change the checkbox that okButton_Click reads to choose
            // SplitDayParam.
            this.spanDatePanel.Visible = spanDateCheckBox.Checked;
        }

        /// <summary>
        /// Runs on the UI thread. Only errors are shown here, since a successful run has already
        /// posted its final message from DoWork.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SetMessage(e.Error.Message);
            }
        }

        private void deadlineCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The box is only hidden; okButton_Click still parses its text.
            this.deadlineMaskedTextBox.Visible = this.deadlineCheckBox.Checked;
        }
        #region
        /// <summary>
        /// 设置计划参数
        /// </summary>
        protected class SetPlanParam
        {
            /// <summary>
            /// 构造
            /// </summary>
            /// <param name="keywordParam"></param>
            /// <param name="starParam"></param>
            /// <param name="splitDayParam"></param>
            /// <param name="planParam"></param>
            public SetPlanParam(KeywordParam keywordParam, StarParam starParam, SplitDayParam splitDayParam, PlanParam planParam)
            {
                // All four parts are required, and okButton_Click always supplies each one.
                if (keywordParam == null) throw new ArgumentNullException("keywordParam");
                if (starParam == null) throw new ArgumentNullException("starParam");
                if (splitDayParam == null) throw new ArgumentNullException("splitDayParam");
                if (planParam == null) throw new ArgumentNullException("planParam");
                this.Keyword = keywordParam;
                this.Star = starParam;
                this.SplitDay = splitDayParam;
                this.Plan = planParam;
            }
            /// <summary>
            /// 关键词参数
            /// </summary>
            public class KeywordParam
            {
                /// <summary>
                /// 构造
                /// </summary>
                /// <param name="allKeywords"></param>
                /// <param name="includeNoneKey"></param>
                public KeywordParam(bool allKeywords, bool includeNoneKey)
                {
                    // Used only with allKeywords true, which leaves KeyWord null.
                    this.AllKeywords = allKeywords;
                    this.IncludeNoneKey = includeNoneKey;
                }
                /// <summary>
                /// 构造
                /// </summary>
                /// <param name="keyWord"></param>
                public KeywordParam(string keyWord)
                {
                    // Leaves AllKeywords and IncludeNoneKey false, which sends DoWork into the
                    // single-keyword filter, where a null or empty keyword throws.
                    this.KeyWord = keyWord;
                }
                public string KeyWord
                {
                    get;
                    private set;
                }
                public bool AllKeywords
                {
                    get;
                    private set;
                }
                public bool IncludeNoneKey
                {
                    get;
                    private set;
                }
            }

            /// <summary>
            /// 计划参数
            /// </summary>
            public class PlanParam
            {
                /// <summary>
                /// 构造
                /// </summary>
                /// <param name="userTimSpan"></param>
                /// <param name="startTime"></param>
                /// <param name="endTime"></param>
                /// <param name="enableDeadline"></param>
                /// <param name="deadlineTime"></param>
                public PlanParam(bool userTimSpan, TimeSpan startTime, TimeSpan endTime, bool enableDeadline, TimeSpan deadlineTime)
                {
                    // When userTimSpan is true, endTime is read as the fixed interval between
                    // posts, not as an end time.
                    this.UserTimSpan = userTimSpan;
                    this.StartTime = startTime;
                    this.EndTime = endTime;
                    this.EnableDeadline = enableDeadline;
                    this.DeadlineTime = deadlineTime;
                }
                /// <summary>
                /// 构造
                /// </summary>
                /// <param name="userTimSpan"></param>
                /// <param name="startTime"></param>
                /// <param name="endTime"></param>
                public PlanParam(bool userTimSpan, TimeSpan startTime, TimeSpan endTime)
                    : this(userTimSpan, startTime, endTime,false,TimeSpan.Zero)
                {
                }

                /// <summary>
                /// 开始时间
                /// </summary>
                public TimeSpan StartTime
                {
                    get;
                    private set;
                }
                /// <summary>
                /// 结束时间
                /// </summary>
                public TimeSpan EndTime
                {
                    get;
                    private set;
                }
                /// <summary>
                /// 用户设置时间间隔
                /// </summary>
                public bool UserTimSpan
                {
                    get;
                    private set;
                }
                /// <summary>
                /// 启用截止时间
                /// </summary>
                public bool EnableDeadline
                {
                    get;
                    private set;
                }
                /// <summary>
                /// 截止时间
                /// </summary>
                public TimeSpan DeadlineTime
                {
                    get;
                    private set;
                }
            }
            /// <summary>
            /// 四散天数
            /// </summary>
            public class SplitDayParam
            {
                public SplitDayParam()
                {
                    // StartDate and SplitDays keep their defaults here; DoWork reads neither of
                    // them while Enable is false.
                    this.Enable = false;
                }
                /// <summary>
                /// 构造
                /// </summary>
                /// <param name="startDate"></param>
                /// <param name="splitDays"></param>
                public SplitDayParam(DateTime startDate,int splitDays)
                {
                    this.StartDate = startDate;
                    this.SplitDays = splitDays;
                    // Enable is what DoWork checks before reading StartDate and SplitDays.
                    this.Enable = true;
                }
                /// <summary>
                /// 开始日期
                /// </summary>
                public DateTime StartDate
                {
                    get;
                    private set;
                }
                /// <summary>
                /// 分割天数
                /// </summary>
                public int SplitDays
                {
                    get;
                    private set;
                }
                public bool Enable
                {
                    get;
                    private set;
                }
            }
            /// <summary>
            ///星级参数
            /// </summary>
            public class StarParam
            {
                /// <summary>
                /// 构造
                /// </summary>
                public StarParam()
                {
                    // All five entries are true, so IsAllStars returns true and DoWork skips the
                    // star filter.
                    this.Stars = new bool[]{true,true,true,true,true};
                }
                public StarParam(bool[] stars)
                {
                    // The array is stored as given. DoWork indexes positions 0 to 4, so it needs
                    // at least five entries.
                    this.Stars = stars;
                }
                /// <summary>
                /// 星级1-星级5
                /// </summary>
                public bool[] Stars
                {
                    get;
                    private set;
                }
                /// <summary>
                /// 是否包括所有星级
                /// </summary>
                public bool IsAllStars
                {
                    get
                    {
                        // Returns true when every entry is true. If the "all stars" box is cleared
                        // but all five star boxes stay checked, the star filter is still skipped,
                        // and products without ProductExtInfo are kept.
                        foreach (bool starIsSeleted in Stars)
                        {
                            if (!starIsSeleted)
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                }
            }
            /// <summary>
            /// 关键词属性
            /// </summary>
            public readonly KeywordParam Keyword;
            /// <summary>
            /// 计划属性
            /// </summary>
            public readonly PlanParam Plan;
            /// <summary>
            /// 分割日期
            /// </summary>
            public readonly SplitDayParam SplitDay;
            /// <summary>
            /// 星级属性
            /// </summary>
            public readonly StarParam Star;
        }

        #endregion

    }
}
