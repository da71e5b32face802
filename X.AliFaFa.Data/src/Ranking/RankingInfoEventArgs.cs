using System;

namespace X.AliFaFa.Data.Ranking
{
    /// <summary>
    /// 排名查询结果事件参数
    /// </summary>
    public class RankingInfoEventArgs : EventArgs
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 排名信息
        /// </summary>
        public RankingInfo Info { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }
    }
}
