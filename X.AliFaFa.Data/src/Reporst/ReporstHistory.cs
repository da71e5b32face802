using System;

namespace X.AliFaFa.Data.Reporst
{
    /// <summary>
    /// 一次重发的历史记录
    /// </summary>
    public class ReporstHistory
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 结果信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 用时，如 00:01:05.250
        /// </summary>
        public string CostTimeString
        {
            get
            {
                TimeSpan ts = EndTime - BeginTime;
                return string.Format("{0:00}:{1:00}:{2:00}.{3:000}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
            }
        }
    }
}
