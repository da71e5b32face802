using System;

namespace X.AliFaFa.Data.Reporst
{
    /// <summary>
    /// 重发队列中的一项
    /// </summary>
    public class ReporstData
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public int PostID { get; set; }

        /// <summary>
        /// 是否已取出正在重发
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// 最后一次重发时间
        /// </summary>
        public DateTime LastPostDate { get; set; }

        /// <summary>
        /// 计划的重发时刻
        /// </summary>
        public TimeSpan PostTime { get; set; }
    }
}
