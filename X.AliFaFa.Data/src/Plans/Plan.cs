using System;

namespace X.AliFaFa.Data.Plans
{
    /// <summary>
    /// 商品重发计划：每隔 SpanDays 天，从 StartDate 那天起在 TimePoint 时刻重发一次
    /// </summary>
    public class Plan
    {
        public Plan()
        {
            SetDefaultStartInfo();
        }

        /// <summary>
        /// 商品编号
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 一天中的重发时刻；可超过 24 小时(如 26:00 即次日 02:00)
        /// </summary>
        public TimeSpan TimePoint { get; set; }

        /// <summary>
        /// 开始日期；DateTime.MinValue 表示没有指定开始日期
        /// </summary>
        public DateTime StartDate { get; private set; }

        /// <summary>
        /// 间隔天数，至少 1
        /// </summary>
        public int SpanDays { get; private set; }

        /// <summary>
        /// 指定开始日期和间隔天数
        /// </summary>
        public void SetStartInfo(DateTime start, int spanDays)
        {
            StartDate = start.Date;
            SpanDays = Math.Max(1, spanDays);
        }

        /// <summary>
        /// 不限开始日期，每天重发
        /// </summary>
        public void SetDefaultStartInfo()
        {
            StartDate = DateTime.MinValue;
            SpanDays = 1;
        }

        /// <summary>
        /// 指定时间所在的那天是否为重发日。第 k 次重发落在 StartDate + k*SpanDays 天再加上 TimePoint
        /// 的整天数上，例如开始 1 日、间隔 2 天、时刻 26:00 时，2、4、6 日需要重发。
        /// </summary>
        public bool NeedPost(DateTime time)
        {
            int days = (time.Date - StartDate.Date).Days - TimePoint.Days;
            return days >= 0 && days % SpanDays == 0;
        }

        /// <summary>
        /// 重发时刻，精确到毫秒，如 08:05:03.007；超过 24 小时的按总小时显示，如 26:00:00.000
        /// </summary>
        public string PlanTimeString
        {
            get { return PlanTimeSecondString + "." + TimePoint.Milliseconds.ToString("000"); }
        }

        /// <summary>
        /// 重发时刻，精确到秒，如 08:05:03
        /// </summary>
        public string PlanTimeSecondString
        {
            get
            {
                return string.Format("{0:00}:{1:00}:{2:00}", (int)TimePoint.TotalHours, TimePoint.Minutes, TimePoint.Seconds);
            }
        }
    }
}
